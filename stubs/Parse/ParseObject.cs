// Stand-in for the Parse SDK's objects (namespace Parse): ParseObject, ParseUser and ParseInstallation, kept
// in the in-memory store that ParseStandIn holds. Values come back from a save or a fetch as decoded JSON
// would (whole numbers as long, lists as List<object>, objects as Dictionary<string, object>), and Get<T>
// converts them as the SDK does. Every task is already finished.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		internal Dictionary<string, object> m_Data = new Dictionary<string, object>();
		readonly HashSet<string> m_Dirty = new HashSet<string>();

		internal ParseObject(string className)
		{
			ClassName = className;
		}

		internal string ClassName { get; private set; }

		/// <summary>Null until the object is first saved.</summary>
		public string ObjectId { get; internal set; }

		public object this[string key]
		{
			set
			{
				m_Data[key] = value;
				m_Dirty.Add(key);
			}
		}

		public bool ContainsKey(string key)
		{
			return m_Data.ContainsKey(key);
		}

		/// <summary>Throws KeyNotFoundException for a key that the object lacks, as the SDK does.</summary>
		public T Get<T>(string key)
		{
			return (T)ConvertTo(m_Data[key], typeof(T));
		}

		/// <summary>Stores the keys set since the last save or fetch; the object then holds the stored copy.</summary>
		public Task SaveAsync()
		{
			Dictionary<string, object> changes = new Dictionary<string, object>();
			foreach (string key in m_Dirty)
				changes[key] = m_Data[key];
			string objectId = ParseStandIn.Save(ClassName, ObjectId, changes);
			if (objectId == null)
				return Task.FromException(new InvalidOperationException("Object not found."));
			ObjectId = objectId;
			m_Data = ParseStandIn.Load(ClassName, ObjectId);
			m_Dirty.Clear();
			return Task.CompletedTask;
		}

		public Task<ParseObject> FetchAsync()
		{
			Dictionary<string, object> stored = ObjectId == null ? null : ParseStandIn.Load(ClassName, ObjectId);
			if (stored == null)
				return Task.FromException<ParseObject>(new InvalidOperationException("Object not found."));
			m_Data = stored;
			m_Dirty.Clear();
			return Task.FromResult(this);
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		internal static ParseObject Create(string className, string objectId, Dictionary<string, object> data)
		{
			ParseObject obj = className == ParseUser.UserClass ? new ParseUser() : new ParseObject(className);
			obj.ObjectId = objectId;
			obj.m_Data = data ?? new Dictionary<string, object>();
			return obj;
		}

		// int from long, IList<int> from a list of numbers; anything that already fits is returned as it is.
		static object ConvertTo(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			IList list = value as IList;
			if (list != null && type.IsGenericType && type.GetGenericArguments().Length == 1)
			{
				Type item = type.GetGenericArguments()[0];
				IList converted = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
				foreach (object o in list)
					converted.Add(ConvertTo(o, item));
				if (type.IsInstanceOfType(converted))
					return converted;
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}

	public class ParseUser : ParseObject
	{
		internal const string UserClass = "_User";

		internal ParseUser() : base(UserClass)
		{
		}

		/// <summary>Null before any login and after LogOut.</summary>
		public static ParseUser CurrentUser { get; internal set; }

		public static ParseQuery<ParseUser> Query { get { return new ParseQuery<ParseUser>(UserClass); } }

		/// <summary>Set only on the user that a login returned (read by reflection in the game).</summary>
		internal string SessionToken { get; set; }

		public static Task<ParseUser> BecomeAsync(string sessionToken)
		{
			ParseUser user = ParseStandIn.UserOfSession(sessionToken);
			if (user == null)
				return Task.FromException<ParseUser>(new InvalidOperationException("invalid session token"));
			CurrentUser = user;
			return Task.FromResult(user);
		}

		public static void LogOut()
		{
			CurrentUser = null;
		}
	}

	public class ParseInstallation : ParseObject
	{
		internal const string InstallationClass = "_Installation";

		internal static ParseInstallation s_Current;

		internal ParseInstallation() : base(InstallationClass)
		{
		}

		/// <summary>This device's installation, stored on its first save.</summary>
		public static ParseInstallation CurrentInstallation
		{
			get
			{
				if (s_Current == null)
					s_Current = new ParseInstallation();
				return s_Current;
			}
		}
	}
}
