/*
 * Drives the level-select front end: it loads the save, locks and scores the level buttons, places
 * the camera and player picture on the map, and opens and closes the settings, mail, store,
 * world-unlock, dungeon and message popups. Each popup has a public bool flag that its open and
 * close methods set, and Update reads those flags in a fixed order so that Escape closes one popup
 * or quits from the map. One shared message popup carries many messages. Follow-up actions
 * (opening the lives or coin shop, paying coins, animating a world unlock) are stored in private
 * flags and run when TurnOffCongratsScreen closes it. In levelButtons, index i is level i+1, so
 * iMaxLevelCompleted also indexes the button of the next level to play.
 */
using UnityEngine; 
using System.Collections; 

public class FrontEndUI : MonoBehaviour
{	
	public GameObject NotLoggedInScreen;
	/// <summary>
	/// Popup state flags. Each open method sets its flag and clears InMap, and each exit method
	/// does the reverse. Update checks them in a fixed order, so when two are true at once, the one
	/// checked first is the one Escape closes.
	/// </summary>
	public bool InSettings = false;
	public bool InMap = true;
	public bool InLevelIntro = false;
	public bool InEnemyInfo = false;
	public bool inBuyCoins = false;		// we're viewing the buy coins screen
	public bool inMail = false;
	public bool inStarPopUp = false;
	public bool inStore = false;
	public bool inCredits = false;
	public bool inUnlockWorld = false;
	public bool inGetLives = false;
	public bool inGetShuffles = false;
	public bool inOutOfLivesInfo = false; // for info screen about being out of Lives
	public bool inCoinCongratsInfo = false; // for congrats screen for finding a secret Scroodle
	public bool inWorldUnlockCongrats = false;
	public bool inInfoCongrats = false;
	public bool inHeroCongrats = false;
	public bool inDungeonPreview = false;

	public SFXPlayer sfxPlayer;
	public Lives Lifescript;
	public ShuffleController ShuffleScript;
	public Coins Coinscript;
	public BoxCollider BlockerCollider;        // Blocks player from clicking on objects behind UI
	public GameObject BlockEverythingCollider; // Blocks player from clicking on object
	/// <summary>
	/// Level number shown on the level intro screen. ButtonLoadLevel treats -1 as no level and
	/// returns without doing anything.
	/// </summary>
	public int iIntroLevelNumber;
	public int iNumberOfFriendsSelected = 0;   //to limit number of keys sent to five.
	public int iCurrentWorldsUnlocked;
	public Transform WorldSelectDraggable;
	public Transform PlayerPicture;
	public UIPanel pan_LevelIntro;		// panel for intro screen
	public UIPanel pan_Settings;		// panel for regular setings
	public UIPanel pan_DebugSettings;	// panel for debug settings
	public UIPanel pan_UnlockWorld;
	public GameObject pan_Mail;			// panel for mail contents
	public UIPanel pan_Store;
	public LevelIntro levelIntro;		// supporting level intro logic
	public EnemyInfoScreen enemyInfoScreen; // supporting enemy intro logic
	public GameObject pan_FinalSettings;// panel holding / restaring game
	public GameObject pan_Credits;		// panel holding / restaring game
	public GameObject World2UnlockButton;
	public GameObject World3UnlockButton;
	public GameObject World4UnlockButton;
	public GameObject World5UnlockButton;
	public GameObject World6UnlockButton;
	public GameObject World7UnlockButton;
	public GameObject World8UnlockButton;
	public GameObject World9UnlockButton;
	public GameObject UnlockScreen;
	public UnlockWorld unlockScreenScript;
	public GameObject World2Lock;
	public GameObject World3Lock;
	public GameObject World4Lock;
	public GameObject World5Lock;
	public GameObject World6Lock;
	public GameObject World7Lock;
	public GameObject World8Lock;
	public GameObject World9Lock;
	public UILabel l_CurrentStars;
	public UILabel l_StarsNeeded;
	public UILabel l_SkipCost;
	public UILabel l_KeysNeeded;
	public UILabel l_AskFriends;
	public UISprite Friend_1_sprite;
	public UISprite Friend_2_sprite;
	public UISprite Friend_3_sprite;
	public GameObject CoinBonus;
	public StarCounter starCounter;
	public UILabel l_Congrats;
	public UILabel l_Congrats_Button;
	public UILabel l_Congrats_Title;
	public GameObject CongratsScreen; 	// a holder container for various congrats screens.
	public GameObject LoadScreen;
	public UnlockWorld unlockWorldScript;
	public UILabel HintText;
	public float volume = 1f;
	public float pitch = 1f;

	/// <summary>
	/// Every LevelButton under the "LevelButtons" object, filled in Awake in hierarchy order. Index
	/// i holds level i+1. It stays null if that object is missing, and only ProcessLevelLocks and
	/// UnLockLevels_OnRelease check for null before using it.
	/// </summary>
	LevelButton[]		levelButtons;

	public GameObject SmartEquipButton;
	public GameObject StrongEquipButton;
	public GameObject ScaryEquipButton;

	public GameObject BasicSelectionCircle;
	public GameObject SmartSelectionCircle;
	public GameObject StrongSelectionCircle;
    public GameObject ScarySelectionCircle;

	public FacebookRemote m_facebookRemote;

	public GameObject HalloweenStar;
	public GameObject HalloweenStarPreview;
	public GameObject StuffedStar;
	public GameObject StuffedStarPreview;
	public GameObject DungeonPanel;
	public UILabel DungeonPreviewText;
	public UILabel DungeonTitleText;

	
	// Animates jump to new world camera position on first completion of a level in a new world
	bool camTweenActive = false;
	/// <summary>
	/// Seconds elapsed in the current camera tween. camTweenTime is both the tween's length and the
	/// end time of camTweenCurve.
	/// </summary>
	float camTweenTimer = 0;
	float camTweenTime = 1.5f;
	/// <summary>
	/// Panel x at the start of the tween and the target x it eases to; DoUnlock sets both.
	/// </summary>
	float camStartX = 0;
	float camStopX = 0;
	AnimationCurve camTweenCurve;
	/// <summary>
	/// The UIPanel on WorldSelectDraggable, cached by DoUnlock. Update moves its clipOffset
	/// together with the position so the clipped view follows the slide.
	/// </summary>
	UIPanel dragPanel;


	/// <summary>
	/// Set by WorldUnlockedPopUp so that closing its popup runs DoUnlock to slide the map to the
	/// newly opened level.
	/// </summary>
	bool bCongratsDuringWorldUnlock = false;

	/// <summary>
	/// Star thresholds for worlds 8 and 9 are kept here, while worlds 2 to 7 read theirs from
	/// PersistentData. Both SetupUnlockScreen and StarsInfo use these two fields.
	/// </summary>
	int iworld8stars = 370;
	int iworld9stars = 405;

	/// <summary>
	/// Deferred actions for the shared popup. They are set when a message opens, run by
	/// TurnOffCongratsScreen when it closes, and then all cleared there.
	/// </summary>
	bool bTurnOnLivesScreen = false;
	bool bTurnOnShuffleScreen = false;
	bool bTurnOnCoinsScreen = false;
	bool bAwardCoinsScreen = false;

	public GameObject StrongCoinsGameobject;
	public GameObject SmartCoinsGameObject;
	public GameObject ScaryCoinsGameObject;
	public UILabel StrongBuyLabel;
	public UILabel SmartBuyLabel;
	public UILabel BasicBuyLabel;
	public UILabel ScaryBuyLabel;

	/// <summary>
	/// Which dungeon the preview panel describes and EnterDungeon sets up. The two preview methods
	/// always set them as an opposite pair.
	/// </summary>
	public bool bHalloweenDungeonChosen = false;
	public bool bStuffedDungeonChosen = false;


	/// <summary>
	/// Awake runs before Start on this object, so levelButtons is already filled when Start,
	/// RefreshAll and the unlock logic index it. The input blocker starts disabled;
	/// EnterDebugSettings turns it on.
	/// </summary>
	void Awake()
    {
		BlockerCollider.enabled = false;

        GameObject go = GameObject.Find("LevelButtons");

        if (go != null)
        {
            // Collects components from the whole subtree in hierarchy order. The index-to-level
            // mapping used everywhere else depends on the buttons being laid out in level order.
            levelButtons = go.transform.GetComponentsInChildren<LevelButton>();
            Debug.Log("FrontEnd: Found Level Buttons");
        }

        if ( levelButtons != null )
		{
			Debug.Log("FrontEnd: Found " + levelButtons.Length + " Levels");
		}
	}



