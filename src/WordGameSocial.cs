using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using WyrmTale;
using Parse;

/// Handles all things Facebook Social and also Parse Score Uploads
public class WordGameSocial 
{
	// True once the Facebook SDK has been initialized
	public static bool isInitialized = false;
	
	
	// Friends Data
	//
	// Profile Info Struct so we can group ids/names/textures all inside one
	public class ProfileInfo
	{
		public string id;
		public string firstName;
		public Texture pic;
		public ParseObject data;
	}

	// One entry of a leaderboard
	public class TopScoreInfo
	{
		public ProfileInfo profile;
		public int score;
		public int level;
		public string name;
		public bool isDungeon;

		/// <summary>
		/// Ascending by score, except that a zero score sorts after every non-zero one. Callers
		/// reverse the result to get best first. Example: 300 vs 120 gives 180, so 300 sorts after
		/// 120.
		/// </summary>
		public static int Compare(TopScoreInfo a, TopScoreInfo b)
		{
			if(a.score == b.score)
			{
				return 0;
			}
			if(a.score == 0)
			{
				return 1;
			}
			if(b.score == 0)
			{
				return -1;
			}
			return a.score - b.score;
		}
	}
	
	public static ProfileInfo myProfile = new ProfileInfo();
	public static Dictionary<string, ProfileInfo> myFriendProfiles = new Dictionary<string, ProfileInfo>();
	
	// Friend Request / Life Granting
	public static string LifeRequestData = "LifeRequest";
	public static string LifeGrantData = "LifeGrant";

	public static string KeyRequestData = "KeyRequest";
	public static string KeyGrantData = "KeyGrant";

	public static string LifeObjectId = "YOUR_LIFE_OBJECT_ID";
	public static string KeyObjectId = "YOUR_KEY_OBJECT_ID";
	
	
	

	
	// Pending Facebook app requests for this user
	public static WyrmTale.JSON[] facebookMail = null;

	/// <summary>
	/// Each Initialize call replaces this, so only the latest caller is notified.
	/// </summary>
	private static FacebookDelegate<IResult> initDelegate = null;

	// When set to true, we leave our anon login in place but don't login to FB store yet, but when we do,
	// Transition to the facebook user and then reset back to false and save the old data.
	public static bool userTransitionNeeded = false;


	#region Initialization

	/// Before you can use any other functions in this class, call Initialize once to setup all FaceBook variables.
	public static void Initialize(FacebookDelegate<IResult> callWhenDone)
	{
		initDelegate = callWhenDone;
		
		// The already-initialized path calls back at once, with null instead of a result.
		if(isInitialized){ // Already initialized
			if(initDelegate != null){
				initDelegate(null);
			}
			return;
		}

		Achievements.Initialize();

		Debug.Log("WordGameSocial: Initializing Facebook with FB.Init");
		
		if(!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(FBInitCallback, FBUnityHideCallback);
		}
	}
	
	/// Once Facebook SDK is initialized, if we are logged in, we conintue the initialization process, requesting
	/// needed data from Facebook and initializing other functionality in WordGameSocial such as save and user cloud storage
	// If we are not logged in, wait for user to do so before user information is available.
	private static void FBInitCallback()
	{
		Debug.Log("WordGameSocial::FBInitCallback()");
		Debug.Log("FB.IsInitialized: " + FB.IsInitialized.ToString());

		// Set before OnFBLoggedIn so any Initialize call from there returns straight away.
		isInitialized = true;

		if (FB.IsLoggedIn)
		{
			Debug.Log("Facebook: Already logged in");
			OnFBLoggedIn();
		}

		if(initDelegate != null){
			initDelegate(null); //FB inited, so call delgate
		}
	}

	// Lets the front end tell us a login finished outside of our own login call
	public static void NotifyDelayedLogin()
	{
		OnFBLoggedIn();
	}

