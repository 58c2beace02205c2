// Stand-in only (no part of the Facebook SDK): the state that the Facebook stand-in answers from, read from the
// JSON file that the setting FACEBOOK_STANDIN names, and the graph.facebook.com picture service for WWW.
// The file: {"player": id, "users": [{"id", "name", "first_name", ...}], "friends": [the player's friends' ids],
// "requests": [{"id", "from", "to", "data", "message"}]}. A file with no player, or none at all, leaves the
// service with no one to sign in.
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FacebookStandIn
	{
		const string PictureUrl = "https://graph.facebook.com/";

		/// <summary>An app request, held once for each recipient (its id is the request's id, "_", the recipient's).</summary>
		public sealed class Request
		{
			internal Request(string id, string from, string to, string data, string message)
			{
				Id = id;
				From = from;
				To = to;
				Data = data;
				Message = message;
			}

			public string Id { get; private set; }

			public string From { get; private set; }

			public string To { get; private set; }

			public string Data { get; private set; }

			public string Message { get; private set; }
		}

		internal static string s_szPlayer;
		internal static Dictionary<string, Dictionary<string, object>> s_Users = new Dictionary<string, Dictionary<string, object>>();
		internal static List<string> s_Friends = new List<string>();
		internal static List<Request> s_Requests = new List<Request>();
		internal static long s_nNextRequest = 1;

		/// <summary>The app requests held, to anyone.</summary>
		public static IReadOnlyList<Request> Requests { get { return s_Requests; } }

		/// <summary>Reads the file afresh: logged out, not initialised.</summary>
		public static void Start()
		{
			FB.IsInitialized = false;
			AccessToken.CurrentAccessToken = null;
			s_szPlayer = null;
			s_Users = new Dictionary<string, Dictionary<string, object>>();
			s_Friends = new List<string>();
			s_Requests = new List<Request>();
			s_nNextRequest = 1;
			string path = Environment.GetEnvironmentVariable("FACEBOOK_STANDIN");
			try
			{
				Read(Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object>);
			}
			catch (Exception e)
			{
				Debug.Log("FacebookStandIn: cannot read " + path + ": " + e.Message);
				s_szPlayer = null;
				s_Users.Clear();
				s_Friends.Clear();
				s_Requests.Clear();
			}
			WWW.Serve(PictureUrl, ServePicture);
		}

		static void Read(Dictionary<string, object> file)
		{
			foreach (object user in ListOf(file, "users"))
			{
				Dictionary<string, object> fields = (Dictionary<string, object>)user;
				s_Users[(string)fields["id"]] = fields;
			}
			foreach (object friend in ListOf(file, "friends"))
				s_Friends.Add((string)friend);
			foreach (object item in ListOf(file, "requests"))
			{
				Dictionary<string, object> request = (Dictionary<string, object>)item;
				Request held = new Request((string)request["id"], (string)request["from"], (string)request["to"], Text(request, "data"), Text(request, "message"));
				s_Requests.Add(held);
				long n;
				if (long.TryParse(held.Id.Split('_')[0], out n) && n >= s_nNextRequest)
					s_nNextRequest = n + 1;
			}
			object player;
			if (file.TryGetValue("player", out player))
				s_szPlayer = player as string;
		}

		static List<object> ListOf(Dictionary<string, object> file, string key)
		{
			object list;
			return file.TryGetValue(key, out list) && list is List<object> ? (List<object>)list : new List<object>();
		}

		static string Text(Dictionary<string, object> fields, string key)
		{
			object text;
			return fields.TryGetValue(key, out text) ? text as string : null;
		}

		internal static string NameOf(string id)
		{
			Dictionary<string, object> user;
			return s_Users.TryGetValue(id, out user) ? Text(user, "name") : null;
		}

		// https://graph.facebook.com/{id}/picture?...: a blank picture of a known user.
		static void ServePicture(WWW www)
		{
			string[] parts = www.url.Substring(PictureUrl.Length).Split('?')[0].Split('/');
			if (parts.Length == 2 && parts[1] == "picture" && s_Users.ContainsKey(parts[0]))
				www.texture = FB.Picture(FB.Params(www.url));
			else
				www.error = "404 Not Found";
		}
	}
}