	// Use this for initialization
	void Start()
	{
        // Caps the frame rate at 60 frames per second.
        Application.targetFrameRate = 60;

        // The level library has to be ready before anything looks up level data, for example
        // SimulateGame_OnRelease reading world 0.
        if (!LevelLibrary.IsLoaded())
        {   
            LevelLibrary.Initialize();
        }

		// Load game contents
		SaveSystem.LoadGame();

	// Placed after LoadGame because HasBeatenDungeon reads DungeonScores from the loaded save. A
	// beaten dungeon shows its star on the map.
	if (HasBeatenDungeon("halloween2015"))
		NGUITools.SetActive(HalloweenStar, true);
	if (HasBeatenDungeon("stuffed2016"))
		NGUITools.SetActive(StuffedStar, true);

        NGUITools.SetActive(pan_LevelIntro.gameObject, false);      // Make sure intro is not up for this level
		
		// update all visuals
		RefreshAll();


		// a freshly unlocked level moves camera over and plays an animation / sfx
		if( PersistentData.bLevelWasJustUnlocked )
		{
			// Reached when returning from a level that opened a new one.
			Achievements.GrantAchievement ("embarked");

			// When the next level sits behind a locked world gate, the camera does not jump; the
			// world unlock screen from CheckWorldUnlock handles it. After the last level there is
			// no next level.
			if( !IsBlockedBehindGate() && SaveGameData.iMaxLevelCompleted < levelButtons.Length )
			{
				// play countdown to level unlock
				DoUnlock();
			}
			else
			{
				// DoUnlock clears this flag on the other path. Clearing it here too stops a later
				// Start from replaying the unlock.
				PersistentData.bLevelWasJustUnlocked = false;
			}

			int lastLevel = GetLastLevelSafe(); // finished this one, and opened next
			// After completing level 10, iMaxLevelCompleted is 10 and button index 10 is level 11,
			// the one just opened. If its NumberedInfo asks for a review and this version has not
			// been rated, UniRate shows its rating prompt.
			NumberedInfo info = GetNumberedInfoOfButton( levelButtons[lastLevel].gameObject );
			if( info  &&  info.promptReviewIfUnlocked  &&  !UniRate.Instance.ratedThisVersion )
			{
				UniRate.Instance.ShowPrompt();
			}
		}

		// Uses the profile picture if it is already downloaded. OnProfilePictureLoaded does the
		// same assignment when it is called later.
		if( WordGameSocial.myProfile.pic != null  &&  PlayerPicture )
		{
			UITexture tex = PlayerPicture.GetComponentInChildren<UITexture>();
			tex.mainTexture = WordGameSocial.myProfile.pic;
		}

		// Runs after RefreshAll, so the unlock popup it may open appears over a map that is
		// already positioned and locked.
		CheckWorldUnlock();

        // Mail is only requested while a Facebook session is active.
        if(Facebook.Unity.FB.IsLoggedIn)
        {
            WordGameSocial.GetMail();
        }

		m_facebookRemote.SetupFacebookTitleScreen();
		m_facebookRemote.SetupFacebookLevelIntro();
		m_facebookRemote.SetupFacebookSettings();

		// The flag is consumed once and answered with the out-of-lives popup, whose close then
		// opens the lives shop.
		if( PersistentData.bTriedToReplay )
		{
			PersistentData.bTriedToReplay = false;
			OutOfLivesInfo();
		}
	}
	

	/// <summary>
	/// Started from Update when the camera tween ends. It waits 2 seconds, then opens the intro for
	/// button iMaxLevelCompleted as it stands at that moment, which is the level that was just
	/// unlocked.
	/// </summary>
	public IEnumerator ShowUnlockedLevelIntroDelayed()
	{
		yield return new WaitForSeconds(2.0f);
		ShowLevelIntro( levelButtons[SaveGameData.iMaxLevelCompleted].gameObject );
	}
	
	// Update is called once per frame
	void Update()
	{
        // Unity also reports the Android back button as Escape. Only the first true flag in this
        // chain is handled, so the order sets which popup closes first. Quitting happens only when
        // InMap is true and every flag above it is false.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
		      if (InSettings)
                  ExitSettings();
              else if (InLevelIntro)
                  levelIntro.ExitLevelIntro();
              else if (InEnemyInfo)
                  enemyInfoScreen.ExitEnemyIntro();
              else if (inBuyCoins)
                  Coinscript.ExitGetCoins();
              else if (inMail)
                  ExitMailScreen();
              else if (inStarPopUp)
                  TurnOffStarsScreen();
              else if (inStore)
                  ExitStoreScreen();
              else if (inCredits)
                  ExitCredits();
              else if (inUnlockWorld)
                  TurnOffUnlockWorldScreen();
              else if (inCoinCongratsInfo)
                  TurnOffCongratsScreen();
              else if (inOutOfLivesInfo)
                  TurnOffCongratsScreen();
              else if (inGetLives)
                  Lifescript.ExitGetLives();
              else if (inGetShuffles)
                  ShuffleScript.ExitGetShuffles(true);
              else if (inInfoCongrats)
                  TurnOffCongratsScreen();
              else if (inWorldUnlockCongrats)
                  TurnOffCongratsScreen();
              else if (inHeroCongrats)
                  TurnOffCongratsScreen();
          else if (inDungeonPreview)
              ExitDungeonPreview();
              else if (InMap)
                  Application.Quit();
		      // Skips the tween step for this frame. The tween picks up again on the next frame
		      // with that frame's deltaTime.
		      return;
		}
		