	// Called once we are logged in to Facebook: fetches our picture, our mail and our friends
	private static void OnFBLoggedIn()
	{
		// Without an access token nothing is fetched and myProfile.id keeps its old value.
		if(Facebook.Unity.AccessToken.CurrentAccessToken != null)
		{
			myProfile.id = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
			Debug.Log("Logged in. ID: " + myProfile.id);
			SaveGameData.m_szFacebookID = myProfile.id;

			Debug.Log("WordGameSocial: Getting my picture.");
			FacebookRemote remote = UnityEngine.Object.FindObjectOfType<FacebookRemote>();
			// The picture is only requested if a FacebookRemote is in the scene.
			if(remote)
			{
				remote.StartCoroutine(remote.GetPicture(myProfile.id, FBMyPictureCallback));
			}

			FB.API("/me", HttpMethod.GET, FBAPICallback);
			GetMail();
			GetFriendsData();
		}
	}

	private static void FBUnityHideCallback(bool isGameShown)
	{
		Debug.Log("OnHideUnity");
	}

	// Reads our own Facebook id from a profile API response
	private static void FBAPICallback(IResult result)
	{
		if(result.Error != null)
		{
			return;
		}

		Debug.Log("Facebook API callback: " + result.RawResult);
		Dictionary<string, string> profile = FacebookUtils.DeserializeJSONProfile(result.RawResult);
		// A response without an id leaves myProfile.id unchanged.
		if(profile.ContainsKey("id"))
		{
			myProfile.id = profile["id"];
			Debug.Log("My Facebook ID: " + myProfile.id);
		}
	}

	// Stores our profile picture and tells the front end about it
	private static void FBMyPictureCallback(Texture texture)
	{
		// A missing picture leaves any earlier texture in place.
		if(texture == null)
		{
			Debug.Log("FBMyPictureCallback: No picture!");
			return;
		}

		Debug.Log("FBMyPictureCallback: Got picture.");
		myProfile.pic = texture;

		FrontEndUI frontEnd = UnityEngine.Object.FindObjectOfType<FrontEndUI>();
		if(frontEnd)
		{
			frontEnd.OnProfilePictureLoaded();
		}
	}


	// Called when we've received acess to what the user wants to share with us
	// Including login with facebook
	private static void FBLoginCallback(IResult result)
	{
		if (FB.IsLoggedIn)
		{
			OnFBLoggedIn();
		}

		// Notify our calling function that we've finished loggging in
		if(followUpCall != null)
		{
			followUpCall(result);
		}
	}
	
	/// <summary>
	/// Holds a single callback, so a second login started before the first finishes replaces it.
	/// </summary>
	private static FacebookDelegate<IResult> followUpCall = null;

	// This is the master call to begin the log-in process from front-end
	public static void InitiateFacebookLogin(FacebookDelegate<IResult> callWhenDone)
	{
		// Hang on to this so we can notify the caller when login finishes
		followUpCall = callWhenDone;

		FB.LogInWithReadPermissions(new List<string>(){"public_profile", "email", "user_friends"}, FBLoginCallback);
	}

	public static void OnCancelLoginClicked()
	{
	}

	public static void Reset()
	{
		// Only uploads local progress. Nothing is cleared or logged out.
		SaveGameOnline();
	}
	

	#endregion
	

	#region Dungeon High Scores

	// Collects the scores of a level from our friends and ourselves, best first, keeping at most maxScores
	public static List<TopScoreInfo> GetTopScores(int level, int maxScores)
	{
		List<TopScoreInfo> result = new List<TopScoreInfo>();

		foreach(var item in myFriendProfiles.Values)
		{
			if(item.data != null && item.data.ContainsKey("levelScores"))
			{
				IList<int> levelScores = item.data.Get<IList<int>>("levelScores");
				// Here level is a 0-based index, unlike SetLevelHighScoreAsync where level 1 is
				// index 0. Count > level guards the index, and scores of zero or less are left
				// out.
				if(levelScores != null && levelScores.Count > level && levelScores[level] > 0)
				{
					TopScoreInfo score = new TopScoreInfo();
					score.profile = item;
					score.score = levelScores[level];
					score.level = level;
					result.Add(score);
				}
			}
		}

		// Append our local one
		if(myProfile.data != null && myProfile.data.ContainsKey("levelScores"))
		{
			IList<int> levelScores = myProfile.data.Get<IList<int>>("levelScores");
			if(levelScores != null && levelScores.Count > level && levelScores[level] > 0)
			{
				TopScoreInfo score = new TopScoreInfo();
				score.profile = myProfile;
				score.score = levelScores[level];
				score.level = level;
				result.Add(score);
			}
		}

		result.Sort(TopScoreInfo.Compare);
		// The sort is not stable, so friends with equal scores can come out in any order.
		result.Reverse();

		if(result.Count > maxScores)
		{
			// Example: 7 results with maxScores 5 removes indexes 5 and 6. A maxScores of 0
			// empties the list.
			result.RemoveRange(maxScores, result.Count-maxScores);
		}
		return result;
	}

