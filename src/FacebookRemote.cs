using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using System.Collections;
using Parse;
using WyrmTale;


/// <summary>
/// This is the 'remote' facebook scripting. This is only used for testing buttons and the like, breaking out facebook script portions from each and every piece of code, and removing the need for Find() or tags
/// </summary>
public class FacebookRemote : MonoBehaviour {

	public delegate void PictureDelegate(Texture pic);

	// Rules for how to handle the login toggles.
	//	 Login Button that is always visible on the title screen, and becomes a logout button.
	//   If you are logged in and enter a level for the first time, show the profiles object.
	//   If you are logged out and enter a level for the first time, show the login button.
	//   Show/hide the coin amount on the login buttons if the user is logged in or already used the bonus.
	//   On login callbacks, we need to login the delegate function passed in. 
	
	
	///// prefabs
	
	// Make all UI elements not respond while we are doing a logging in.
	public GameObject BlockEverythingCollider;

	// Main menu
	public GameObject TitleScreenFacebookElement1;
	public GameObject TitleScreenFacebookElement2;
	public GameObject TitleScreenCoinBonusElement;
	
	// Level Intro Menu
	public GameObject LevelIntroFacebookProfiles;
	public GameObject LevelIntroFacebookLogin;
	public GameObject LevelIntroFacebookLoginCoinBonus;
	
	// Settings
	public GameObject SettingsFacebookLogin;
	public GameObject SettingsFacebookLogOut;
	public GameObject SettingsFacebookLoginCoinBonus;
	public Coins FrontEndCoinScript;
	public FrontEndUI frontEndScript;
	
	// AfterActionReview
	public GameObject AARFacebookLogin;
	public GameObject AARFacebookScores;
	public HighScoresList m_highScoreList;

	// Loading screen while the game resolves.
	public GameObject LoadingScoresPanel;
	public GameObject LoadingScoresButton;
	public UILabel LoadingScoresTitle;
	public UILabel LoadingScoresText;

	/// <summary>
	/// Set while a Facebook login is in flight so that resuming from the login dialog does not
	/// start a second session ping and game resolve.
	/// </summary>
	private static bool loggingIn;
	private PictureDelegate _pictureCB = null;
	
	/// <summary>
	/// Static, so the first session is counted once per app run even if this component is recreated
	/// by a scene load.
	/// </summary>
	static bool firstSend = false;
	
	void Start()
	{
		Debug.Log ("FacebookRemote::Start()");

		if (!WordGameSocial.isInitialized)
		{
			Debug.Log ("FacebookRemote::Start() calling WordGameSocial.Initialize()");
			// WordGameSocialInitialized is the callback run when initialisation finishes.
			WordGameSocial.Initialize(WordGameSocialInitialized);

			// Without a Parse user an anonymous one is created so progress can be saved before any
			// Facebook login.
			if(ParseUser.CurrentUser == null) {
				// Go listen for anonymous user creation and do game resolution when it finishes.
				StartCoroutine(ParseUtils.CreateAnonymousUser());
			}
		}
		
		NGUITools.SetActive(BlockEverythingCollider, false);
		
		if ( !Unibiller.Initialised )
		{
			// The handler is subscribed before Initialise so the ready event cannot be missed.
			Unibiller.onBillerReady += UnibillReady;
			Unibiller.Initialise(null);
		}
	}
	
