// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity): FB, AccessToken, the result types, the
// delegates and the enums that the game names. It answers from the users, friendships and app requests that
// FacebookStandIn holds; every callback arrives at the start of the next frame, not inside the call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public enum HttpMethod
	{
		GET,
		DELETE
	}

	public enum OGActionType
	{
		SEND,
		ASKFOR
	}

	public interface IResult
	{
		/// <summary>Null on success.</summary>
		string Error { get; }

		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	sealed class Result : IGraphResult
	{
		public string Error { get; set; }

		public string RawResult { get; set; }

		public Texture2D Texture { get; set; }
	}

	public sealed class AccessToken
	{
		internal AccessToken(string tokenString, string userId, DateTime expirationTime)
		{
			TokenString = tokenString;
			UserId = userId;
			ExpirationTime = expirationTime;
		}

		/// <summary>Null while logged out.</summary>
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }

		public string UserId { get; private set; }

		public DateTime ExpirationTime { get; private set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; internal set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			// onHideUnity is never called here, whereas the real SDK calls it when Facebook's
			// overlay hides or shows the game.
			Engine.Later(() =>
			{
				IsInitialized = true;
				if (onInitComplete != null)
					onInitComplete();
			});
		}

		/// <summary>Signs in the stand-in's player; with no player the login comes back cancelled, as when the
		/// player closes the dialog.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<IResult> callback)
		{
			string player = FacebookStandIn.s_szPlayer;
			if (!IsInitialized)
			{
				Answer(callback, Failed("FB.Init() has not been called"));
				return;
			}
			if (player == null)
			{
				Answer(callback, Succeeded(new Dictionary<string, object> { { "cancelled", true } }));
				return;
			}
			AccessToken token = new AccessToken(Guid.NewGuid().ToString("N"), player, DateTime.UtcNow.AddDays(60));
			Result result = Succeeded(new Dictionary<string, object>
			{
				{ "user_id", token.UserId },
				{ "access_token", token.TokenString },
				{ "expiration_timestamp", new DateTimeOffset(token.ExpirationTime).ToUnixTimeSeconds() },
				{ "granted_permissions", permissions.ToList() }
			});
			Engine.Later(() =>
			{
				AccessToken.CurrentAccessToken = token;
				if (callback != null)
					callback(result);
			});
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>Graph queries: /me, /me/friends, /me/apprequests, /{id}/picture, and DELETE of a request id.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			// formData is ignored and only GET and DELETE exist, whereas the real FB.API sends
			// form data with the request.
			Answer(callback, Graph(query, method));
		}

		/// <summary>Sends a request from the player to each of the given friends.</summary>
		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data, string title, FacebookDelegate<IResult> callback)
		{
			// actionType, objectId and title are ignored here; the real SDK passes them on with
			// the request and dialog.
			Answer(callback, Send(message, to, data));
		}

		/// <summary>Sends a request from the player to every friend: no dialog is there to choose some.</summary>
		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IResult> callback)
		{
			Answer(callback, Send(message, null, data));
		}

		static Result Graph(string query, HttpMethod method)
		{
			if (!IsLoggedIn)
				return Failed("An active access token must be used to query information about the current user.");
			string player = AccessToken.CurrentAccessToken.UserId;
			string path = query.Split('?')[0];
			Dictionary<string, string> args = Params(query);
			string[] parts = path.Trim('/').Split('/');
			if (method == HttpMethod.DELETE)
			{
				FacebookStandIn.Request request = FacebookStandIn.s_Requests.Find(r => r.Id == parts[0] && r.To == player);
				if (parts.Length != 1 || request == null)
					return Failed("Unsupported delete request: " + query);
				FacebookStandIn.s_Requests.Remove(request);
				return Succeeded(new Dictionary<string, object> { { "success", true } });
			}
			string id = parts[0] == "me" ? player : parts[0];
			if (!FacebookStandIn.s_Users.ContainsKey(id))
				return Failed("Unknown path components: /" + path.Trim('/'));
			string edge = parts.Length == 2 ? parts[1] : null;
			if (parts.Length == 1 && id == player)
				return Succeeded(FacebookStandIn.s_Users[id]);
			if (edge == "friends" && id == player)
			{
				string[] fields = args.ContainsKey("fields") ? args["fields"].Split(',') : new[] { "id", "name" };
				List<object> friends = new List<object>();
				foreach (string friend in FacebookStandIn.s_Friends)
				{
					Dictionary<string, object> user = FacebookStandIn.s_Users[friend];
					friends.Add(fields.Where(user.ContainsKey).ToDictionary(f => f, f => user[f]));
				}
				return Succeeded(new Dictionary<string, object> { { "data", friends } });
			}
			if (edge == "apprequests" && id == player)
			{
				List<object> requests = new List<object>();
				foreach (FacebookStandIn.Request request in FacebookStandIn.s_Requests)
				{
					if (request.To != player)
						continue;
					Dictionary<string, object> held = new Dictionary<string, object>
					{
						{ "id", request.Id },
						{ "from", new Dictionary<string, object> { { "id", request.From }, { "name", FacebookStandIn.NameOf(request.From) } } }
					};
					if (request.Data != null)
						held["data"] = request.Data;
					if (request.Message != null)
						held["message"] = request.Message;
					requests.Add(held);
				}
				return Succeeded(new Dictionary<string, object> { { "data", requests } });
			}
			if (edge == "picture")
			{
				Result result = Succeeded(new Dictionary<string, object>
				{
					{ "data", new Dictionary<string, object> { { "url", "https://graph.facebook.com/" + id + "/picture" } } }
				});
				result.Texture = Picture(args);
				return result;
			}
			return Failed("Unknown path components: /" + path.Trim('/'));
		}

		static Result Send(string message, IEnumerable<string> to, string data)
		{
			if (!IsLoggedIn)
				return Failed("An active access token must be used to send requests.");
			List<string> recipients = new List<string>(to ?? FacebookStandIn.s_Friends);
			foreach (string recipient in recipients)
				if (!FacebookStandIn.s_Users.ContainsKey(recipient))
					return Failed("Invalid recipient: " + recipient);
			if (recipients.Count == 0)
				return Succeeded(new Dictionary<string, object> { { "cancelled", true } });
			string request = (FacebookStandIn.s_nNextRequest++).ToString();
			foreach (string recipient in recipients)
				FacebookStandIn.s_Requests.Add(new FacebookStandIn.Request(request + "_" + recipient, AccessToken.CurrentAccessToken.UserId, recipient, data, message));
			return Succeeded(new Dictionary<string, object> { { "request", request }, { "to", recipients } });
		}

		/// <summary>A blank picture of the asked size (Facebook's "normal" is 100 by 100).</summary>
		internal static Texture2D Picture(Dictionary<string, string> args)
		{
			int width = 100, height = 100;
			if (args.ContainsKey("width"))
				int.TryParse(args["width"], out width);
			if (args.ContainsKey("height"))
				int.TryParse(args["height"], out height);
			// The texture is blank at the asked size, whereas the real service returns the user's
			// profile photo.
			return new Texture2D(width, height);
		}

		internal static Dictionary<string, string> Params(string url)
		{
			Dictionary<string, string> args = new Dictionary<string, string>();
			int q = url.IndexOf('?');
			if (q >= 0)
				foreach (string pair in url.Substring(q + 1).Split('&'))
				{
					string[] kv = pair.Split('=');
					args[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
				}
			return args;
		}

		static Result Succeeded(object answer)
		{
			return new Result { RawResult = JsonSerializer.Serialize(answer) };
		}

		static Result Failed(string error)
		{
			Dictionary<string, object> body = new Dictionary<string, object> { { "message", error } };
			return new Result { Error = error, RawResult = JsonSerializer.Serialize(new Dictionary<string, object> { { "error", body } }) };
		}

		static void Answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
		{
			// The callback runs on the next frame, whereas the real SDK answers once the network
			// reply or the dialog is done.
			Engine.Later(() =>
			{
				if (callback != null)
					callback((T)(IResult)result);
			});
		}
	}
}