	//Modified version of GetTopScores to get top dungeon scores.
	public static List<TopScoreInfo> GetTopDungeonScores(string name, int maxScores)
	{
		List<TopScoreInfo> result = new List<TopScoreInfo>();

		foreach(var item in myFriendProfiles.Values)
		{
			if(item.data != null && item.data.ContainsKey("dungeonScores"))
			{
				IDictionary<string, object> dungeonScores = item.data.Get<IDictionary<string, object>>("dungeonScores");
				// The stored number is unboxed as long and then narrowed. Unboxing it straight to
				// int would throw.
				if(dungeonScores != null && dungeonScores.ContainsKey(name) && (int)(long)dungeonScores[name] > 0)
				{
					TopScoreInfo score = new TopScoreInfo();
					score.profile = item;
					score.score = (int)(long)dungeonScores[name];
					score.isDungeon = true;
					score.name = name;
					result.Add(score);
				}
			}
		}

		// Append our local one
		if(myProfile.data != null && myProfile.data.ContainsKey("dungeonScores"))
		{
			IDictionary<string, object> dungeonScores = myProfile.data.Get<IDictionary<string, object>>("dungeonScores");
			// SaveGameOnline sets int values on this same object, so they are converted, not unboxed.
			if(dungeonScores != null && dungeonScores.ContainsKey(name) && Convert.ToInt32(dungeonScores[name]) > 0)
			{
				TopScoreInfo score = new TopScoreInfo();
				score.profile = myProfile;
				score.score = Convert.ToInt32(dungeonScores[name]);
				score.isDungeon = true;
				score.name = name;
				result.Add(score);
			}
		}

		result.Sort(TopScoreInfo.Compare);
		result.Reverse();
		
		if(result.Count > maxScores)
		{
			result.RemoveRange(maxScores, result.Count-maxScores);
		}
		return result;
	}

		#endregion


	#region Facebook Friend Functions and Callback: Find and make list of all friends who have played the app

	public static void GetListOfFriendsWithApp(string myId, FacebookDelegate<IGraphResult> apiCallback)
	{
		// Facebook only lists friends who have also granted this app user_friends.
		FB.API("/me/friends?fields=id,first_name", HttpMethod.GET, apiCallback);
	}


	/// <summary>
	/// Populates myFriendProfiles dictionary based on friends that play the game, and loads their Parse data
	/// </summary>
	public static void GetFriendsData()
	{
		GetListOfFriendsWithApp(myProfile.id, GetFriendsDataNext);
	}

	private static void GetFriendsDataNext(IGraphResult result)
	{
		Dictionary<string, object> data = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
		if(!data.ContainsKey("data"))
		{
			Debug.Log("Couldn't find friends data in the callback! Raw Response: " + result.RawResult);
			return;
		}
		List<object> friendsData = (List<object>)data["data"];

		// We need this for the next callback
		List<string> idList = new List<string>();
		
		foreach(object thing in friendsData)
		{
			Dictionary<string, object> friend = (Dictionary<string, object>)thing;
			string id = string.Empty;
			
			if(friend.ContainsKey("id"))
			{
				id = (string) friend["id"];
				idList.Add(id);
			}


			string firstName = "Unknown";
			if(friend.ContainsKey("first_name"))
			{
				firstName = (string) friend["first_name"];
			}
			Debug.Log("GetFriendsData got: " + firstName);
			
			ProfileInfo info = new ProfileInfo();
			info.id = id;
			info.firstName = firstName;
			
			// Don't add the same player twice
			if(myFriendProfiles.ContainsKey(id))
			{
				myFriendProfiles[id] = info;
			}
			else
			{
				myFriendProfiles.Add(id, info);
			}
		}

		// Data collected at this point:
		// List of friends who play the game, by FB ID and first name

		// Next: Search on Parse for the data from those specific friends we are missing max scores and level play strings for

		Debug.Log("I'm searching on Parse for " + idList.Count + " friends.");
		// Matches Parse users whose facebookId is one of the ids just collected.
		ParseQuery<ParseUser> friendQuery = ParseUser.Query.WhereContainedIn("facebookId", idList);
		
		// Results arrive later. Until then friends' data is null, and GetTopScores skips them.
		friendQuery.FindAsync().ContinueWith(t =>
		{
			if(!t.IsCanceled && !t.IsFaulted)
			{
				foreach(ParseUser friendData in t.Result)
				{
					if(friendData.ContainsKey("facebookId"))
					{
						string friendFacebookId = friendData.Get<string>("facebookId");
						// Every returned facebookId came from idList, so the loop above has
						// already added an entry for it.
						myFriendProfiles[friendFacebookId].data = friendData;
					}

				}
			}
		});
	}

