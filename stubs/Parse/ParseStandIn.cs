// Stand-in only (no part of the Parse SDK): the in-memory store of the Parse stand-in (objects kept as JSON
// text, so that every read decodes afresh), its sessions and account links, the analytics record, and the
// REST service at the setting PARSE_SERVER_URL that creates the anonymous users of ParseUtils.
// The store is seeded from the JSON file that the setting PARSE_STANDIN names: {"users": [{"objectId", fields...}]}.
// A seeded user's "facebookId" field also links it to that Facebook id, as the game's own Facebook login does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Facebook.MiniJSON;
using UnityEngine;

namespace Parse
{
	public static class ParseStandIn
	{
		public sealed class AnalyticsEvent
		{
			internal AnalyticsEvent(string name, IDictionary<string, string> dimensions)
			{
				Name = name;
				Dimensions = dimensions;
			}

			public string Name { get; private set; }

			public IDictionary<string, string> Dimensions { get; private set; }
		}

		// class name -> object id -> the object's fields as JSON
		static Dictionary<string, Dictionary<string, string>> s_Store = new Dictionary<string, Dictionary<string, string>>();
		// session token -> user's object id
		static Dictionary<string, string> s_Sessions = new Dictionary<string, string>();
		// Facebook id / anonymous id -> user's object id
		internal static Dictionary<string, string> s_FacebookLinks = new Dictionary<string, string>();
		static Dictionary<string, string> s_AnonymousLinks = new Dictionary<string, string>();
		internal static List<AnalyticsEvent> s_Events = new List<AnalyticsEvent>();
		static string s_szServerUrl;

		/// <summary>The analytics events tracked, in order.</summary>
		public static IReadOnlyList<AnalyticsEvent> Events { get { return s_Events; } }

		/// <summary>A fresh copy of every stored user.</summary>
		public static List<ParseUser> Users { get { return All(ParseUser.UserClass).Cast<ParseUser>().ToList(); } }

		/// <summary>A fresh copy of every stored installation.</summary>
		public static List<ParseObject> Installations { get { return All(ParseInstallation.InstallationClass).ToList(); } }

		/// <summary>A fresh store seeded from the file, no current user, and the REST service if a URL is set.</summary>
		public static void Start()
		{
			s_Store = new Dictionary<string, Dictionary<string, string>>();
			s_Sessions = new Dictionary<string, string>();
			s_FacebookLinks = new Dictionary<string, string>();
			s_AnonymousLinks = new Dictionary<string, string>();
			s_Events = new List<AnalyticsEvent>();
			ParseUser.CurrentUser = null;
			ParseInstallation.s_Current = null;
			string path = Environment.GetEnvironmentVariable("PARSE_STANDIN");
			try
			{
				foreach (object user in (List<object>)At(Json.Deserialize(File.ReadAllText(path)), "users"))
				{
					Dictionary<string, object> fields = (Dictionary<string, object>)user;
					string objectId = At(fields, "objectId") as string ?? NewId();
					fields.Remove("objectId");
					Put(ParseUser.UserClass, objectId, fields);
					if (At(fields, "facebookId") is string)
						s_FacebookLinks[(string)fields["facebookId"]] = objectId;
				}
			}
			catch (Exception e)
			{
				Debug.Log("ParseStandIn: cannot read " + path + ": " + e.Message);
			}
			s_szServerUrl = Environment.GetEnvironmentVariable("PARSE_SERVER_URL");
			string url = s_szServerUrl;
			if (!string.IsNullOrEmpty(url))
				WWW.Serve(url, www => AnswerRest(www, url));
		}

		/// <summary>Merges the changes into the stored object (a new one when objectId is null); null when there is no such object.</summary>
		internal static string Save(string className, string objectId, Dictionary<string, object> changes)
		{
			Dictionary<string, object> fields = new Dictionary<string, object>();
			if (objectId == null)
				objectId = NewId();
			else if ((fields = Load(className, objectId)) == null)
				return null;
			foreach (KeyValuePair<string, object> change in changes)
				fields[change.Key] = change.Value;
			Put(className, objectId, fields);
			return objectId;
		}

		internal static Dictionary<string, object> Load(string className, string objectId)
		{
			Dictionary<string, string> objects;
			string json;
			if (s_Store.TryGetValue(className, out objects) && objects.TryGetValue(objectId, out json))
				return (Dictionary<string, object>)Json.Deserialize(json);
			return null;
		}

		internal static IEnumerable<ParseObject> All(string className)
		{
			Dictionary<string, string> objects;
			if (!s_Store.TryGetValue(className, out objects))
				return new ParseObject[0];
			return objects.Keys.ToList().Select(id => ParseObject.Create(className, id, Load(className, id)));
		}

		/// <summary>The value as it would come back from the store.</summary>
		internal static object RoundTrip(object value)
		{
			return Json.Deserialize(JsonSerializer.Serialize(value));
		}

		internal static string CreateUser()
		{
			string objectId = NewId();
			Put(ParseUser.UserClass, objectId, new Dictionary<string, object> { { "username", Guid.NewGuid().ToString("N").Substring(0, 25) } });
			return objectId;
		}

		internal static string NewSession(string objectId)
		{
			string token = "r:" + Guid.NewGuid().ToString("N");
			s_Sessions[token] = objectId;
			return token;
		}

		/// <summary>The user of a session, carrying its token; null for an unknown token.</summary>
		internal static ParseUser UserOfSession(string token)
		{
			string objectId;
			Dictionary<string, object> fields;
			if (token == null || !s_Sessions.TryGetValue(token, out objectId) || (fields = Load(ParseUser.UserClass, objectId)) == null)
				return null;
			ParseUser user = (ParseUser)ParseObject.Create(ParseUser.UserClass, objectId, fields);
			user.SessionToken = token;
			return user;
		}

		static void Put(string className, string objectId, Dictionary<string, object> fields)
		{
			if (!s_Store.ContainsKey(className))
				s_Store[className] = new Dictionary<string, string>();
			s_Store[className][objectId] = JsonSerializer.Serialize(fields);
		}

		static string NewId()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		static object At(object obj, string key)
		{
			Dictionary<string, object> dict = obj as Dictionary<string, object>;
			object value = null;
			if (dict != null)
				dict.TryGetValue(key, out value);
			return value;
		}

		// POST <url>/users with {"authData":{"anonymous":{"id":...}}}: signs up (or in) the anonymous user of that id.
		static void AnswerRest(WWW www, string url)
		{
			if (url != s_szServerUrl)
			{
				www.error = "Cannot resolve destination host";
				return;
			}
			object body = www.postData == null ? null : Json.Deserialize(Encoding.UTF8.GetString(www.postData));
			if (www.url.Substring(url.Length).Split('?')[0].Trim('/') != "users" || body == null)
			{
				www.error = "404 Not Found";
				return;
			}
			string anonymousId = At(At(At(body, "authData"), "anonymous"), "id") as string;
			if (anonymousId == null)
			{
				www.error = "400 Bad Request";
				return;
			}
			string objectId;
			if (!s_AnonymousLinks.TryGetValue(anonymousId, out objectId))
			{
				objectId = CreateUser();
				s_AnonymousLinks[anonymousId] = objectId;
			}
			www.text = JsonSerializer.Serialize(new Dictionary<string, object>
			{
				{ "objectId", objectId },
				{ "username", At(Load(ParseUser.UserClass, objectId), "username") },
				{ "sessionToken", NewSession(objectId) }
			});
		}
	}
}