	/// <summary>
	/// Polls the Facebook login state three times, one second apart, stopping at the first success;
	/// after about three seconds it gives up without further action.
	/// </summary>
	private IEnumerator CheckFacebookLoggedIn()
	{
		yield return new WaitForSeconds(1.0f);
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			WordGameSocial.NotifyDelayedLogin();
			if (!WordGameSocial.isBusyResolving) StartCoroutine(WordGameSocial.ResolveOnlineGame());
		}
		else
		{
			yield return new WaitForSeconds(1.0f);
			if (Facebook.Unity.FB.IsLoggedIn)
			{
				WordGameSocial.NotifyDelayedLogin();
				if (!WordGameSocial.isBusyResolving) StartCoroutine(WordGameSocial.ResolveOnlineGame());
			}
			else
			{
				yield return new WaitForSeconds(1.0f);
				if (Facebook.Unity.FB.IsLoggedIn)
				{
					WordGameSocial.NotifyDelayedLogin();
					if (!WordGameSocial.isBusyResolving) StartCoroutine(WordGameSocial.ResolveOnlineGame());
				}
			}
		}
	}
	
	// Only want to call this once in case we get two calls back.
	private void WordGameSocialInitialized(IResult result)
	{
		if (Facebook.Unity.FB.IsLoggedIn && !WordGameSocial.isBusyResolving) StartCoroutine(WordGameSocial.ResolveOnlineGame());
		// A stored Facebook id with no active session means a login is expected but may not have
		// been restored yet, so it is polled.
		if (SaveGameData.m_szFacebookID != null && !Facebook.Unity.FB.IsLoggedIn)
		{
			StartCoroutine(CheckFacebookLoggedIn());
		}
	}	
	
	void UnibillReady( UnibillState state )
	{
		if (UnibillState.CRITICAL_ERROR == state)
		{
			Debug.LogError("Unibill critical error!");
		}
		
		// Update any coin displays in this frame.
		Coins coinsScript = GameObject.FindObjectOfType<Coins>();
		if (coinsScript != null)
		{
			Debug.Log ("Facebook Remote updating coins display.");
			coinsScript.RefreshCoinsDisplay();
		}
		else
		{
			Debug.Log ("Facebook Remote cannot update coins display as the script was not found.");
		}
	}
  
	public void LoginClickedFromTitleScreen()
	{
		LoginClickedUniversal(LoginSuccessFromTitleScreen);
	}
	public void LoginSuccessFromTitleScreen(IResult result)
	{
		Debug.Log ("LoginSuccessFromTitleScreen");
		SetupFacebookTitleScreen();
		LoginCompleteUniversal(result);
	}
	
	// This needs to be called on startup, when you login, and when you logout.
	public void SetupFacebookTitleScreen()
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			NGUITools.SetActive(TitleScreenFacebookElement1, false);
			NGUITools.SetActive(TitleScreenFacebookElement2, false);
			NGUITools.SetActive(TitleScreenCoinBonusElement, false);
			
			// The flag is only set and saved here; no coins are added in this method.
			if (!SaveGameData.bLoginFacebookBonusGiven)
			{
				SaveGameData.bLoginFacebookBonusGiven = true;
				SaveSystem.SaveGame();
			}
		}
		else
		{
			NGUITools.SetActive(TitleScreenFacebookElement1, true);
			
			if (!SaveGameData.bLoginFacebookBonusGiven)
			{
				NGUITools.SetActive(TitleScreenFacebookElement2, true);
				NGUITools.SetActive(TitleScreenCoinBonusElement, true);
			}
		}
	}
	
	public void LoginClickedLevelIntro()
	{
		LoginClickedUniversal(LoginSuccessFromLevelIntro);
	}
	
	// Called from start, opening the settings page, and successfully logging in or out.
	public void SetupFacebookLevelIntro()
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			NGUITools.SetActive(LevelIntroFacebookProfiles, true);
			NGUITools.SetActive(LevelIntroFacebookLogin, false);
		}
		else
		{
			NGUITools.SetActive(LevelIntroFacebookProfiles, false);
			NGUITools.SetActive(LevelIntroFacebookLogin, true);
		}
		
		if (SaveGameData.bLoginFacebookBonusGiven)
		{
			NGUITools.SetActive(LevelIntroFacebookLoginCoinBonus, false);
		}
		else
		{
			NGUITools.SetActive(LevelIntroFacebookLoginCoinBonus, true);
		}
	}
	
	public void LoginSuccessFromLevelIntro(IResult result)
	{
		// Manage the UI stuff.
		SetupFacebookLevelIntro();
		SetupFacebookSettings();
		LoginCompleteUniversal(result);
		
		// Show the high scores.
		StartCoroutine(m_highScoreList.ShowForLevel(frontEndScript.iIntroLevelNumber));
	}
	
	public IEnumerator TurnOnHighScores()
	{
		yield return new WaitForSeconds(1.0f);
	}
	
	
	// Called from start, opening the settings page, and successfully logging in or out.
	public void SetupFacebookSettings()
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			NGUITools.SetActive(SettingsFacebookLogin, false);
			NGUITools.SetActive(SettingsFacebookLogOut, true);
		}
		else
		{
			// On logout the login button is shown and logout hidden.
			NGUITools.SetActive(SettingsFacebookLogin, true);
			NGUITools.SetActive(SettingsFacebookLogOut, false);
		}
		
		if (!SaveGameData.bLoginFacebookBonusGiven)
		{
			NGUITools.SetActive(SettingsFacebookLoginCoinBonus, true);
		}
		else
		{
			NGUITools.SetActive(SettingsFacebookLoginCoinBonus, false);
		}
	}
	
	public void LoginClickedFromSettings()
	{
		LoginClickedUniversal(LoginSuccessFromSettings);
	}
	
	public void LogOutFromSettings()
	{
		Facebook.Unity.FB.LogOut();
		SetupFacebookTitleScreen();
		SetupFacebookLevelIntro();
		SetupFacebookSettings();
	}
	
	public void LoginSuccessFromSettings(IResult result)
	{
		SetupFacebookLevelIntro();
		SetupFacebookSettings();
		LoginCompleteUniversal(result);
	}

	// AAR Login
	// No SetupFacebookAAR as there seems to be no AAR login toggle on start, only after made high score
	// After made high score, we will need to use this.
	public void LoginClickedFromAAR()
	{
		LoginClickedUniversal(LoginSuccessFromAAR);
	}
	
	public void SetupFacebookAAR()
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			NGUITools.SetActive(AARFacebookLogin, false);
			NGUITools.SetActive(AARFacebookScores, true);
		}
		else
		{
			NGUITools.SetActive(AARFacebookLogin, true);
			NGUITools.SetActive(AARFacebookScores, false);
		}
	}
	
	public void LoginSuccessFromAAR(IResult result)
	{
		LoginCompleteUniversal(result);
		SetupFacebookAAR();
		HighScoresList li = GameObject.FindObjectOfType<HighScoresList>();
		if (li)
		{
			StartCoroutine(WaitForParseAndShowHighScores(li));
		}
	}

	private IEnumerator ShowBlockerWhileReolvingOnlineGame()
	{
		Debug.Log ("Showing blocker while resolving game.");
		if (LoadingScoresPanel)
		{
			NGUITools.SetActive(LoadingScoresPanel, true);
			if (LoadingScoresButton!=null)
			{
				NGUITools.SetActive(LoadingScoresButton, false);
			}
			if (LoadingScoresTitle!=null)
			{
				LoadingScoresTitle.text = "Loading Scroes...";
			}
			if (LoadingScoresText!=null)
			{
				LoadingScoresText.text = "We're loading your Facebook picture and scores. You'll earn a coin bonus if it is your first time logging in. This should just take a moment!";
			}
		}
		// Checks once per frame until the resolve finishes; if it never finishes the panel stays
		// up.
		while(WordGameSocial.isBusyResolving)
		{
			yield return null;
		}
		Debug.Log ("Hiding blocker - game resolve completed.");
		if (LoadingScoresPanel)
		{
			NGUITools.SetActive(LoadingScoresPanel, false);
		}
	}

	private IEnumerator WaitForParseAndShowHighScores(HighScoresList li)
	{
		while(WordGameSocial.isBusyResolving)
		{
			yield return null;
		}
		// High scores are only shown if the resolve produced profile data.
		if (WordGameSocial.myProfile.data!=null)
		{
			// Call this to show high scores.
			Debug.Log ("Level Info attempting to show high scores list.");
			StartCoroutine(li.ShowForLevel(SaveGameData.iLastLevelPlayed));
		}
	}

	private IEnumerator WaitThenSetHighScores()
	{
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(m_highScoreList.ShowForLevel(SaveGameData.iLastLevelPlayed));
	}

	// Universal EVENTS

	public void LoginCompleteUniversal(IResult result)
	{
		// Cleared before checking the result, so a failed or cancelled login also releases the
		// resume guard and the blocker.
		loggingIn = false;
		Debug.Log ("LoginCompleteUniversal");
		NGUITools.SetActive(BlockEverythingCollider, false);
		
		// Failed to log in. Return.
		if (!Facebook.Unity.FB.IsLoggedIn)
		{
			Debug.Log ("LoginCompleteUniversal: FB Failed to Log In! Abort.");
			return;
		}
		
		// If we had an anonymous user back up, this is where we have to switch over.
		if( ParseUser.CurrentUser != null && !ParseFacebookUtils.IsLinked(ParseUser.CurrentUser) ){
			// This will get picked up during game resolve.
			Debug.Log ("LoginCompleteUniversal: User transition needed from Anonymous to Facebook.");
			WordGameSocial.userTransitionNeeded = true;
		} else {
			// Because for some reason push installations aren't being set up on account
			// transfer users.
			PushNotifications.UpdateInstallation();
		}
		
		// Do Game Resolution IF it wasn't already in the middle of happening.
		if (!WordGameSocial.isBusyResolving) 
		{
			Debug.Log ("LoginCompleteUniversal: Initiating ResolveOnlineGame");
			
   			StartCoroutine(WordGameSocial.ResolveOnlineGame());
		}

		// Show a blocker screen while that is going on that prevents user navigation until it's done.
		StartCoroutine(ShowBlockerWhileReolvingOnlineGame());
	}
	
	/// Universal login button pressed. Pass in the callback function that the login will call when it is done.
	public void LoginClickedUniversal(FacebookDelegate<IResult> callWhenDone)
	{
		// When already logged in nothing is started, so callWhenDone never runs; loggingIn is set
		// only for a login that LoginCompleteUniversal will end.
		if (!Facebook.Unity.FB.IsLoggedIn)
		{
			loggingIn = true;
			NGUITools.SetActive(BlockEverythingCollider, true);
			WordGameSocial.InitiateFacebookLogin(callWhenDone);			
		}
	}
	
	public void AskFriendsForLives()
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.FB.AppRequest("Hey! I'm out of lives in this fun word game. Could you send me a life real quick?", Facebook.Unity.OGActionType.ASKFOR, WordGameSocial.LifeObjectId, null, null, null, WordGameSocial.LifeRequestData, "Ask for Lives", OnFacebookDoneAskingForLives);
		}
		else
		{
			LoginClickedUniversal(LoginSuccessFromLives);
		}
	}
	
	public void LoginSuccessFromLives(IResult result)
	{
		// Manage the UI stuff.
		SetupFacebookLevelIntro();
		SetupFacebookSettings();
		LoginCompleteUniversal(result);
		
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.FB.AppRequest("Could you help me out by sending me a life?", Facebook.Unity.OGActionType.ASKFOR, WordGameSocial.LifeObjectId, null, null, null, WordGameSocial.LifeRequestData, "Ask for Lives", OnFacebookDoneAskingForLives);
			// The blocker is turned on after the dialog opens; OnFacebookDoneAskingForLives turns
			// it off again.
			NGUITools.SetActive(BlockEverythingCollider, true);
		}
	}
	
	/// <summary>
	/// Removes the blocker collider from onscreen so the player is able to continue in our app. Only called from one place right now.
	/// </summary>
	/// <param name="result">Result.</param>
	public void OnFacebookDoneAskingForLives(IResult result)
	{
		// Make the block be off.
		NGUITools.SetActive(BlockEverythingCollider, false);
	}

	// Key Requests
	public void AskFriendsForKeys()
	{
		// With three or more keys the world is unlocked directly instead of asking friends.
		if (SaveGameData.m_nKeys >= 3)
		{
			SaveGameData.m_nKeys -= 3;
			frontEndScript.TurnOnUnlockWorldScreen();
			frontEndScript.WorldUnlockedPopUp((int)UnlockMode.EUNLOCK_ALL);
			NGUITools.SetActive(frontEndScript.UnlockScreen, false);
		}
		else if (Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.FB.AppRequest("Could you help me out by sending me a key?", Facebook.Unity.OGActionType.ASKFOR, WordGameSocial.KeyObjectId, null, null, null, WordGameSocial.KeyRequestData, "Will you give me a key?", FacebookDialogCallback);
		}
		else
		{
			LoginClickedUniversal(LoginSuccessFromKeys);
		}
	}
	
	public void LoginSuccessFromKeys(IResult result)
	{
		// Manage the UI stuff.
		SetupFacebookLevelIntro();
		SetupFacebookSettings();
		LoginCompleteUniversal(result);
		
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.FB.AppRequest("Could you help me out by sending me a key?", Facebook.Unity.OGActionType.ASKFOR, WordGameSocial.KeyObjectId, null, null, null, WordGameSocial.KeyRequestData, "Will you give me a key?", FacebookDialogCallback);
		}
	}
	
	public void FacebookDialogCallback(IResult response)
	{
		// Make the block be off.
		NGUITools.SetActive(BlockEverythingCollider, false);

		// Not doing anything with these fields at the moment.
		Debug.Log(response.RawResult);
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			Debug.Log ("Application resume from background.");
			// The resume guard keeps the login dialog's return from counting as a new session.
			if (!loggingIn)
			{
				PingSessionToParse();
				if (!WordGameSocial.isBusyResolving) StartCoroutine(WordGameSocial.ResolveOnlineGame());
			}
		}
	}
	
	void Update()
	{
		if (!firstSend)
		{
			if (ParseUser.CurrentUser!= null)
			{
				PingSessionToParse();
				firstSend = true;
			}
		}
	}

	void PingSessionToParse()
	{
		if (ParseUser.CurrentUser != null)
		{
			if (!ParseUser.CurrentUser.ContainsKey("sessionCount"))
			{
				ParseUser.CurrentUser["sessionCount"] = 0;
			}
			// Read after the key is guaranteed, so the first session stores 1. SaveAsync is not
			// awaited; a failed save is not retried.
			ParseUser.CurrentUser["sessionCount"] = ParseUser.CurrentUser.Get<int>("sessionCount") + 1;
			ParseUser.CurrentUser.SaveAsync();
		}
	}


	public void GetPictureNew(string fbID, PictureDelegate func)
	{
		Debug.Log("[FacebookRemote] Getting picture...");
		// Only one callback is kept; a second call before the first result arrives sends both
		// results to the newer callback.
		_pictureCB = func;
		Facebook.Unity.FB.API("/" + fbID + "/picture?type=normal&redirect=false", HttpMethod.GET, GetPictureNewResult);
	}
	private void GetPictureNewResult(IGraphResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError("[FacebookRemote] GetPicture Error! " + result.Error);
			return;
		}
		else if (result.Texture != null)
		{
			Debug.Log("[FacebookRemote] Got picture!");
			if (_pictureCB != null) _pictureCB(result.Texture);
		}
		else
		{
			Debug.LogError("[FacebookRemote] Result with no picture!");
		}
	}

	public IEnumerator GetPicture(string fbID, PictureDelegate func)
	{
		Debug.Log ("[FacebookRemote] GetPicture() for "+ fbID);
		// First - check if we already downloaded this picture.
		if (WordGameSocial.myProfile.id == fbID && WordGameSocial.myProfile.pic != null)
		{
			Debug.Log ("Facebook photo retrieved from myProfile cache.");
			func(WordGameSocial.myProfile.pic);
			yield break;
		}
		if (WordGameSocial.myFriendProfiles.ContainsKey(fbID) && WordGameSocial.myFriendProfiles[fbID].pic != null)
		{
			Debug.Log ("Facebook photo retrieved from friends profile cache.");
			func(WordGameSocial.myFriendProfiles[fbID].pic);
			yield break;
		}

		// Didn't find the profile photo or stored by a profile. Go download it.
		
		// Start by building our URL.
		string url = "https://graph.facebook.com/"+ fbID + "/picture";
		// Needs a current access token; with none, reading TokenString fails.
		url = url + "?access_token="+ Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
		url = url + "&width=128&height=128&redirect=false";
		
		// Call in for the WWW object and yield.
		WWW www = new WWW(url);
		yield return www;
		
		// Error handling.
		if (www.error != null)
		{
			Debug.LogError("Error trying to retrieve facebook user picture. " + www.error);
			// Callers receive null on a download error and must handle a missing picture.
			func(null);
			yield break;
		}
		
		// Store the progile picture in the profile info as well.
		Debug.Log ("[FacebookRemote] GetPicture(): Facebook photo downloaded successfully.");
		Texture2D profilePic = www.texture;
		// Only profiles already known are cached; a picture for any other id is passed on but not
		// stored.
		if (fbID == WordGameSocial.myProfile.id)
		{
			WordGameSocial.myProfile.pic = profilePic;
		}
		else if (WordGameSocial.myFriendProfiles.ContainsKey(fbID))
		{
			WordGameSocial.myFriendProfiles[fbID].pic = profilePic;
		}
		func(profilePic);
	}

}