	#endregion
	
	
	

	#region Sending Messages and Requesting Mail

	// Fetches the app requests waiting for us on Facebook
	public static void GetMail()
	{
		FB.API("/me/apprequests", HttpMethod.GET, OnMailReceived);
	}

	private static void OnMailReceived(IGraphResult result)
	{
		if(result.Error == null)
		{
			Debug.Log("Facebook Mail received! : " + result.RawResult);
			JSON response = new JSON();
			response.serialized = result.RawResult;
			// Each successful fetch replaces the whole list. On error the old list and counters
			// stay as they were.
			JSON[] mail = response.ToArray<JSON>("data");
			facebookMail = mail;
			Debug.Log("There are " + mail.Length + " requests in your queue.");

			// Update every mail counter in the scene
			UnityEngine.Object[] counters = UnityEngine.Object.FindObjectsOfType(typeof(ShowFacebookMailCount));
			foreach(UnityEngine.Object counter in counters)
			{
				(counter as ShowFacebookMailCount).SetMailCount(mail.Length);
			}
		}
	}

	// Delete all incoming facebook requests when we return them.

	private static int reqDeleteBuffer = 0;
	public static void DeleteAllFacebookRequests()
	{
		// facebookMail must have been fetched first, or this throws. With zero requests no
		// callback arrives, so GetMail is not called again.
		reqDeleteBuffer = facebookMail.Length;
		foreach(JSON info in WordGameSocial.facebookMail)
		{
			FB.API(info["id"] as string, HttpMethod.DELETE, FBRequestDeleted);
		}
	}

	private static void FBRequestDeleted(IResult result)
	{
		// Counts every callback, failed or not. The mail is fetched again only after the last one.
		reqDeleteBuffer--;
		if(reqDeleteBuffer == 0)
		{
			GetMail();
		}
	}
	#endregion

	public static void SetupAnonymousUser()
	{
		WordGameSocial.SaveGameOnline();
	}
	
