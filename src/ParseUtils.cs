using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using Facebook.Unity;
using Facebook.MiniJSON;
using WyrmTale;

public class ParseUtils
{
	public static string baseURL = "https://api.parse.com/1";
	public static string applicationId = "YOUR_PARSE_APPLICATION_ID";
	public static string RESTAPIKey = "YOUR_PARSE_REST_API_KEY";
	public static string WindowsKey = "YOUR_PARSE_WINDOWS_KEY";

	public static string sessionToken = null;


	public System.Threading.Tasks.Task<IEnumerable<Parse.ParseObject>> GetAllScoresFromParse(string userId)
	{
		var query = ParseObject.GetQuery("Score").WhereEqualTo("userName", userId).Limit(1000);
		return query.FindAsync().ContinueWith(t =>
		                               {
			return t.Result;
		});
	}

	// Stores a new high score for a level in the current player's Parse data and saves it.
	//
	// int score = the high score to post
	public static void SetLevelHighScoreAsync(string userId, int level, int score)
	{
		Debug.Log("Setting online high score for user " + userId + ", level " + level.ToString());
		// myProfile.data must already be loaded. level is 1-based: level 1 is stored at index 0.
		IList<int> currentScores = WordGameSocial.myProfile.data.Get<IList<int>>("levelScores");
		// A list shorter than level is rebuilt from the first level local scores, replacing the
		// online list. Example: level 3 with 2 online entries sends local scores 0 to 2, then
		// index 2 is overwritten.
		if(currentScores == null || currentScores.Count < level)
		{
			// If we don't have any scores yet, this is a new player. Push us locally stored scores to the serve and intialize the scores table.
			currentScores = new List<int>(level);
			for(int i = 0; i < level; i++)
			{
				currentScores.Add(SaveGameData.LevelScores[i]);
			}
		}
		currentScores[level-1] = score;
		WordGameSocial.myProfile.data["levelScores"] = currentScores;
		// The save is not awaited, so a failure is not reported here.
		WordGameSocial.myProfile.data.SaveAsync();
	}

	// Creates an anonymous user in Parse. We will store the session token and will always
	// Be able to become this anonymous user later on by using its session token.
	public static IEnumerator CreateAnonymousUser()
	{
		Guid uuid = Guid.NewGuid();
		JSON json = new JSON();
		// The body ends up as {"authData":{"anonymous":{"id":<GUID>}}}. A new GUID each call means
		// each call creates a new user.
		json["authData"] = new JSON(); // Auth data, null for anon
		JSON anon = new JSON();
		anon["id"] = uuid.ToString();
		(json["authData"] as JSON)["anonymous"] = anon; // Anon specific data: a GUID
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add ("X-Parse-Application-Id",applicationId);
		headers.Add ("X-Parse-REST-API-Key",RESTAPIKey);
		headers.Add ("Content-Type","application/json");

		// Passing a body makes WWW send a POST to the users endpoint.
		WWW www = new WWW(baseURL + "/users",System.Text.Encoding.ASCII.GetBytes(json.serialized),headers);

		Debug.Log ("ParseUtils: CreateAnonymousUser: Creating Anonymous User");

		// wait for completion
		yield return www;

		// On a request error sessionToken keeps its previous value.
		if (www.error != null)
		{
			Debug.Log ("ParseUtils: CreateAnonymousUser: There was an error creating the anonymous user. " + www.error);
			yield break;
		}

		// This is very important. If we're logging in with an anon user, 
		// We should clear this out first so we know the session token is man's!
		sessionToken = null;

		Debug.Log ("ParseUtils: CreateAnonymousUser: Anonymous User Created.");
		JSON result = new JSON();
		result.serialized = www.text;
		string stok = string.Empty;
		if (result.fields.ContainsKey ("sessionToken"))
		{
			stok = (string) result["sessionToken"];
		}
		else
		{
			Debug.Log ("ParseUtils: CreateAnonymousUser: No session token found in anonymous user!");
			yield break;
		}

		// IMPORTANT!!! 
		// This function sets the current user as the anonymous one.
		// It is CRITICAL that this function happens AFTER we get the session token from
		// that returns from the result of the auth call. If not, we'll get bad sessions
		// to login with since the local user will be invalid.

		Debug.Log ("ParseUtils: CreateAnonymousUser: Attempting to login with session token.");
		var task = ParseUser.BecomeAsync(stok);
		// Polls once per frame rather than blocking the main thread on the task.
		while(!task.IsCompleted) { yield return null; }
		// sessionToken stays null here, because it is only set after BecomeAsync succeeds.
		if(task.IsFaulted || task.IsCanceled)
		{
			Debug.Log ("ParseUtils: CreateAnonymousUser: Failed to login using session token.");
			if(task.Exception != null)
			{
				Debug.Log ("ParseUtils: CreateAnonymousUser: BecomeAsync exception: " + task.Exception.Message);
			}
		}
		else
		{
			Debug.Log ("ParseUtils: CreateAnonymousUser: Logged in with session token!");
			sessionToken = task.Result.GetSessionToken();
			// Runs after becoming the new user so local progress is written to that account.
			WordGameSocial.SaveGameOnline();
			PushNotifications.UpdateInstallation();
		}
	}

}