		// Slides the map from camStartX to camStopX over camTweenTime seconds once DoUnlock has
		// armed the tween.
		if( camTweenActive )
		{
			camTweenTimer += Time.deltaTime;
			// At the end the position is snapped exactly to camStopX so the last frame's step
			// cannot leave it short. Then the new button plays its unlock animation and sound, and
			// the intro follows 2 seconds later.
			if( camTweenTimer >= camTweenTime )
			{
				camTweenActive = false;
				camTweenTimer = 0;
				
				WorldSelectDraggable.localPosition = new Vector3( camStopX, WorldSelectDraggable.localPosition.y, WorldSelectDraggable.localPosition.z );
				levelButtons[SaveGameData.iMaxLevelCompleted].AnimateUnlock();

				if (sfxPlayer != null)
					sfxPlayer.PlayNamedSound("Level_Unlock");

				StartCoroutine( ShowUnlockedLevelIntroDelayed() );
			}
			else
			{
				// The ease-in-out curve maps elapsed seconds to x: at 0 s it returns camStartX and
				// at 1.5 s camStopX. The clip offset is set to -x so the panel's clipping area
				// stays lined up with the moved panel.
				float x = camTweenCurve.Evaluate( camTweenTimer );
				if( dragPanel != null )
				{
					dragPanel.clipOffset = new Vector2( -x, dragPanel.clipOffset.y );
				}
				WorldSelectDraggable.localPosition = new Vector3( x, WorldSelectDraggable.localPosition.y, WorldSelectDraggable.localPosition.z );
			}
		}
	}



    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so rand is 1 to 12 and the keys
    /// run from "Hint1" to "Hint12". The TextDatabase must be on this same GameObject.
    /// </summary>
    void TurnOnLoadScreen()
    {
        NGUITools.SetActive(LoadScreen, true);
		int rand = Random.Range(1,13);
		TextDatabase tdb = GetComponent<TextDatabase>();
		HintText.text = tdb.GetText("Hint" + rand.ToString());
    }

	/// <summary>
	/// Saves before anything else so the progress and the level bookmark are written before the
	/// scene changes. It then configures a ladder level at the player's current level and loads the
	/// "Level_Dynamic" scene behind the load screen.
	/// </summary>
	public void StartALevel( int iLevelNumber )
	{
		// save bookmark, SaveGame();
		SaveSystem.SaveGame();

		LevelSetup.vSetupForPlayerLevel( 
			LevelSetup.LevelType.ladder,
			iLevelNumber, 
			PersistentData.m_nPlayerLevel );

        TurnOnLoadScreen();
		Application.LoadLevel( "Level_Dynamic" );
	}
	
	/// <summary>
	/// Login and cancel are passed straight to WordGameSocial. Login is called with no callback.
	/// </summary>
	public void OnFacebookLoginClicked() 
	{
		WordGameSocial.InitiateFacebookLogin( null );
	}
	
	public void OnCancelLoginClicked()
	{
		WordGameSocial.OnCancelLoginClicked();
	}

	/// <summary>
	/// Debug button. It does nothing if the level buttons were never found.
	/// </summary>
	public void UnLockLevels_OnRelease()
	{
		if( levelButtons == null )
			return;
		
		// Unlocks every button directly and skips the world-gate test in ProcessLevelLocks.
		foreach( LevelButton lb in levelButtons )
		{
			lb.Unlock();
		}
		// Cheat: marks level 180 as completed and world 9, the last, as the highest unlocked.
		SaveGameData.iMaxLevelCompleted = 180;
		SaveGameData.iLastLevelPlayed = 180;
		SaveGameData.m_nMaxWorldUnlocked = 9;
		SaveSystem.SaveGame();
	}

	/// <summary>
	/// Debug full reset. It zeroes coins, resets level and score data, logs out of Facebook,
	/// deletes PlayerPrefs and reloads the front-end scene.
	/// </summary>
	public void ResetGame_OnRelease()
	{
		// Completely reset bank balance
		Unibiller.DebitBalance("coins",Unibiller.GetCurrencyBalance("coins"));
		Coinscript.RefreshCoinsDisplay();

		Debug.Log ("Reset Game Data called.");
		
		// reset persistent data. this resets the players level to 1.
		PersistentData.Reset();
		
		// reset player scores levels and stars
		SaveGameData.ResetScores();

	    // reset socialy
		SaveSystem.SaveGame();
		SaveGameData.m_nMaxWorldUnlocked = 1;
		WordGameSocial.Reset();
		// Makes the basic hero the equipped one. If it is already equipped, EquipBasic instead
		// calls ExitStoreScreen, which hides the store panel and plays the exit sound.
		EquipBasic();
		SaveGameData.bStrongPlayerUnlocked = false;
		SaveGameData.bSmartPlayerUnlocked = false;


		// Ends the Facebook session; PlayerPrefs.DeleteAll then removes every stored preference
		// key for the app.
		Facebook.Unity.FB.LogOut();

		PlayerPrefs.DeleteAll();
		
		// Restart to home screen
		Application.LoadLevel( "NewFrontEnd" );
	}
	
	/// <summary>
	/// Debug: gives every level in world 0 a random score and marks all levels complete, then
	/// redraws the map in place without reloading the scene.
	/// </summary>
	public void SimulateGame_OnRelease()
    {    
		Debug.Log ("Reset Game Data called.");
        PersistentData.Reset();

        WorldInfo worldInfo = LevelLibrary.GetWorldInfo(0);

        for (int i = 0; i < levelButtons.Length; ++i )
        {
            // World levels are indexed from 1, so button i reads levels[i+1]. The world needs at
            // least levelButtons.Length+1 entries.
            LevelInfo level = worldInfo.levels[i+1];
            // The score range runs from scoreForStars[1]+100 up to, but not including,
            // scoreForStars[2]+4000. With thresholds 1000 and 2000, scores fall in 1100 to 5999.
            int iScore = Random.Range(level.scoreForStars[1] + 100, level.scoreForStars[2] + 4000);
            SaveGameData.LevelScores[i + 1] = iScore;
        }

        SaveGameData.iLastLevelPlayed = levelButtons.Length;
        SaveGameData.iMaxLevelCompleted = levelButtons.Length;

	    SaveSystem.SaveGame();
		WordGameSocial.Reset();

		RefreshAll();
		CheckWorldUnlock();
	}
	
	
	/// <summary>
	/// Debug preset: gives score slots 0 to 20 a random score from 2500 to 3999, then sets level
	/// 160 and world 8 as reached. It reloads the scene so Start rebuilds the map from the saved
	/// values.
	/// </summary>
	public void UnlockTwenty_OnRelease()
	{
		Debug.Log ("Reset Game Data called.");
		// reset persistent data. this resets the players level to 1.
		PersistentData.Reset();
		
		// reset player scores levels and stars
        for (int i = 0; i < 21; ++i )
        {
            int iScore = Random.Range(2500, 4000);
            SaveGameData.LevelScores[i] = iScore;
        }
        SaveGameData.iLastLevelPlayed = 160;
        SaveGameData.iMaxLevelCompleted = 160;
        SaveGameData.m_nMaxWorldUnlocked = 8;
	    SaveSystem.SaveGame();



		WordGameSocial.Reset();
		
		// Restart to home screen
		Application.LoadLevel( "NewFrontEnd" );
	}

	/// <summary>
	/// Debug preset: gives score slots 0 to 120 a score of 2500, then sets level 120 and world 6 as
	/// reached before reloading the scene.
	/// </summary>
	public void UnlockFourteen_OnRelease()
	{
		Debug.Log ("Reset Game Data called.");
		// reset persistent data. this resets the players level to 1.
		PersistentData.Reset();
		
		// reset player scores levels and stars
        for (int i = 0; i < 121; ++i )
        {
            SaveGameData.LevelScores[i] = 2500;
        }
        SaveGameData.iLastLevelPlayed = 120;
        SaveGameData.iMaxLevelCompleted = 120;
        SaveGameData.m_nMaxWorldUnlocked = 6;
	    SaveSystem.SaveGame();



		WordGameSocial.Reset();
		
		// Restart to home screen
		Application.LoadLevel( "NewFrontEnd" );
	}

	/// <summary>
	/// Debug: credits 140 coins and redraws the coin counter.
	/// </summary>
	public void GetCoins_OnRelease()
	{
		Unibiller.CreditBalance("coins", 140 );       
        Coinscript.RefreshCoinsDisplay();
	}
	
	/// <summary>
	/// A button unlocks when its level number is at most one past iMaxLevelCompleted, and, if it is
	/// a world gate, when its world is already unlocked. With max 20 and world 1, level 21 as a
	/// world-2 gate stays locked, and level 22 fails the first test.
	/// </summary>
	public void ProcessLevelLocks()
	{
		if( levelButtons == null )
		{
			Debug.Log("Level Buttons null when locking levels!");
			return;
		}

		foreach( LevelButton lb in levelButtons )
		{
			NumberedInfo levelinfo = GetNumberedInfoOfButton(lb.gameObject);

			// levelinfo is used without a null check, so every button needs a NumberedInfo on its
			// parent or grandparent.
			if( SaveGameData.iMaxLevelCompleted >= (levelinfo.info-1) )
			{
				// level is valid to unlock
			    if (!levelinfo.isWorldGate || SaveGameData.m_nMaxWorldUnlocked >= levelinfo.myWorldNumber)
				{
					lb.Unlock();
					continue;
				}
			}

			lb.Lock();
		}
	}

	/// <summary>
	/// Clamps iMaxLevelCompleted to a valid button index. With 180 buttons, 180 becomes 179 and -1
	/// becomes 0.
	/// </summary>
	int GetLastLevelSafe()
	{
		int lastLevel = SaveGameData.iMaxLevelCompleted;
		lastLevel = System.Math.Max(0, System.Math.Min( lastLevel, levelButtons.Length-1 ));
		return lastLevel;
	}

	/// <summary>
	/// Tells whether the button at the clamped progress index, the next level to play, is marked as
	/// a world gate.
	/// </summary>
	bool IsLatestLevelWorldGate()
	{
		int lastLevel = GetLastLevelSafe();

        NumberedInfo obj = GetNumberedInfoOfButton(levelButtons[lastLevel].gameObject);
        if (obj != null && obj.isWorldGate)
        {
            return true;
        }
		return false;
	}

	// returns if the LAST & latest LEVEL in the game is locked behind a world gate
	bool IsBlockedBehindGate()
	{
		if( !IsLatestLevelWorldGate() )
			return false;

		int lastLevel = GetLastLevelSafe();

        NumberedInfo obj = GetNumberedInfoOfButton(levelButtons[lastLevel].gameObject);
        // Blocked when the gate's world is above the highest unlocked world, for example a world-3
        // gate while m_nMaxWorldUnlocked is 2.
        if (obj != null && obj.myWorldNumber > SaveGameData.m_nMaxWorldUnlocked )
        {
			return true;
        }
		return false;
	}

	void AutoMovePlayerPicture()
	{
		int level = GetAutoLevel();
		MovePlayerPictureToLevel( level );
	}
	/// <summary>
	/// Each button sits inside a level container that is itself inside a levels container. The
	/// picture's map position is therefore the sum of those two local positions, and it keeps its
	/// own z so its depth does not change.
	/// </summary>
	void MovePlayerPictureToLevel( int nLevel )
	{
		int lastLevel = System.Math.Max(0, System.Math.Min(nLevel, levelButtons.Length-1));
		if( lastLevel >= 0 )
		{
			Transform levelTransform = levelButtons[lastLevel].transform;
			levelTransform = levelTransform.gameObject.transform.parent; // account for level container
			Transform levelsContainer = levelTransform.gameObject.transform.parent;   //skip up two levels
			
			Vector3 pos = levelTransform.localPosition + levelsContainer.localPosition;
			pos.z = PlayerPicture.transform.localPosition.z;
			PlayerPicture.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// Targets the last played level's button. Example: iLastLevelPlayed 21 and max 20 give index
	/// 20. If that button is a locked world gate, it steps back to 19 so the picture and camera
	/// stay on reachable ground.
	/// </summary>
	int GetAutoLevel()
	{
		int level = SaveGameData.iLastLevelPlayed-1;
		if( level == SaveGameData.iMaxLevelCompleted  &&  IsBlockedBehindGate() )
			--level;
		return level;
	}
	
	void AutoMoveCamera()
	{
		int level = GetAutoLevel();
		MoveCameraToLevel( level );
	}
	/// <summary>
	/// Converts the button container's x into the drag panel's x with a fixed offset and scale: a
	/// container at x 200 gives about -193.44. The clip offset is set to the negated x, with y 0,
	/// so clipping matches the new position.
	/// </summary>
	void MoveCameraToLevel( int nLevel )
	{
		int lastLevel = System.Math.Max(0, System.Math.Min(nLevel, levelButtons.Length-1));
		if( lastLevel >= 0  &&  WorldSelectDraggable != null )
		{
			UIPanel drag = WorldSelectDraggable.gameObject.GetComponent<UIPanel>(); // drag panel to move camera
			float wantX = -(levelButtons[lastLevel].transform.parent.localPosition.x - 78.51323f) * 1.592251f;
			WorldSelectDraggable.localPosition = new Vector3( wantX, WorldSelectDraggable.localPosition.y, WorldSelectDraggable.localPosition.z );
			drag.clipOffset = new Vector2( -wantX, 0 );
		}
	}


	/// <summary>
	/// Needs iMaxLevelCompleted of at least 1 and below levelButtons.Length, because it indexes
	/// both the completed level's button and the new level's button. Start checks the upper bound
	/// before calling it.
	/// </summary>
	void DoUnlock()
	{
		// Places the map on the just-completed level first, so the tween starts from there.
		MoveCameraToLevel( GetLastLevelSafe()-1 );

		// animate button
		levelButtons[SaveGameData.iMaxLevelCompleted].ReadyForUnlock();
		
		// countdown to animate camera jump
		float wantX = -(levelButtons[SaveGameData.iMaxLevelCompleted].transform.parent.localPosition.x - 78.51323f) * 1.592251f;
		camStartX = WorldSelectDraggable.localPosition.x;
		camStopX = wantX;
		camTweenActive = true;
		// Ease-in-out curve from (0, camStartX) to (camTweenTime, camStopX). Update evaluates it
		// with the elapsed seconds.
		camTweenCurve = AnimationCurve.EaseInOut( 0, camStartX, camTweenTime, camStopX );
		camTweenTimer = 0;


		// play player picture animation
		PlayerPicUnlockAnim myAnimScript = PlayerPicture.GetComponent<PlayerPicUnlockAnim>();
		// The picture animates from the completed level's position to the new level's. Both add
		// the shared levels container's offset, taken from the completed button's grandparent.
		if( myAnimScript )
		{
			Transform lastTransform = levelButtons[GetLastLevelSafe()-1].transform;
			lastTransform = lastTransform.parent; // account for level container
			Transform unlockTransform = levelButtons[SaveGameData.iMaxLevelCompleted].transform;
			unlockTransform = unlockTransform.parent; // account for level container
			Transform levelsContainer = lastTransform.parent; //skip up two levels
			myAnimScript.StartAnimation( lastTransform.localPosition + levelsContainer.localPosition, unlockTransform.localPosition + levelsContainer.localPosition );
		}

		dragPanel = WorldSelectDraggable.gameObject.GetComponent<UIPanel>(); // drag panel to move camera


		// no longer unlocked
		PersistentData.bLevelWasJustUnlocked=false;
	}
	

	/// <summary>
	/// Indexes past the last button are ignored. Stars are worked out from the score and the level
	/// number, which is the index plus one.
	/// </summary>
	public void AssignScore( int levelButtonIndex, int score )
	{
        if (levelButtonIndex >= levelButtons.Length)
            return;

        levelButtons[levelButtonIndex].SetStars(AARManager.StarsForScore(score, levelButtonIndex+1));
	}

	/// <summary>
	/// With nothing completed there are no scores to show. Otherwise every button reads
	/// LevelScores[i+1], so that array needs at least levelButtons.Length+1 entries.
	/// </summary>
	public void SetLevelScores()
	{
		// start at level one.
		if( SaveGameData.iMaxLevelCompleted == 0 )
			return;
		
		for( int i = 0; i < levelButtons.Length; ++i )
		{
            AssignScore(i, SaveGameData.LevelScores[i + 1]);
		}
	}

	/// <summary>
	/// Hands the pressed button to the intro screen, marks the intro as open for Escape handling
	/// and plays the popup sound.
	/// </summary>
	public void ShowLevelIntro( GameObject ButtonObj )
	{
		levelIntro.ShowScreen( ButtonObj );
		InLevelIntro = true;
		InMap = false;
		sfxPlayer.PlayNamedSound("Popup", 0.8f);
    }

	/// <summary>
	/// Plays the intro's level only if it is at most one past iMaxLevelCompleted and the player has
	/// lives. With no lives, the intro closes and the out-of-lives popup, and then the lives shop,
	/// take over.
	/// </summary>
	public void ButtonLoadLevel( GameObject ButtonObj )
	{
		if( iIntroLevelNumber == -1 )
			return;
		
		// if we have unlocked this level, or we are on this level
		if( SaveGameData.iMaxLevelCompleted >= (iIntroLevelNumber-1) )
		{
			if (SaveGameData.iLives > 0)
			{
				ButtonObj.transform.GetComponentInChildren<UILabel>().text = "LOADING";
				// Recorded before StartALevel, whose SaveGame call then writes it to the save.
				SaveGameData.iLastLevelPlayed = iIntroLevelNumber;
				StartALevel(iIntroLevelNumber);
				sfxPlayer.StopMusic();
			}
			else
			{
				NGUITools.SetActive(pan_LevelIntro.gameObject, false); 
				OutOfLivesInfo();
			}
		}
		else
		{
			Debug.Log("Cannot play this level yet!");
		}
	}
	
	/// <summary>
	/// Searches the button's parent, then its grandparent, for NumberedInfo. A grandparent must
	/// exist even when the parent holds the component; otherwise it logs and returns null.
	/// </summary>
	public NumberedInfo GetNumberedInfoOfButton( GameObject clickedButton )
	{
		if( clickedButton == null  ||  clickedButton.transform.parent == null )
		{
			Debug.Log("clickedButton has no parent!");
			return null;
		}
		GameObject buttonParent = clickedButton.transform.parent.gameObject;
		if( buttonParent.transform.parent == null )
		{
			Debug.Log("clickedButton.Parent has no parent!");
			return null;
		}

		NumberedInfo info = buttonParent.GetComponent<NumberedInfo>();
		if( info == null )
		{
			info = buttonParent.transform.parent.gameObject.GetComponent<NumberedInfo>();
		}
		if( info == null )
		{
			Debug.Log("clickedButton NumberedInfo not found!");
			return null;
		}
		
		return info;
	}
	
	/// <summary>
	/// Assigns the downloaded Facebook picture to the player marker, if the marker exists.
	/// </summary>
	public void OnProfilePictureLoaded()
	{
		Debug.Log( "FrontEnd: OnProfilePictureLoaded()" );

		if( PlayerPicture )
		{
			UITexture tex = PlayerPicture.GetComponentInChildren<UITexture>();
			tex.mainTexture = WordGameSocial.myProfile.pic; 
		}
	}

	public void SendLivesRequest()
    {
    }
	

	
	/// <summary>
	/// The debug panel turns on the input blocker so taps cannot reach the map behind it;
	/// ExitDebugSettings turns it off again.
	/// </summary>
	public void EnterDebugSettings()
	{ 
		NGUITools.SetActive( pan_DebugSettings.gameObject, true ); 
		BlockerCollider.enabled=true;
	}
	public void ExitDebugSettings()
	{
		NGUITools.SetActive( pan_DebugSettings.gameObject, false );
		BlockerCollider.enabled=false;
	}

	// ------------------------------------------------------------
	//
	//	Settings
	//
	// ------------------------------------------------------------
	
	// settings window on main menu
	public void EnterSettings()
	{
		NGUITools.SetActive( pan_Settings.gameObject, true );
		InSettings=true;
		InMap=false;
		
		m_facebookRemote.SetupFacebookSettings();	// fb login status to label
        sfxPlayer.PlayNamedSound("Popup", 0.8f);
	}

	/// <summary>
	/// Also hides the final-settings panel, so leaving settings closes whichever of the two panels
	/// was showing.
	/// </summary>
	public void ExitSettings()
	{
		InSettings=false;
		InMap=true;
		BlockerCollider.enabled=false;
		NGUITools.SetActive( pan_Settings.gameObject, false );
		NGUITools.SetActive( pan_FinalSettings.gameObject, false );
        sfxPlayer.PlayNamedSound("Exit", 1f);
	}
	
	public void ExitCredits()
	{
		inCredits = false;
		InMap=true;
		NGUITools.SetActive( pan_Credits.gameObject, false );
        sfxPlayer.PlayNamedSound("Exit", 1f);
	}

	/// <summary>
	/// Clears InSettings so Escape closes the credits rather than settings. InMap stays false until
	/// ExitCredits sets it back.
	/// </summary>
	public void EnterCredits()
	{
		inCredits = true;
		InSettings=false;
        sfxPlayer.PlayNamedSound("Popup", 0.8f);
		NGUITools.SetActive( pan_FinalSettings.gameObject, false );
		NGUITools.SetActive( pan_Credits.gameObject, true );

	}
	
	// ------------------------------------------------------------
	//
	//	Open dialogs
	//
	// ------------------------------------------------------------

	public void EnterMailScreen()
	{ 
		inMail = true;

		InMap = false;
		NGUITools.SetActive( pan_Mail, true );
        sfxPlayer.PlayNamedSound("Popup", 0.8f);

		if( pan_Mail )
		{
			MailScreen mailScreen = pan_Mail.GetComponentInChildren<MailScreen>();
			if( mailScreen )
			{
				mailScreen.RefreshMail();
			}
		}
	}
	public void ExitMailScreen()
	{ 
		inMail = false;
		InMap = true;
		NGUITools.SetActive( pan_Mail, false );
		sfxPlayer.PlayNamedSound("Exit", 1f);
	}
	
	void KeyRequest_OnRelease()
	{
		iNumberOfFriendsSelected = 0;
	}
	

	
	/// <summary>
	/// Counts checked friends; unchecking decrements. KeyRequest_OnRelease and
	/// SendKeyRequest_OnRelease reset the count to zero.
	/// </summary>
	public void OnKeyCheckmark( bool FriendChecked )
	{
		if( FriendChecked == true )
		{
			Debug.Log("true " + iNumberOfFriendsSelected);
			iNumberOfFriendsSelected++;
		}
		else
		{
			Debug.Log("false " + iNumberOfFriendsSelected);
			iNumberOfFriendsSelected--;
		}
	}

	public void SendKeyRequest_OnRelease()
	{
		iNumberOfFriendsSelected = 0;
	}

	
	// ------------------------------------------------------------
	//
	//	Unlock World
	//
	// ------------------------------------------------------------

	public void TurnOnUnlockWorldScreen()
	{
		inUnlockWorld = true;
		InMap = false;
		SetupUnlockScreen();
        NGUITools.SetActive(UnlockScreen, true);
        sfxPlayer.PlayNamedSound("Popup", 0.8f);
	}

	public void TurnOffUnlockWorldScreen()
	{ 
		inUnlockWorld = false;
		InMap = true;
        sfxPlayer.PlayNamedSound("Exit", 1f);
        NGUITools.SetActive(UnlockScreen, false);
	}
	
	
	/// <summary>
	/// First shows every world lock and hides every unlock button, then hides the locks of worlds
	/// already reached. Finally, if progress sits exactly at a world's last level with that world
	/// still closed, it offers that world's unlock.
	/// </summary>
	public void CheckWorldUnlock()
	{
		// Remove all locks
		NGUITools.SetActive(World2Lock, true);
		NGUITools.SetActive(World3Lock, true);
		NGUITools.SetActive(World4Lock, true);
		NGUITools.SetActive(World5Lock, true);
		NGUITools.SetActive(World6Lock, true);
		NGUITools.SetActive(World7Lock, true);
		NGUITools.SetActive(World8Lock, true);
		NGUITools.SetActive(World9Lock, true);

		// remove all buttons
		NGUITools.SetActive(World2UnlockButton, false);
		NGUITools.SetActive(World3UnlockButton, false);
		NGUITools.SetActive(World4UnlockButton, false);
		NGUITools.SetActive(World5UnlockButton, false);
		NGUITools.SetActive(World6UnlockButton, false);
		NGUITools.SetActive(World7UnlockButton, false);
		NGUITools.SetActive(World8UnlockButton, false);
		NGUITools.SetActive(World9UnlockButton, false);
		
		// readd backs to those already unlocked
		if (SaveGameData.m_nMaxWorldUnlocked > 1 || SaveGameData.iMaxLevelCompleted>20)
		{
			NGUITools.SetActive(World2Lock, false);	
		}
		
		if (SaveGameData.m_nMaxWorldUnlocked > 2 || SaveGameData.iMaxLevelCompleted>40)
		{
			NGUITools.SetActive(World3Lock, false);
		}
		
		if (SaveGameData.m_nMaxWorldUnlocked > 3 || SaveGameData.iMaxLevelCompleted>60)
		{
			NGUITools.SetActive(World4Lock, false);
		}
		
		if (SaveGameData.m_nMaxWorldUnlocked > 4 || SaveGameData.iMaxLevelCompleted>80)
		{
			NGUITools.SetActive(World5Lock, false);
		}
		
		if (SaveGameData.m_nMaxWorldUnlocked > 5 || SaveGameData.iMaxLevelCompleted>100)
		{
			NGUITools.SetActive(World6Lock, false);
		}
		
		if (SaveGameData.m_nMaxWorldUnlocked > 6 || SaveGameData.iMaxLevelCompleted>120)
		{
			NGUITools.SetActive(World7Lock, false);
		}		
		
		if (SaveGameData.m_nMaxWorldUnlocked > 7 || SaveGameData.iMaxLevelCompleted>140)
		{
			NGUITools.SetActive(World8Lock, false);
		}			
			
		if (SaveGameData.m_nMaxWorldUnlocked > 8 || SaveGameData.iMaxLevelCompleted>160)
		{
			NGUITools.SetActive(World9Lock, false);
		}	
		
		// New unlocks, with key checks for when to turn up the unlock screen.
		if (SaveGameData.iMaxLevelCompleted == 20 )
		{
			if (SaveGameData.m_nMaxWorldUnlocked <= 1)
			{
				NGUITools.SetActive(World2UnlockButton, true);
				SetupUnlockScreen();
				if (SaveGameData.iLastLevelPlayed == 20 )
				{
                    InMap = false;
                    inUnlockWorld = true;
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
		else if ( SaveGameData.iMaxLevelCompleted == 40 )
		{
			if (SaveGameData.m_nMaxWorldUnlocked == 2)
			{
				NGUITools.SetActive(World3UnlockButton, true);
				SetupUnlockScreen();
				if (SaveGameData.iLastLevelPlayed == 40 )
				{
                    InMap = false;
                    inUnlockWorld = true;
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
		else if ( SaveGameData.iMaxLevelCompleted == 60 )
		{
			if (SaveGameData.m_nMaxWorldUnlocked == 3)
			{
				NGUITools.SetActive(World4UnlockButton, true);
				SetupUnlockScreen();
                InMap = false;
                inUnlockWorld = true;
                if (SaveGameData.iLastLevelPlayed == 60 )
				{
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
		else if ( SaveGameData.iMaxLevelCompleted == 80 )
		{
			if (SaveGameData.m_nMaxWorldUnlocked == 4)
			{
				NGUITools.SetActive(World5UnlockButton, true);
				SetupUnlockScreen();
                InMap = false;
                inUnlockWorld = true;
                if (SaveGameData.iLastLevelPlayed == 80 )
				{
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
		else if ( SaveGameData.iMaxLevelCompleted == 100 )
		{
			if (SaveGameData.m_nMaxWorldUnlocked == 5)
			{
				NGUITools.SetActive(World6UnlockButton, true);
				SetupUnlockScreen();
                InMap = false;
                inUnlockWorld = true;
                if (SaveGameData.iLastLevelPlayed == 100 )
				{
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
		else if ( SaveGameData.iMaxLevelCompleted == 120 )
		{
			if (SaveGameData.m_nMaxWorldUnlocked == 6)
			{
				NGUITools.SetActive(World7UnlockButton, true);
				SetupUnlockScreen();
                InMap = false;
                inUnlockWorld = true;
                if (SaveGameData.iLastLevelPlayed == 120 )
				{
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
		else if ( SaveGameData.iMaxLevelCompleted == 140 )
		{
			if (SaveGameData.m_nMaxWorldUnlocked == 7)
			{
				NGUITools.SetActive(World8UnlockButton, true);
				SetupUnlockScreen();
                InMap = false;
                inUnlockWorld = true;
                if (SaveGameData.iLastLevelPlayed == 140 )
				{
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
		else if ( SaveGameData.iMaxLevelCompleted == 160 && SaveGameData.m_nMaxWorldUnlocked == 8)
		{
			{
			NGUITools.SetActive(World9UnlockButton, true);
			SetupUnlockScreen();
            InMap = false;
            inUnlockWorld = true;
            if (SaveGameData.iLastLevelPlayed == 160 )
				{
					NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", 0.8f);
				}
			}
		}
	}
	
	/// <summary>
	/// Fills the unlock panel with the skip cost, the current star count, the stars needed for the
	/// world after the gate at iMaxLevelCompleted (20 gives world 2, up to 160 giving world 9), and
	/// the key status.
	/// </summary>
	public void SetupUnlockScreen()
	{
		l_SkipCost.text = PersistentData.iUnlockWorldCoinPrice.ToString();
		
		int nStars = starCounter.CountStars();
		// Stays 0 when iMaxLevelCompleted is not one of the gate values, in which case any star
		// count shows the star unlock button.
		int starsNeeded = 0;
		l_CurrentStars.text = nStars.ToString();
		if( SaveGameData.iMaxLevelCompleted == 20 )
		{
			starsNeeded = PersistentData.m_nWorld2StarsForUnlock;
			l_StarsNeeded.text = PersistentData.m_nWorld2StarsForUnlock.ToString();	
		}
		if( SaveGameData.iMaxLevelCompleted == 40 )
		{
			l_StarsNeeded.text = PersistentData.m_nWorld3StarsForUnlock.ToString();		

			
			starsNeeded = PersistentData.m_nWorld3StarsForUnlock;
		}
		if( SaveGameData.iMaxLevelCompleted == 60 )
		{
			l_StarsNeeded.text = PersistentData.m_nWorld4StarsForUnlock.ToString();

			
			starsNeeded = PersistentData.m_nWorld4StarsForUnlock;
		}
		if( SaveGameData.iMaxLevelCompleted == 80 )
		{
			l_StarsNeeded.text = PersistentData.m_nWorld5StarsForUnlock.ToString();

			
			starsNeeded = PersistentData.m_nWorld5StarsForUnlock;
		}
		if( SaveGameData.iMaxLevelCompleted == 100 )
		{
			l_StarsNeeded.text = PersistentData.m_nWorld6StarsForUnlock.ToString();

			
			starsNeeded = PersistentData.m_nWorld6StarsForUnlock;
		}
		if( SaveGameData.iMaxLevelCompleted == 120 )
		{
			l_StarsNeeded.text = PersistentData.m_nWorld7StarsForUnlock.ToString();

			
			starsNeeded = PersistentData.m_nWorld7StarsForUnlock;
		}
		if( SaveGameData.iMaxLevelCompleted == 140 )
		{
			l_StarsNeeded.text = iworld8stars.ToString();

			
			starsNeeded = iworld8stars;
		}
		if( SaveGameData.iMaxLevelCompleted == 160 )
		{
			l_StarsNeeded.text = iworld9stars.ToString();

			
			starsNeeded = iworld9stars;
		}
		
		// This reads as nStars >= starsNeeded; e.g. 60 stars against a need of 60 allows a star
		// unlock.
		if (nStars > starsNeeded-1)
		{
			NGUITools.SetActive(unlockScreenScript.StarUnlockButton, true);
			NGUITools.SetActive(unlockScreenScript.UnlockHint, true);
			NGUITools.SetActive(unlockScreenScript.UnlockHint, true);
			NGUITools.SetActive(unlockScreenScript.StarLabels, false);
		}
		else
		{
			NGUITools.SetActive(unlockScreenScript.StarUnlockButton, false);
			NGUITools.SetActive(unlockScreenScript.UnlockHint, false);
			NGUITools.SetActive(unlockScreenScript.UnlockHint, false);
			NGUITools.SetActive(unlockScreenScript.StarLabels, true);
		}
		
		
		// Each missing key dims one friend sprite to half alpha. With 2 keys, the label reads
		// "NEED 1 KEY" and only the third sprite is dimmed. A negative count matches no branch and
		// leaves the labels as they were.
		if( SaveGameData.m_nKeys >= 3 )
		{
			l_AskFriends.text = "UNLOCK NOW!";
			l_KeysNeeded.text = "USE 3 KEYS!"; 
			Friend_1_sprite.color = new Color( 1f, 1f, 1f, 1f );
			Friend_2_sprite.color = new Color( 1f, 1f, 1f, 1f );
			Friend_3_sprite.color = new Color( 1f, 1f, 1f, 1f );
		}
		else if ( SaveGameData.m_nKeys == 2 )
		{
			
			l_AskFriends.text = "ASK FRIENDS";
			l_KeysNeeded.text = "NEED 1 KEY";
			Friend_1_sprite.color = new Color( 1f, 1f, 1f, 1f );
			Friend_2_sprite.color = new Color( 1f, 1f, 1f, 1f );
			Friend_3_sprite.color = new Color( 1f, 1f, 1f, 0.5f );
		}
		else if ( SaveGameData.m_nKeys == 1)
		{
			l_AskFriends.text = "ASK FRIENDS";
			l_KeysNeeded.text = "NEED 2 KEYS";
			Friend_1_sprite.color = new Color( 1f, 1f, 1f, 1f );
			Friend_2_sprite.color = new Color( 1f, 1f, 1f, 0.5f );
			Friend_3_sprite.color = new Color( 1f, 1f, 1f, 0.5f );
		}
		else if ( SaveGameData.m_nKeys == 0 )
		{
			l_AskFriends.text = "ASK FRIENDS";  
			l_KeysNeeded.text = "NEED 3 KEYS";
			Friend_1_sprite.color = new Color( 1f, 1f, 1f, 0.5f );
			Friend_2_sprite.color = new Color( 1f, 1f, 1f, 0.5f );
			Friend_3_sprite.color = new Color( 1f, 1f, 1f, 0.5f );
		}
	}
	
	/// <summary>
	/// Called when a world is unlocked. iUnlockType 1 shows the stars text, 2 the keys text and 3
	/// the coins text; any other value leaves the popup's title and body unchanged.
	/// </summary>
	public void WorldUnlockedPopUp( int iUnlockType )
	{
		Achievements.GrantAchievement("conquest");

		// Raises the world count by exactly one and saves at once. The online copy is saved only
		// when a Parse user is signed in.
		SaveGameData.m_nMaxWorldUnlocked++;
		SaveSystem.SaveGame();
		
		Debug.Log("You unlocked World " + SaveGameData.m_nMaxWorldUnlocked.ToString() );
		Debug.Log("Max World Unlocked Now = " + SaveGameData.m_nMaxWorldUnlocked.ToString() );

		if( Parse.ParseUser.CurrentUser != null )
		{
			WordGameSocial.SaveGameOnline();
		}
		
		// remove all locks
		NGUITools.SetActive(World2UnlockButton, false);
		NGUITools.SetActive(World2Lock,false);
		NGUITools.SetActive(World3UnlockButton, false);
		NGUITools.SetActive(World3Lock,false);
		NGUITools.SetActive(World4UnlockButton, false);
		NGUITools.SetActive(World4Lock,false);
		NGUITools.SetActive(World5UnlockButton, false);
		NGUITools.SetActive(World5Lock,false);
		NGUITools.SetActive(World6UnlockButton, false);
		NGUITools.SetActive(World6Lock,false);
		NGUITools.SetActive(World7UnlockButton, false);
		NGUITools.SetActive(World7Lock,false);
		NGUITools.SetActive(World8UnlockButton, false);
		NGUITools.SetActive(World8Lock,false);
		NGUITools.SetActive(World9UnlockButton, false);
		NGUITools.SetActive(World9Lock,false);
        
		// set scripty copy
		string starsText = "Well well! You've collected enough stars to unlock the next batch of levels. Don't get cocky. My newest creations are the toughest yet!";
		string keyText = "You had THREE KEYS to unlock the next world?! And you got these keys from 'friends?' Well aren't you just a social butterfly!";
		string coinText = "What?!! You unlocked a new world! How is it possible you made it this far? No matter, my new creations will take you down a peg.";

		if( iUnlockType == 1 )
		{
			l_Congrats_Title.text = "World Unlocked!";
			l_Congrats.text = starsText;
		}
		if( iUnlockType == 2 )
		{
			l_Congrats_Title.text = "World Unlocked!";
			l_Congrats.text = keyText;
		}
		if( iUnlockType == 3 )
		{
			l_Congrats_Title.text = "World Unlocked!";
			l_Congrats.text = coinText;
		}

		if (sfxPlayer != null)
			sfxPlayer.PlayNamedSound("Level_Unlock");
		
		l_Congrats_Button.text = "UNLOCK";
		// Defers the map slide to the new level until the player closes this popup.
		bCongratsDuringWorldUnlock = true;

		inWorldUnlockCongrats = true;
		inUnlockWorld = false;
       
		// congrats screen on top of unlock screen
 		NGUITools.SetActive( CongratsScreen, true ); 
		
		// clear out unlock screen
		NGUITools.SetActive(pan_UnlockWorld.transform.gameObject, false); 
	}
	
	/// <summary>
	/// Shows how many stars remain for the next world: the threshold for the world after
	/// m_nMaxWorldUnlocked minus stars earned, with a floor of zero. Example: a threshold of 60
	/// with 45 earned shows 15.
	/// </summary>
	public void StarsInfo()
	{
		sfxPlayer.PlayNamedSound("Popup", 0.8f);
		inStarPopUp = true;
		InMap = false;
		NGUITools.SetActive( CongratsScreen, true );
		string starsText1 = "Collect stars to unlock new worlds. You need ";
		string starsText2 = " MORE STARS to unlock the next world.";
		// Stays 0 when the world count is not 1 to 8.
		int nStarsNeeded = 0;
		
		if( SaveGameData.m_nMaxWorldUnlocked == 1 ) 
		{
			nStarsNeeded = (PersistentData.m_nWorld2StarsForUnlock - SaveGameData.m_nStarsEarned);
		}
		else if( SaveGameData.m_nMaxWorldUnlocked == 2 ) 
		{
			nStarsNeeded = (PersistentData.m_nWorld3StarsForUnlock - SaveGameData.m_nStarsEarned);
		}
		else if( SaveGameData.m_nMaxWorldUnlocked == 3 ) 
		{
			nStarsNeeded = (PersistentData.m_nWorld4StarsForUnlock - SaveGameData.m_nStarsEarned);
		}
		else if( SaveGameData.m_nMaxWorldUnlocked == 4 ) 
		{
			nStarsNeeded = (PersistentData.m_nWorld5StarsForUnlock - SaveGameData.m_nStarsEarned);
		}
		else if( SaveGameData.m_nMaxWorldUnlocked == 5 ) 
		{
			nStarsNeeded = (PersistentData.m_nWorld6StarsForUnlock - SaveGameData.m_nStarsEarned);
		}
		else if( SaveGameData.m_nMaxWorldUnlocked == 6 ) 
		{
			nStarsNeeded = (PersistentData.m_nWorld7StarsForUnlock - SaveGameData.m_nStarsEarned);
		}	
		else if( SaveGameData.m_nMaxWorldUnlocked == 7 )
		{
            nStarsNeeded = (iworld8stars - SaveGameData.m_nStarsEarned);
		}
		else if( SaveGameData.m_nMaxWorldUnlocked == 8 )
        {
            nStarsNeeded = (iworld9stars - SaveGameData.m_nStarsEarned);
		}
		else if( SaveGameData.m_nMaxWorldUnlocked > 9 )
		{
			l_Congrats.text = "Collect stars to open more worlds. Coming soon!";		
		}
		else
		{	
			if( nStarsNeeded < 0 )
			{
            	nStarsNeeded = 0;
			}
			
			l_Congrats.text = starsText1+nStarsNeeded.ToString()+starsText2;
		}
		
		if( nStarsNeeded < 0 )
		{
            nStarsNeeded = 0;
		}
			l_Congrats.text = starsText1+nStarsNeeded.ToString()+starsText2;
			
		l_Congrats_Button.text = "OK";
		l_Congrats_Title.text = "STARS!";		
	
	}
	
	/// <summary>
	/// Sets bTurnOnLivesScreen, so pressing OK on this popup opens the lives shop through
	/// TurnOffCongratsScreen.
	/// </summary>
	public void OutOfLivesInfo()
	{
		inOutOfLivesInfo = true;
		InMap = false;
		
        sfxPlayer.PlayNamedSound("Wizard", 1f);
		NGUITools.SetActive( CongratsScreen, true );   
		l_Congrats.text = "Oh, no, it seems you are out of lives and can't play levels for a while. I feel SO bad. Really, I do. This is my 'I'm feeling bad face'.";
		l_Congrats_Button.text = "OK";
		l_Congrats_Title.text = "OUT OF LIVES!";
		bTurnOnLivesScreen = true;
	}
	
		/// <summary>
		/// The first three rewards (iCoinBonusesGiven 0, 1 and 2) show a popup and pay the 5 coins
		/// only when it closes. From the fourth on, the coins are credited at once with just a
		/// sound.
		/// </summary>
		public void ActivateCoinRewardCongrats()
	{
		InMap=false;
		
		if( SaveGameData.iCoinBonusesGiven < 3 )
		{
			sfxPlayer.PlayNamedSound("Level_Unlock");
        	SaveGameData.iCoinBonusesGiven++;
			SaveSystem.SaveGame();
        	NGUITools.SetActive( CongratsScreen, true );   
			inCoinCongratsInfo = true;
			l_Congrats.text = "You get 5 coins for learning about a new Scroodle! No fair!";
			l_Congrats_Button.text = "Collect";
			l_Congrats_Title.text = "A New Scroodle!";
			bAwardCoinsScreen = true;
		}
		else
		{
			sfxPlayer.PlayNamedSound("CashRegister", 1f);
			Unibiller.CreditBalance("coins", new decimal( 5 ) );			
        	Coinscript.GiveFiveCoins();
			SaveSystem.SaveGame();
		}
	}

	public void TurnOffStarsScreen() 
	{ 
		InMap = true;
        inStarPopUp = false;
		TurnOffCongratsScreen();
	}
	
	/// <summary>
	/// Closes the shared popup, refreshes locks and scores, and saves. It then runs whichever
	/// deferred actions the opening method set.
	/// </summary>
	public void TurnOffCongratsScreen()
	{
		inOutOfLivesInfo = false;
		inCoinCongratsInfo = false;
		inHeroCongrats = false;
		RefreshLevelButtons();
		SaveSystem.SaveGame();
		if( CongratsScreen != null )
			NGUITools.SetActive( CongratsScreen, false ); 
		
		if( bTurnOnLivesScreen )
		{
			// Opens the lives shop and marks it so Escape closes it next.
			Lifescript.EnterGetLives();
			inGetLives = true;
			InMap = false;
		}

		if( bTurnOnShuffleScreen )
		{
			ShuffleScript.EnterGetShuffles();
			inGetShuffles = true;
			InMap = false;
		}
		
		if( bTurnOnCoinsScreen )
		{
			// Goes straight into the coin shop from the store after a failed hero purchase.
			inBuyCoins = true;
			inStore = false;
			// Doing this to transition without going to the menu first.
			Coinscript.EnterGetCoins();
		}

		// Cleared before DoUnlock, so the world-unlock slide runs only once per popup.
		if( bCongratsDuringWorldUnlock== true )
		{
			bCongratsDuringWorldUnlock = false;
			
			// Do not async wait, because we need the camera to move NOW.
			
			// countdown to animate camera jump
			DoUnlock();

			inWorldUnlockCongrats = false;
			inUnlockWorld = false;
			InMap = true;
		}

		// Pays the coins deferred by ActivateCoinRewardCongrats.
		if( bAwardCoinsScreen == true )
		{
			sfxPlayer.PlayNamedSound("CashRegister", 1f);
			Unibiller.CreditBalance("coins", new decimal( 5 ) );			
        	Coinscript.GiveFiveCoins();
			// The coins are paid here; no buy-coins screen opens.
			inBuyCoins = false;
			inCoinCongratsInfo = false;
		}

				
		bAwardCoinsScreen = false;
		
		//turn off the coin lives and shuffle bools so this doesn't happen indescriminately.
		bTurnOnLivesScreen = false;
		bTurnOnCoinsScreen = false;
		bTurnOnShuffleScreen = false;
	}


	/// <summary>
	/// Passes the request to WordGameSocial to remove the player's pending Facebook requests.
	/// </summary>
	public void DeleteRequests()
	{
		WordGameSocial.DeleteAllFacebookRequests();
	}

	// ------------------------------------------------------------
	//
	//	Achievements
	//
	// ------------------------------------------------------------
	public void BringUpAchievementsScreen()
	{
		Achievements.ShowUI();
	}
	
	// ------------------------------------------------------------
	//
	//	POWERUP/CHARACTERS STORE
	//
	// ------------------------------------------------------------

	public void BringUpStoreScreen()
	{
		inStore = true;
		InMap = false;
        sfxPlayer.PlayNamedSound("Popup", 0.8f);
		
		NGUITools.SetActive(pan_Store.gameObject, true);	
		
		if( SaveGameData.bStrongPlayerUnlocked == true)
		{	
			NGUITools.SetActive(StrongEquipButton, true);
			NGUITools.SetActive(StrongCoinsGameobject, false);
		}
		else
		{
			NGUITools.SetActive(StrongEquipButton, false);
			NGUITools.SetActive(StrongCoinsGameobject, true);
			StrongBuyLabel.text = "Buy Hero";
		}
		
		if( SaveGameData.bSmartPlayerUnlocked == true)
		{
			NGUITools.SetActive(SmartEquipButton, true);
			NGUITools.SetActive(SmartCoinsGameObject, false);
		}
		else
		{
			NGUITools.SetActive(SmartEquipButton, false);
			NGUITools.SetActive(SmartCoinsGameObject, true);
			SmartBuyLabel.text = "Buy Hero";
		}

		if( SaveGameData.bScaryPlayerUnlocked == true)
		{
			NGUITools.SetActive(ScaryEquipButton, true);
			NGUITools.SetActive(ScaryCoinsGameObject, false);
		}
		else
		{
			NGUITools.SetActive(ScaryEquipButton, false);
			NGUITools.SetActive(ScaryCoinsGameObject, true);
			ScaryBuyLabel.text = "Buy Hero";
		}

		NGUITools.SetActive(BasicSelectionCircle, false);
		NGUITools.SetActive(SmartSelectionCircle, false);
		NGUITools.SetActive(StrongSelectionCircle, false);
		NGUITools.SetActive(ScarySelectionCircle, false);
		
		StrongBuyLabel.text = "PICK ME!";
		SmartBuyLabel.text = "PICK ME!";
		BasicBuyLabel.text = "PICK ME!";
		ScaryBuyLabel.text = "PICK ME!";	
		if( SaveGameData.bBasicPlayerEquipped == true )
		{
			NGUITools.SetActive(BasicSelectionCircle, true);
			BasicBuyLabel.text = "PLAY";
		}
		else if ( SaveGameData.bStrongPlayerEquipped == true )
		{
			NGUITools.SetActive(StrongSelectionCircle, true);
			StrongBuyLabel.text = "PLAY";
		}
		else if ( SaveGameData.bSmartPlayerEquipped == true )
		{
			NGUITools.SetActive(SmartSelectionCircle, true);
			SmartBuyLabel.text = "PLAY";
		}
		else if ( SaveGameData.bScaryPlayerEquipped == true )
		{
			NGUITools.SetActive(ScarySelectionCircle, true);
			ScaryBuyLabel.text = "PLAY";
		}
	}
	
	public void ExitStoreScreen()
	{ 
		inStore = false;
		InMap = true;
		
        NGUITools.SetActive(pan_Store.gameObject, false);
        sfxPlayer.PlayNamedSound("Exit", 1f);
	}
	
	/// <summary>
	/// Equipping works like a radio group: one hero flag becomes true and the other three false,
	/// with circles and labels to match, then the game saves. Tapping the hero that is already
	/// equipped closes the store instead.
	/// </summary>
	public void EquipBasic()
	{
		if( SaveGameData.bBasicPlayerEquipped == false )
		{
			sfxPlayer.PlayNamedSound("Tap", 0.2f);
			SaveGameData.bStrongPlayerEquipped = false;
			SaveGameData.bSmartPlayerEquipped = false;
			SaveGameData.bScaryPlayerEquipped = false;
			SaveGameData.bBasicPlayerEquipped = true;
			
			NGUITools.SetActive(StrongSelectionCircle, false);
			NGUITools.SetActive(SmartSelectionCircle, false);
			NGUITools.SetActive(ScarySelectionCircle, false);
			NGUITools.SetActive(BasicSelectionCircle, true);
			
			StrongBuyLabel.text = "PICK ME!";
			SmartBuyLabel.text = "PICK ME!";
			ScaryBuyLabel.text = "PICK ME!";
			BasicBuyLabel.text = "PLAY";
			
			SaveSystem.SaveGame();
		}
		else
		{
			ExitStoreScreen();	
		}
	}
	
	/// <summary>
	/// Same pattern as EquipBasic, for the smart hero.
	/// </summary>
	public void EquipSmart()
	{		
		if( SaveGameData.bSmartPlayerEquipped == false )
		{
			sfxPlayer.PlayNamedSound("Tap", 0.2f);
			SaveGameData.bBasicPlayerEquipped = false;
			SaveGameData.bStrongPlayerEquipped = false;
			SaveGameData.bScaryPlayerEquipped = false;
			SaveGameData.bSmartPlayerEquipped = true;
			
			
			NGUITools.SetActive(BasicSelectionCircle, false);
			NGUITools.SetActive(StrongSelectionCircle, false);
			NGUITools.SetActive(ScarySelectionCircle, false);
			NGUITools.SetActive(SmartSelectionCircle, true);

			StrongBuyLabel.text = "PICK ME!";
			BasicBuyLabel.text = "PICK ME!";
			ScaryBuyLabel.text = "PICK ME!";
			SmartBuyLabel.text = "PLAY";

			SaveSystem.SaveGame();
		}
		else
		{
			ExitStoreScreen();	
		}
	}		
	
	/// <summary>
	/// Same pattern as EquipBasic, for the strong hero.
	/// </summary>
	public void EquipStrong()
	{
		if( SaveGameData.bStrongPlayerEquipped == false )
		{
			sfxPlayer.PlayNamedSound("Tap", 0.2f);
			SaveGameData.bBasicPlayerEquipped = false;
			SaveGameData.bSmartPlayerEquipped = false;
			SaveGameData.bScaryPlayerEquipped = false;
			SaveGameData.bStrongPlayerEquipped = true;
			
			NGUITools.SetActive(BasicSelectionCircle, false);
			NGUITools.SetActive(SmartSelectionCircle, false);
			NGUITools.SetActive(ScarySelectionCircle, false);
			NGUITools.SetActive(StrongSelectionCircle, true);

			StrongBuyLabel.text = "PLAY!";
			SmartBuyLabel.text = "PICK ME!";
			BasicBuyLabel.text = "PICK ME!";
			ScaryBuyLabel.text = "PICK ME!";
			SaveSystem.SaveGame();
		}
		else
		{
			ExitStoreScreen();	
		}
	}		
	
	/// <summary>
	/// Same pattern as EquipBasic, for the scary hero.
	/// </summary>
	public void EquipScary()
	{	
		if( SaveGameData.bScaryPlayerEquipped == false )
		{
			sfxPlayer.PlayNamedSound("Tap", 0.2f);
			SaveGameData.bBasicPlayerEquipped = false;
			SaveGameData.bStrongPlayerEquipped = false;
			SaveGameData.bSmartPlayerEquipped = false;
			SaveGameData.bScaryPlayerEquipped = true;
			
			NGUITools.SetActive(BasicSelectionCircle, false);
			NGUITools.SetActive(StrongSelectionCircle, false);
			NGUITools.SetActive(SmartSelectionCircle, false);
			NGUITools.SetActive(ScarySelectionCircle, true);		
			
			StrongBuyLabel.text = "PICK ME!";
			SmartBuyLabel.text = "PICK ME!";
			BasicBuyLabel.text = "PICK ME!";
			ScaryBuyLabel.text = "PLAY";
			
			SaveSystem.SaveGame();
		}
		else
		{
			ExitStoreScreen();	
		}
	}			
	
	/// <summary>
	/// The decimal coin balance is compared with the price. On success it debits the coins, shows
	/// the new-hero popup, and unlocks and equips the hero, then saves. On failure the popup's
	/// close opens the coin shop.
	/// </summary>
	public void BuySmart()
	{
		decimal bal = Unibiller.GetCurrencyBalance("coins");
		
		if (bal >= PersistentData.iBuySmartEraserPrice)
		{	
			if (sfxPlayer != null)
        		sfxPlayer.PlayNamedSound("Level_Unlock"); 
       		Unibiller.DebitBalance("coins", PersistentData.iBuySmartEraserPrice);       
        	Coinscript.RefreshCoinsDisplay();				
			NGUITools.SetActive(CongratsScreen, true);
			l_Congrats.text = "What!!! You unlocked a new Hero? That's it, I'm turning somebody into a frog. Also, remember you can SWITCH heros in the store.";
			l_Congrats_Button.text = "OK";
			l_Congrats_Title.text = "New Hero!";
		
			NGUITools.SetActive(SmartCoinsGameObject, false);
			NGUITools.SetActive(SmartSelectionCircle, true);
			NGUITools.SetActive(BasicSelectionCircle, false);
			NGUITools.SetActive(StrongSelectionCircle, false);
			NGUITools.SetActive(ScarySelectionCircle, false);
			NGUITools.SetActive(SmartEquipButton, true);
			
			SmartBuyLabel.text = "PLAY";
			StrongBuyLabel.text = "PICK ME!";
			BasicBuyLabel.text = "PICK ME!";
			ScaryBuyLabel.text = "PICK ME!";
			
			SaveGameData.bSmartPlayerUnlocked = true;
			SaveGameData.bBasicPlayerEquipped = false;
			SaveGameData.bSmartPlayerEquipped = true;
			SaveGameData.bStrongPlayerEquipped = false;
			SaveGameData.bScaryPlayerEquipped = false;
			SaveSystem.SaveGame();
		}
		else
		{
			NGUITools.SetActive(CongratsScreen, true);
			l_Congrats.text = "You don't have enough coins to buy this! Excellent news, as far as I'm concerned.";
			l_Congrats_Button.text = "OK";
			l_Congrats_Title.text = "NOT ENOUGH COINS!";
			// Only the coin shop opens when this popup is dismissed.
			bTurnOnLivesScreen = false;
			bTurnOnCoinsScreen = true;
			sfxPlayer.PlayNamedSound("Buzzer", 1f);
		}
	}
	
	public void BuyStrong()
	{
		decimal bal = Unibiller.GetCurrencyBalance("coins");
		
		if (bal >= PersistentData.iBuyStrongEraserPrice)
		{	
			if (sfxPlayer != null)
				sfxPlayer.PlayNamedSound("Level_Unlock"); 
			Unibiller.DebitBalance("coins", PersistentData.iBuyStrongEraserPrice);    
			Coinscript.RefreshCoinsDisplay();			
			// Marks the popup for Escape handling and clears inStore so Escape closes the popup
			// rather than the store.
			inHeroCongrats = true;
			inStore = false;
			NGUITools.SetActive(CongratsScreen, true);
			l_Congrats.text = "What!!! You unlocked a new Hero? That's it, I'm turning somebody into a frog. Also, remember you can SWITCH heros in the store.";
			l_Congrats_Button.text = "OK";
			l_Congrats_Title.text = "New Hero!";
			
			NGUITools.SetActive(StrongCoinsGameobject, false);
			NGUITools.SetActive(StrongEquipButton, true);
			NGUITools.SetActive(StrongSelectionCircle, true);
			NGUITools.SetActive(SmartSelectionCircle, false);
			NGUITools.SetActive(BasicSelectionCircle, false);
			NGUITools.SetActive(ScarySelectionCircle, false);
		
			StrongBuyLabel.text = "PLAY";
			SmartBuyLabel.text = "PICK ME!";
			BasicBuyLabel.text = "PICK ME!";
			ScaryBuyLabel.text = "PICK ME!";
			
			SaveGameData.bStrongPlayerUnlocked = true;
			SaveGameData.bStrongPlayerEquipped = true;
			SaveGameData.bBasicPlayerEquipped = false;
			SaveGameData.bSmartPlayerEquipped = false;
			SaveGameData.bScaryPlayerEquipped = false;
			SaveSystem.SaveGame();
		}
		else
		{
			NGUITools.SetActive(CongratsScreen, true);
			l_Congrats.text = "You don't have enough coins to buy this! Excellent news, as far as I'm concerned.";
			sfxPlayer.PlayNamedSound("Buzzer", 1f);
			l_Congrats_Button.text = "OK";
			l_Congrats_Title.text = "NOT ENOUGH COINS!";
			bTurnOnLivesScreen = false;
			bTurnOnCoinsScreen = true;
		}
	}
	

	/// <summary>
	/// Same flow as BuySmart, but with a fixed price of 400 coins.
	/// </summary>
	public void BuyScary()
	{
		decimal bal = Unibiller.GetCurrencyBalance("coins");
		
		if (bal >= 400)
		{	
			if (sfxPlayer != null)
        		sfxPlayer.PlayNamedSound("Level_Unlock"); 
       		Unibiller.DebitBalance("coins", 400);       
        	Coinscript.RefreshCoinsDisplay();				
			NGUITools.SetActive(CongratsScreen, true);
			l_Congrats.text = "What!!! You unlocked a new Hero? That's it, I'm turning somebody into a frog. Also, remember you can SWITCH heros in the store.";
			l_Congrats_Button.text = "OK";
			l_Congrats_Title.text = "New Hero!";

			NGUITools.SetActive(SmartSelectionCircle, false);
			NGUITools.SetActive(BasicSelectionCircle, false);
			NGUITools.SetActive(StrongSelectionCircle, false);
			NGUITools.SetActive(ScarySelectionCircle, true);
			NGUITools.SetActive(ScaryEquipButton, true);
			NGUITools.SetActive(ScaryCoinsGameObject, false);

			ScaryBuyLabel.text = "PLAY";
			StrongBuyLabel.text = "PICK ME!";
			BasicBuyLabel.text = "PICK ME!";
			SmartBuyLabel.text = "PICK ME!";

			SaveGameData.bBasicPlayerEquipped = false;
			SaveGameData.bSmartPlayerEquipped = false;
			SaveGameData.bStrongPlayerEquipped = false;
			SaveGameData.bScaryPlayerUnlocked = true;
			SaveGameData.bScaryPlayerEquipped = true;
			SaveSystem.SaveGame();
		}
		else
		{
			NGUITools.SetActive(CongratsScreen, true);
			l_Congrats.text = "You don't have enough coins to buy this! Excellent news, as far as I'm concerned.";
			l_Congrats_Button.text = "OK";
			l_Congrats_Title.text = "NOT ENOUGH COINS!";
			bTurnOnLivesScreen = false;
			bTurnOnCoinsScreen = true;
			sfxPlayer.PlayNamedSound("Buzzer", 1f);
		}
	}
	// ------------------------------------------------------------
	//
	//	Menu Refresh Code
	//
	// ------------------------------------------------------------
	
	// call to refresh everything
	public void RefreshAll()
	{
		Debug.Log("FrontEnd: Refresh All");
		AutoMoveCamera();
		AutoMovePlayerPicture();
		RefreshLevelButtons();
	}
	
	// call to refresh Level Buttons
	public void RefreshLevelButtons()
	{
		Debug.Log("FrontEnd: Refresh Level Buttons");
		ProcessLevelLocks();
		SetLevelScores();
	}

	public void TurnOnNotLoggedInScreen()
	{
	        NGUITools.SetActive(NotLoggedInScreen, true);
	}

	public void TurnOffNotLoggedInScreen()
	{
        NGUITools.SetActive(NotLoggedInScreen, false);
	}

	/// <summary>
	/// Closes the dungeon panel and returns input to the map.
	/// </summary>
	public void ExitDungeonPreview()
	{
		sfxPlayer.PlayNamedSound("Exit", 1f);
		InMap = true;
		inDungeonPreview = false;
		NGUITools.SetActive(DungeonPanel, false);
	}

	public void HalloweenDungeonPreview()
	{
		bHalloweenDungeonChosen = true;
		bStuffedDungeonChosen = false;
		ShowDungeonPreview();
	}

	public void StuffedDungeonPreview()
	{
		bHalloweenDungeonChosen = false;
		bStuffedDungeonChosen = true;
		ShowDungeonPreview();
	}

	/// <summary>
	/// Hides both preview stars, then fills the text for the chosen dungeon and shows its star if
	/// beaten. With neither flag set, the panel opens with whatever text it had before.
	/// </summary>
	public void ShowDungeonPreview()
	{
		sfxPlayer.PlayNamedSound("Popup", 0.8f);
		InMap = false;
		inDungeonPreview = true;
		NGUITools.SetActive(DungeonPanel, true);
		NGUITools.SetActive(HalloweenStarPreview, false);
		NGUITools.SetActive(StuffedStarPreview, false);
		if (bHalloweenDungeonChosen)
		{
			DungeonPreviewText.text = "Can you defeat seven floors of spooky Scroodles? It's different every time you try it! Recommended for experienced spellers only. Are you ready for a challenge?!";
			DungeonTitleText.text = "THE GHOST HOUSE!";
			if (HasBeatenDungeon("halloween2015"))
				NGUITools.SetActive(HalloweenStarPreview, true);
		}
		else if (bStuffedDungeonChosen)
		{
			DungeonTitleText.text = "THE STUFFED CHALLENGE!";
			DungeonPreviewText.text = "Feeling hungry? Can you defeat seven floors of Scroodles straight from the Wizard's kitchen? Its different every time you try it! Recommended for experienced spellers only. Are you ready for a challenge?!";
			if (HasBeatenDungeon("stuffed2016"))
				NGUITools.SetActive(StuffedStarPreview, true);
		}
	}

	/// <summary>
	/// Sets up the chosen dungeon's levels and loads the "Dungeon" scene. With neither flag set, it
	/// loads the scene without a setup call. Without lives it shows the out-of-lives popup instead.
	/// </summary>
	public void EnterDungeon()
	{
		if (SaveGameData.iLives > 0)
		{
			if (bHalloweenDungeonChosen)
			{
				LevelLibrary.SetupTestDungeon();
			}
			else if (bStuffedDungeonChosen)
			{
				LevelLibrary.SetupStuffedDungeon();
			}
			Application.LoadLevel( "Dungeon" );
			sfxPlayer.StopMusic();
		}
		else
		{
			NGUITools.SetActive(pan_LevelIntro.gameObject, false); 
			OutOfLivesInfo();
		}
	}

	/// <summary>
	/// Like EnterDungeon, but it always sets up the stuffed dungeon, whatever the chosen flags say.
	/// </summary>
	public void EnterStuffedDungeon()
	{
		if (SaveGameData.iLives > 0)
		{
			LevelLibrary.SetupStuffedDungeon();
			Application.LoadLevel( "Dungeon" );
			sfxPlayer.StopMusic();
		}
		else
		{
			NGUITools.SetActive(pan_LevelIntro.gameObject, false); 
			OutOfLivesInfo();
		}
	}

	/// <summary>
	/// Counts as beaten only when a score exists under that name and is zero or more. A missing key
	/// or a negative score both return false.
	/// </summary>
	public bool HasBeatenDungeon(string name)
	{
		if (!SaveGameData.DungeonScores.ContainsKey(name))
			return false;
		else
			return (SaveGameData.DungeonScores[name] >= 0);
	}

}