	public static bool isBusyResolving = false;

	
	public static IEnumerator ResolveOnlineGame()
	{
		// Prevents overlapping runs. Every exit below must reset isBusyResolving, or later calls
		// are ignored for good.
		if(isBusyResolving)
		{
			Debug.Log ("Already busy resolving game! Ignoring this request.");
			yield break;
		}

		isBusyResolving = true;

		if(ParseUser.CurrentUser == null || userTransitionNeeded)
		{
			// We have no saved user, or we need to do a facebook transition
			if(FB.IsLoggedIn)
			{
				// Captured before LogOut, because the check further down needs to know an
				// anonymous user existed.
				ParseUser oldUser = ParseUser.CurrentUser;
				if(userTransitionNeeded)
				{
					ParseUser.LogOut();
				}
				
				string fbID = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
				ParseQuery<ParseUser> userq = ParseUser.Query.WhereEqualTo("facebookId", fbID);
				var searchTask = userq.FirstAsync();
				while(!searchTask.IsCompleted)
				{
					yield return null;
				}

				// IsFaulted is tested first because reading Result on a faulted task throws. A
				// failed search is treated as a new user, so it also grants the coins.
				if(searchTask.IsFaulted || searchTask.Result == null) {
					Debug.Log ("New facebook user. Grant coins!");
					// User doesn't exist already on facebook. Transfer over old resources
					// Use the Bank to hand out our virtual currency
					Unibiller.CreditBalance ("coins", 50);
					// Save this data here
					SaveGameData.bLoginFacebookBonusGiven = true;
					
					SaveSystem.SaveGame ();
				}else{
					Debug.Log ("This user already exists on facebook. Not giving coins.");
				}
				
				// If we are here, we can transfer over our anonymous data
				Debug.Log("ResolveOnlineGame: Logging in through Facebook.");
				
				var facebookUserTask = ParseFacebookUtils.LogInAsync(fbID, 
				                                                     Facebook.Unity.AccessToken.CurrentAccessToken.TokenString,
				                                                     Facebook.Unity.AccessToken.CurrentAccessToken.ExpirationTime);
				
				while(!facebookUserTask.IsCompleted) yield return null;
				
				// Cleared whether or not the Facebook login below succeeds, but only if an earlier
				// user existed.
				if(userTransitionNeeded && oldUser != null) {
					userTransitionNeeded = false;
				}
				
				
				if(facebookUserTask.IsFaulted || facebookUserTask.IsCanceled)
				{
					Debug.Log("ResolveOnlineGame: There was an error loggging in through Facebook. Stopping.");
					isBusyResolving = false;
					yield break;
				}
				else
				{
					// Storing facebookId lets friends' queries and later logins find this user.
					ParseUser.CurrentUser [ "facebookId" ] = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
					ParseUser.CurrentUser.SaveAsync();
					
					Debug.Log("ResolveOnlineGame: Logged in through Facebook.");
					
					// Inform push notifications server about the new user
					PushNotifications.UpdateInstallation();
				}
				
			}
			else if(userTransitionNeeded)
			{
				Debug.Log ("ResolveOnlineGame: FB.IsLoggedIn returns FALSE when transitioning to FB user!");
				isBusyResolving = false;
				yield break;
			}
		}
		
		
		Debug.Log("ResolveOnlineGame: Started Resolving Online Game. Fetching Parse User Info.");
		
		// Reached when Facebook is not logged in and no Parse user is cached.
		if(ParseUser.CurrentUser == null)
		{
			Debug.Log ("ResolveOnlineGame: Cannot resolve for non-existing Parse user!");
			isBusyResolving = false;
			yield break;
		}
		
		var pu = ParseUser.CurrentUser.FetchAsync();
		
		while(!pu.IsCompleted)
		{
			yield return null;
		}
		if(pu.IsFaulted)
		{
			Debug.LogError ("Parse User Fetch received error.");
			isBusyResolving = false;
			yield break;
		}
		
		Debug.Log ("ResolveOnlineGame: Parse User Data Fetch completed.");
		
		ParseObject onlineData = ParseUser.CurrentUser;
		
		
		bool bOnlineSaveNeeded = false;
		
		// From here on myProfile.data is the live user object that the leaderboards read.
		myProfile.data = onlineData;
		
		if(myProfile.data.ContainsKey("maxLevelPlayed"))
		{
			// We should play the highest level we've played so far to support transitions between anon and FB users
			int maxLevelOnline = myProfile.data.Get<int>("maxLevelPlayed");
			// Each side keeps the higher value. Example: online 12 and local 9 sets local to 12.
			// Online 9 and local 12 flags an upload.
			if(maxLevelOnline > SaveGameData.iMaxLevelCompleted)
			{
				SaveGameData.iMaxLevelCompleted = maxLevelOnline;
			}
			else if(maxLevelOnline < SaveGameData.iMaxLevelCompleted)
			{
				bOnlineSaveNeeded = true;
			}
			
			Debug.Log ("You're past Level " + SaveGameData.iMaxLevelCompleted);
		}
		else
		{
			Debug.Log ("Your Player Data does not contain Max Level Played!");
		}
		
		if(myProfile.data.ContainsKey ("maxWorldUnlocked"))
		{
			// Same for unlocked worlds
			int maxWorldOnline = myProfile.data.Get <int> ("maxWorldUnlocked");
			if(maxWorldOnline > SaveGameData.m_nMaxWorldUnlocked)
			{
				SaveGameData.m_nMaxWorldUnlocked = maxWorldOnline;
			}
			else if(SaveGameData.m_nMaxWorldUnlocked > maxWorldOnline)
			{
				bOnlineSaveNeeded = true;
			}
			
			Debug.Log ("You're in World " + SaveGameData.m_nMaxWorldUnlocked);
		}
		else
		{
			Debug.Log ("Your Player Data does not contain Max World Unlocked!");
		}
		
		
		if(myProfile.data.ContainsKey("dungeonScores"))
		{
			IDictionary<string, object> scores = myProfile.data.Get<IDictionary<string, object>>("dungeonScores");
			List<string> keys = new List<string>(scores.Keys);
			foreach(var key in keys)
			{
				if(SaveGameData.DungeonScores.ContainsKey(key))
				{
					// Only raises local scores. A higher local dungeon score does not flag an
					// upload here.
					int score = (int)(long)scores[key];
					if(score > SaveGameData.DungeonScores[key])
					{
						SaveGameData.DungeonScores[key] = score;
					}
				}
				else
				{
					// This is a score we don't have
					bOnlineSaveNeeded = true;
				}
			}
		}
		else
		{
			bOnlineSaveNeeded = true;
		}
		
		// Sync locally stored play history with what we find online
		if(myProfile.data.ContainsKey("levelScores"))
		{
			IList<int> onlineScores = myProfile.data.Get<IList<int>>("levelScores");
			// Walks the local list, so online entries beyond its length are ignored.
			for(int i= 0; i < SaveGameData.LevelScores.Count; ++i)
			{
				if(i < onlineScores.Count)
				{
					int theOnlineScore = onlineScores[i];
					// Example: an online 250000 is logged and never copied. It also does not flag
					// an upload, so it stays online unless something else triggers a save.
					if(theOnlineScore > 100000)
					{
						Debug.LogWarning("Online score of " + theOnlineScore.ToString() + " for level " + i.ToString() + " does not look right!");
					}
					else if(theOnlineScore > SaveGameData.LevelScores[i])
					{
						SaveGameData.LevelScores[i] = theOnlineScore;
					}
					else if(theOnlineScore < SaveGameData.LevelScores[i])
					{
						// Local score is higher, must save to online
						bOnlineSaveNeeded = true;
					}
				}
			}
		}
		else
		{
			// This user has saved no level scores online. Save the local scores online now!
			bOnlineSaveNeeded = true;
		}

		// The local save comes before the upload, so merged values persist even if the upload
		// fails.
		SaveSystem.SaveGame();

		if(bOnlineSaveNeeded)
			SaveGameOnline();

		Debug.Log ("ResolveOnlineGame: Done. Refreshing FrontEnd if found.");

		FrontEndUI frontEnd = UnityEngine.Object.FindObjectOfType<FrontEndUI>();
		if(frontEnd != null){
			frontEnd.RefreshAll();
			frontEnd.CheckWorldUnlock();
		}

		// Only the full path gets here. Early exits reset the flag themselves.
		isBusyResolving = false;
	}

	/// Saves the local progress and scores to the current Parse user.
	public static void SaveGameOnline()
	{
		// With no Parse user nothing is sent and local data is untouched.
		if(ParseUser.CurrentUser == null)
		{
			return;
		}
		ParseUser ourGame = ParseUser.CurrentUser;
		ourGame["maxLevelPlayed"] = SaveGameData.iMaxLevelCompleted;
		ourGame["maxWorldUnlocked"] = SaveGameData.m_nMaxWorldUnlocked;
		// A new list, so later local changes do not alter the object waiting to be saved.
		IList<int> newArray = new List<int>(SaveGameData.LevelScores);
		ourGame["levelScores"] = newArray;
		
		// Save dungeon scores too
		IDictionary<string, object> dungeonScores = new Dictionary<string, object>();
		foreach(string key in SaveGameData.DungeonScores.Keys)
		{
			dungeonScores.Add(key, SaveGameData.DungeonScores[key]);
		}
		ourGame["dungeonScores"] = dungeonScores;
		
		// The save is not awaited, and its result is never checked.
		ourGame.SaveAsync();
	}



}
