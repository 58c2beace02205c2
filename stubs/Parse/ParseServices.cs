// Stand-in for the Parse SDK's ParseFacebookUtils and ParseAnalytics, over the state that ParseStandIn holds.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseFacebookUtils
	{
		public static bool IsLinked(ParseUser user)
		{
			return user.ObjectId != null && ParseStandIn.s_FacebookLinks.ContainsValue(user.ObjectId);
		}

		/// <summary>Logs in the user linked to the Facebook id, linking a new user the first time.</summary>
		public static Task<ParseUser> LogInAsync(string facebookId, string accessToken, DateTime expiration)
		{
			if (string.IsNullOrEmpty(accessToken) || expiration < DateTime.UtcNow)
				return Task.FromException<ParseUser>(new InvalidOperationException("invalid Facebook access token"));
			string objectId;
			if (!ParseStandIn.s_FacebookLinks.TryGetValue(facebookId, out objectId))
			{
				objectId = ParseStandIn.CreateUser();
				ParseStandIn.s_FacebookLinks[facebookId] = objectId;
			}
			ParseUser user = ParseStandIn.UserOfSession(ParseStandIn.NewSession(objectId));
			ParseUser.CurrentUser = user;
			return Task.FromResult(user);
		}
	}

	public static class ParseAnalytics
	{
		public static Task TrackEventAsync(string name, IDictionary<string, string> dimensions)
		{
			ParseStandIn.s_Events.Add(new ParseStandIn.AnalyticsEvent(name, dimensions == null ? null : new Dictionary<string, string>(dimensions)));
			return Task.CompletedTask;
		}
	}
}
