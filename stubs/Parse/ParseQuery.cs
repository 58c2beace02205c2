// Stand-in for the Parse SDK's ParseQuery<T>: the conditions that the game uses, run over the in-memory store
// that ParseStandIn holds. A query is never changed: each condition makes a new one, as in the SDK.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string m_szClassName;
		readonly List<Func<Dictionary<string, object>, bool>> m_Conditions;
		readonly int m_iLimit;

		/// <summary>
		/// A limit of -1 makes this stub return every match, whereas a Parse server caps a query
		/// without Limit at 100 results.
		/// </summary>
		internal ParseQuery(string className) : this(className, new List<Func<Dictionary<string, object>, bool>>(), -1)
		{
		}

		ParseQuery(string className, List<Func<Dictionary<string, object>, bool>> conditions, int limit)
		{
			m_szClassName = className;
			m_Conditions = conditions;
			m_iLimit = limit;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			object wanted = ParseStandIn.RoundTrip(value);
			return Where(data => data.ContainsKey(key) && Equals(data[key], wanted));
		}

		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			List<object> wanted = values.Select(v => ParseStandIn.RoundTrip(v)).ToList();
			return Where(data => data.ContainsKey(key) && wanted.Contains(data[key]));
		}

		public ParseQuery<T> Limit(int count)
		{
			return new ParseQuery<T>(m_szClassName, m_Conditions, count);
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.FromResult<IEnumerable<T>>(Find());
		}

		/// <summary>Faulted when nothing matches.</summary>
		public Task<T> FirstAsync()
		{
			List<T> found = Find();
			// This stub faults with InvalidOperationException, where the SDK faults with a
			// ParseException whose code is ObjectNotFound.
			if (found.Count == 0)
				return Task.FromException<T>(new InvalidOperationException("No results matched the query."));
			return Task.FromResult(found[0]);
		}

		ParseQuery<T> Where(Func<Dictionary<string, object>, bool> condition)
		{
			List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>>(m_Conditions);
			conditions.Add(condition);
			return new ParseQuery<T>(m_szClassName, conditions, m_iLimit);
		}

		List<T> Find()
		{
			IEnumerable<T> found = ParseStandIn.All(m_szClassName).Where(o => m_Conditions.All(c => c(o.m_Data))).Cast<T>();
			return (m_iLimit >= 0 ? found.Take(m_iLimit) : found).ToList();
		}
	}
}
