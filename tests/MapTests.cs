/*
 * Drives the map scene the way typed commands do, through Program.Command strings such as call,
 * key, wait, frames and gui, and checks panels, labels, coins and SaveGameData. Map loads the
 * scene and returns its FrontEndUI, while Button, Locked and Place read level buttons by their
 * Level n object names. Each test starts with TestGame.Fresh and sets save fields. Where a scene
 * load must read those fields back, the test first saves them with SaveSystem.SaveGame.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The map's screens and buttons, driven as the typed commands of the start drive them.</summary>
public class MapTests
{
	internal static FrontEndUI Map()
	{
		// Each call loads the scene again, so a test that calls Map twice checks what the new
		// scene reads back.
		TestGame.Load("NewFrontEnd");
		return UnityEngine.Object.FindObjectOfType<FrontEndUI>();
	}

	internal static void Do(params string[] lines)
	{
		// Runs the commands in order, so each one sees the effects of the ones before it.
		foreach (string line in lines)
			Program.Command(line);
	}

	internal static LevelButton Button(int n)
	{
		return Program.Find("Level" + n + "/Button", true).GetComponent<LevelButton>();
	}

	internal static bool Locked(int n)
	{
		// A level counts as locked when the lock sprite's own object is active.
		return Button(n).LockSprite.gameObject.activeSelf;
	}

	/// <summary>Where level n sits on the map (its container within the levels' container).</summary>
	static Vector3 Place(int n)
	{
		// Each level's object sits inside LevelButtons, so adding the two local positions gives
		// the level's place in their shared parent.
		return Program.Find("Level" + n, true).transform.localPosition + Program.Find("LevelButtons", true).transform.localPosition;
	}

	static decimal Coins()
	{
		// Returned as a decimal, so the tests compare it with values such as 5m.
		return Unibiller.GetCurrencyBalance("coins");
	}

	/// <summary>
	/// The profile is saved and PersistentData is reset before the map loads, so the map must build
	/// its state from the save. That state is: level 1 with three stars; level 26 open and
	/// sparkling as the next after 25; level 27 locked and untappable; world 2 open and world 3
	/// locked. Only the Halloween star shows, since only that dungeon has a score.
	/// </summary>
	[Fact]
	public void MapOpensFromTheSavedProfile()
	{
		TestGame.Fresh();
		LevelLibrary.Initialize();
		SaveGameData.iMaxLevelCompleted = 25;
		SaveGameData.iLastLevelPlayed = 25;
		SaveGameData.m_nMaxWorldUnlocked = 2;
		SaveGameData.LevelScores[1] = LevelLibrary.GetWorldInfo(0).levels[1].scoreForStars[2];
		SaveGameData.DungeonScores["halloween2015"] = 500;
		SaveSystem.SaveGame();
		PersistentData.Reset();

		FrontEndUI map = Map();

		Assert.Equal(3, Button(1).iStars);
		Assert.False(Locked(26));
		Assert.True(Button(26).Sparkle.activeSelf);
		Assert.True(Locked(27));
		Assert.False(Program.Find("Level27/Button", true).GetComponent<BoxCollider>().enabled);
		Assert.False(map.World2Lock.activeSelf);
		Assert.True(map.World3Lock.activeSelf);
		Assert.True(map.HalloweenStar.activeSelf);
		Assert.False(map.StuffedStar.activeSelf);
		// The player picture stands over level 25, the last one played, to two decimals. The map
		// scroll is level 25's distance from level 1, negated and multiplied by 1.592251, checked
		// to one decimal.
		Assert.Equal(Place(25).x, map.PlayerPicture.localPosition.x, 2);
		Assert.Equal(-(Place(25).x - Place(1).x) * 1.592251f, map.WorldSelectDraggable.localPosition.x, 1);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// A just-unlocked level 10 shows the review prompt once and clears the flag right away. Level
	/// 10 stays locked until 1.6 seconds of its unlock have run, with the player picture now over
	/// it. After 2.1 seconds more, the level intro for level 10 is open.
	/// </summary>
	[Fact]
	public void JustUnlockedLevelAnimatesAndAsksForAReview()
	{
		TestGame.Fresh();
		SaveGameData.iMaxLevelCompleted = 9;
		SaveGameData.iLastLevelPlayed = 9;
		PersistentData.bLevelWasJustUnlocked = true;
		int nPrompts = UniRate.Instance.iPromptsShown;

		FrontEndUI map = Map();

		Assert.Equal(nPrompts + 1, UniRate.Instance.iPromptsShown);
		Assert.True(Locked(10));
		Assert.False(PersistentData.bLevelWasJustUnlocked);
		Engine.Run(1.6f);
		Assert.False(Locked(10));
		Assert.Equal(Place(10).x, map.PlayerPicture.localPosition.x, 2);
		Assert.Equal(-(Place(10).x - Place(1).x) * 1.592251f, map.WorldSelectDraggable.localPosition.x, 1);
		Engine.Run(2.1f);
		Assert.True(map.InLevelIntro);
		Assert.Equal("LEVEL 10", map.levelIntro.IntroLevelLabel.text);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Level 180 is both completed and last played, so the just-unlocked flag has no next level to
	/// open. After 4 seconds level 180 is still open, no intro appears and no error is logged.
	/// </summary>
	[Fact]
	public void LastLevelFinishedOpensTheMapWithNoLevelToUnlock()
	{
		TestGame.Fresh();
		SaveGameData.iMaxLevelCompleted = SaveGameData.iLastLevelPlayed = 180;
		SaveGameData.m_nMaxWorldUnlocked = 9;
		PersistentData.bLevelWasJustUnlocked = true;

		FrontEndUI map = Map();
		Engine.Run(4f);

		Assert.False(Locked(180) || map.InLevelIntro);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Level 3's intro shows enemies in slots 4 and 5, with the slug in slot 5, each with a coin
	/// bonus. Opening the new enemy's info screen marks it as new and removes both bonuses, and
	/// closing the congrats pays 5 coins. Escape then closes only the info panel and leaves the
	/// intro open.
	/// </summary>
	[Fact]
	public void LevelIntroShowsItsEnemiesAndPaysForANewOne()
	{
		TestGame.Fresh();
		FrontEndUI map = Map();
		LevelIntro intro = map.levelIntro;

		Do("call FrontEndUI ShowLevelIntro Level3/Button");
		Assert.True(map.InLevelIntro);
		Assert.Equal("LEVEL 3", intro.IntroLevelLabel.text);
		Assert.True(intro.Enemy4.activeSelf && intro.Enemy5.activeSelf && !intro.Enemy2.activeSelf);
		Assert.Equal("enemy_slug_256x256", intro.sprite_IntroEnemy5.spriteName);
		Assert.True(intro.coinBonus_4.activeSelf && intro.coinBonus_5.activeSelf);
		Assert.True(intro.FacebookLogin.activeSelf);

		Do("call LevelIntro Enemy1InfoScreenGo");
		Assert.Equal("SLUG", map.enemyInfoScreen.EnemyNameLabel.text);
		Assert.Equal("A New Scroodle!", map.l_Congrats_Title.text);
		Assert.False(intro.coinBonus_4.activeSelf || intro.coinBonus_5.activeSelf);
		Do("call FrontEndUI TurnOffCongratsScreen");
		Assert.Equal(5m, Coins());
		Assert.Equal("5", map.Coinscript.CoinsLabel.text);

		Do("key Escape");
		Assert.False(map.enemyInfoScreen.EnemyInfoPanel.activeSelf);
		Assert.True(map.InLevelIntro);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// With no lives and a life timestamp of now, Play closes the intro and shows OUT OF LIVES!,
	/// and closing that opens the lives panel. With a life and level 1 completed, Play on level 2
	/// sets the button to LOADING, records level 2 as last played, fills in a hint and sets the
	/// level's LevelInfo. The scene switches only after the next frame.
	/// </summary>
	[Fact]
	public void PlayStartsTheLevelWithALifeAndOffersLivesWithout()
	{
		TestGame.Fresh();
		FrontEndUI map = Map();
		SaveGameData.iLives = 0;
		PersistentData.m_LifeTimeStamp = DateTime.Now.ToFileTime();

		Do("call FrontEndUI ShowLevelIntro Level1/Button", "call FrontEndUI ButtonLoadLevel PlayButton");
		Assert.False(map.pan_LevelIntro.gameObject.activeSelf);
		Assert.Equal("OUT OF LIVES!", map.l_Congrats_Title.text);
		Do("call FrontEndUI TurnOffCongratsScreen");
		Assert.True(map.inGetLives && map.Lifescript.GetLivesPanel.activeSelf);

		SaveGameData.iLives = 1;
		SaveGameData.iMaxLevelCompleted = 1;
		Do("call FrontEndUI ShowLevelIntro Level2/Button");
		Program.Call("FrontEndUI", "ButtonLoadLevel", "PlayButton");
		Assert.Equal("LOADING", Program.Find("PlayButton/Label", true).GetComponent<UILabel>().text);
		Assert.Equal(2, SaveGameData.iLastLevelPlayed);
		Assert.NotEqual(string.Empty, map.HintText.text);
		Assert.Same(LevelLibrary.GetWorldInfo(0).levels[2], PersistentData.currentLevelInfo);
		Engine.Frame();
		Assert.Equal("Level_Dynamic", Engine.LoadedLevelName);
	}

	/// <summary>
	/// Settings and credits open and close in turn. The debug cheats then give coins (140 shown),
	/// unlock all 180 levels and simulate scores of at least two stars. UnlockTwenty leaves levels
	/// up to 160 open with the world unlock screen showing, and ResetGame returns coins, progress
	/// and locks to those of a new game.
	/// </summary>
	[Fact]
	public void SettingsCreditsAndTheDebugCheats()
	{
		TestGame.Fresh();
		FrontEndUI map = Map();

		Do("call FrontEndUI EnterSettings");
		Assert.True(map.InSettings && map.pan_Settings.gameObject.activeSelf);
		Assert.True(map.m_facebookRemote.SettingsFacebookLogin.activeSelf);
		Do("call FrontEndUI EnterCredits");
		Assert.True(map.inCredits && map.pan_Credits.activeSelf);
		Do("call FrontEndUI ExitCredits", "call FrontEndUI ExitSettings");
		Assert.False(map.pan_Settings.gameObject.activeSelf || map.pan_Credits.activeSelf);

		Do("call FrontEndUI EnterDebugSettings", "call FrontEndUI GetCoins_OnRelease", "call FrontEndUI UnLockLevels_OnRelease");
		Assert.Equal("140", map.Coinscript.CoinsLabel.text);
		Assert.False(Locked(180));
		Do("call FrontEndUI SimulateGame_OnRelease");
		Assert.True(Button(180).iStars >= 2);

		Do("call FrontEndUI UnlockTwenty_OnRelease", "frames 1");
		// Looked up again after the frame, so the asserts read the FrontEndUI that is in the scene
		// at that point instead of the earlier reference.
		map = UnityEngine.Object.FindObjectOfType<FrontEndUI>();
		Assert.True(map.inUnlockWorld && map.UnlockScreen.activeSelf);
		Assert.False(Locked(160));
		Assert.True(Locked(161));

		Do("call FrontEndUI ResetGame_OnRelease", "frames 1");
		Assert.Equal(0m, Coins());
		Assert.Equal(0, SaveGameData.iMaxLevelCompleted);
		Assert.True(Locked(2));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Turning music and sound off stops the music and makes PlayNamedSound return null. A second
	/// map load reads both settings back as off, and turning them on again restores both.
	/// </summary>
	[Fact]
	public void MusicAndSoundToggleAndStayToggled()
	{
		TestGame.Fresh();
		SFXPlayer sfx = Map().sfxPlayer;
		Assert.True(sfx.GetComponent<AudioSource>().isPlaying);

		Do("call SFXPlayer MusicToggle", "call SFXPlayer SoundToggle");
		Assert.False(sfx.GetComponent<AudioSource>().isPlaying);
		Assert.True(sfx.MusicOffSprite.enabled && !sfx.MusicOnSprite.enabled);
		Assert.Null(sfx.PlayNamedSound("Popup"));

		sfx = Map().sfxPlayer;
		Assert.False(sfx.GetComponent<AudioSource>().isPlaying);
		Assert.True(sfx.SoundOffSprite.enabled && !sfx.SoundOnSprite.enabled);
		Do("call SFXPlayer MusicToggle", "call SFXPlayer SoundToggle");
		Assert.True(sfx.GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(sfx.PlayNamedSound("Popup"));
	}

	/// <summary>
	/// A new game has only the basic hero equipped, with Smart shown at its coin price. Buying
	/// without coins shows NOT ENOUGH COINS! and then the coin panel. Each hero is then bought with
	/// exactly its price, leaving 0 coins each time. The last one bought, Scary, ends up equipped
	/// alone and its button reads PLAY. The closing Escape requests quitting.
	/// </summary>
	[Fact]
	public void StoreSellsEachHeroForItsPriceAndSendsShortPlayersToBuyCoins()
	{
		TestGame.Fresh();
		FrontEndUI map = Map();

		Do("call FrontEndUI BringUpStoreScreen");
		Assert.True(map.BasicSelectionCircle.activeSelf && map.SmartCoinsGameObject.activeSelf && !map.SmartEquipButton.activeSelf);
		Do("call FrontEndUI BuySmart");
		Assert.Equal("NOT ENOUGH COINS!", map.l_Congrats_Title.text);
		Do("call FrontEndUI TurnOffCongratsScreen");
		Assert.True(map.inBuyCoins && map.Coinscript.GetCoinsPanel.activeSelf);
		Do("key Escape");

		foreach ((string szHero, int iPrice) in new[] { ("Smart", 200), ("Strong", 300), ("Scary", 400) })
		{
			Unibiller.CreditBalance("coins", iPrice);
			Do("call FrontEndUI Buy" + szHero);
			Assert.Equal("New Hero!", map.l_Congrats_Title.text);
			Assert.Equal(0m, Coins());
			Do("call FrontEndUI TurnOffCongratsScreen");
		}
		Assert.True(SaveGameData.bSmartPlayerUnlocked && SaveGameData.bStrongPlayerUnlocked && SaveGameData.bScaryPlayerUnlocked);
		Assert.True(SaveGameData.bScaryPlayerEquipped);
		Assert.False(SaveGameData.bBasicPlayerEquipped || SaveGameData.bSmartPlayerEquipped || SaveGameData.bStrongPlayerEquipped);
		Assert.True(map.ScarySelectionCircle.activeSelf && !map.StrongSelectionCircle.activeSelf);
		Assert.Equal("PLAY", map.ScaryBuyLabel.text);
		Do("key Escape");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// 60 stars meet world 2's threshold of 30, so after level 20 the unlock screen opens on load
	/// and UnlockWithStars opens world 2. After the congrats closes, the map moves to level 21,
	/// which is now open. At level 40 with three keys saved, AskFriendsForKeys opens world 3
	/// instead and shows the key congrats.
	/// </summary>
	[Fact]
	public void WorldOpensByItsStarsOrByThreeKeys()
	{
		TestGame.Fresh();
		SaveGameData.iMaxLevelCompleted = 20;
		SaveGameData.iLastLevelPlayed = 20;
		MapRulesTests.GiveStars(60);
		SaveSystem.SaveGame();
		FrontEndUI map = Map();

		Assert.True(map.inUnlockWorld && map.UnlockScreen.activeSelf && map.World2UnlockButton.activeSelf);
		Assert.Equal("60", map.l_CurrentStars.text);
		Assert.True(map.unlockScreenScript.StarUnlockButton.activeSelf);
		Do("call UnlockWorld UnlockWithStars");
		Assert.Equal(2, SaveGameData.m_nMaxWorldUnlocked);
		Assert.StartsWith("Well well!", map.l_Congrats.text);
		Assert.False(map.UnlockScreen.activeSelf);
		Do("call FrontEndUI TurnOffCongratsScreen");
		Assert.True(map.InMap);
		Engine.Run(1.6f);
		Assert.False(Locked(21));
		Assert.Equal(Place(21).x, map.PlayerPicture.localPosition.x, 2);

		SaveGameData.iMaxLevelCompleted = 40;
		SaveGameData.iLastLevelPlayed = 40;
		SaveGameData.m_nKeys = 3;
		SaveSystem.SaveGame();
		map = Map();
		Assert.Equal("USE 3 KEYS!", map.l_KeysNeeded.text);
		Do("call FacebookRemote AskFriendsForKeys");
		Assert.Equal(3, SaveGameData.m_nMaxWorldUnlocked);
		Assert.StartsWith("You had THREE KEYS", map.l_Congrats.text);
		Assert.True(map.inWorldUnlockCongrats && !map.UnlockScreen.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// With 300 stars, StarsInfo states the shortfall to the next world's threshold. That is
	/// Math.Max(0, 30 - 300) = 0 for world 2, 370 - 300 = 70 for world 8 and 405 - 300 = 105 for
	/// world 9. Escape closes each popup back to the map.
	/// </summary>
	[Fact]
	public void StarsOutOfLivesAndCoinRewardPopUpsLeadOn()
	{
		TestGame.Fresh();
		MapRulesTests.GiveStars(300);
		SaveSystem.SaveGame();
		FrontEndUI map = Map();
		foreach ((int nWorld, int nNeed) in new[] { (1, 30), (7, 370), (8, 405) })
		{
			SaveGameData.m_nMaxWorldUnlocked = nWorld;
			Do("call FrontEndUI StarsInfo");
			Assert.Contains("You need " + Math.Max(0, nNeed - 300) + " MORE STARS", map.l_Congrats.text);
			Do("key Escape");
			Assert.True(map.InMap && !map.CongratsScreen.activeSelf);
		}

		Do("call FrontEndUI OutOfLivesInfo");
		Assert.Equal("OUT OF LIVES!", map.l_Congrats_Title.text);
		Do("key Escape");
		Assert.True(map.inGetLives && map.Lifescript.GetLivesPanel.activeSelf);
		Do("key Escape");

		// Starting from two bonuses given, the first reward shows its popup and pays 5 only when
		// Escape closes it. The second call shows no popup but pays 5 at once, and the count ends
		// at 3.
		SaveGameData.iCoinBonusesGiven = 2;
		Do("call FrontEndUI ActivateCoinRewardCongrats");
		Assert.Equal(0m, Coins());
		Do("key Escape");
		Assert.Equal(5m, Coins());
		Do("call FrontEndUI ActivateCoinRewardCongrats");
		Assert.False(map.CongratsScreen.activeSelf);
		Assert.Equal(10m, Coins());
		Assert.Equal(3, SaveGameData.iCoinBonusesGiven);
	}

	/// <summary>
	/// A dungeon with a saved score shows its star in the preview, and one without a score doesn't.
	/// Entering a dungeon sets its LevelInfo by name, and the Dungeon scene loads on the next
	/// frame.
	/// </summary>
	[Fact]
	public void DungeonPreviewsShowTheirStarAndEnterTheirDungeon()
	{
		TestGame.Fresh();
		SaveGameData.DungeonScores["stuffed2016"] = 10;
		SaveSystem.SaveGame();
		FrontEndUI map = Map();

		Do("call FrontEndUI HalloweenDungeonPreview");
		Assert.Equal("THE GHOST HOUSE!", map.DungeonTitleText.text);
		Assert.False(map.HalloweenStarPreview.activeSelf);
		Do("key Escape");
		Assert.False(map.DungeonPanel.activeSelf);

		Do("call FrontEndUI StuffedDungeonPreview");
		Assert.Equal("THE STUFFED CHALLENGE!", map.DungeonTitleText.text);
		Assert.True(map.StuffedStarPreview.activeSelf);
		Program.Call("FrontEndUI", "EnterStuffedDungeon");
		Assert.Equal("stuffed2016", PersistentData.currentLevelInfo.name);
		Program.Call("FrontEndUI", "HalloweenDungeonPreview");
		Program.Call("FrontEndUI", "EnterDungeon");
		Assert.Equal("halloween2015", PersistentData.currentLevelInfo.name);
		Engine.Frame();
		Assert.Equal("Dungeon", Engine.LoadedLevelName);
	}

	/// <summary>
	/// Each of the ten screens is opened in turn and must show at least one of the listed panels.
	/// Escape plus 1.1 seconds of waiting must then return to the map with none of them active.
	/// Quitting stays unrequested until one more Escape is pressed on the map itself.
	/// </summary>
	[Fact]
	public void EscapeClosesEachPopUpThenQuitsFromTheMap()
	{
		TestGame.Fresh();
		FrontEndUI map = Map();
		string[] aszOpen = { "FrontEndUI EnterSettings", "FrontEndUI EnterCredits", "FrontEndUI EnterMailScreen",
			"FrontEndUI BringUpStoreScreen", "FrontEndUI TurnOnUnlockWorldScreen", "FrontEndUI StuffedDungeonPreview",
			"FrontEndUI ShowLevelIntro Level1/Button", "Coins EnterGetCoins", "Lives EnterGetLives", "ShuffleController EnterGetShuffles" };
		string[] aszPanels = { "Settings", "Credits", "Mail", "Store", "UnlockWorld", "DungeonPreview", "LevelIntroPanel",
			"TopBar/Coins/GetCoinsPanel", "TopBar/Lives/GetLivesPanel", "TopBar/Shuffles/GetShufflesPanel" };
		foreach (string szOpen in aszOpen)
		{
			Do("call " + szOpen);
			// Transform.Find returns null for a path it can't find, and reading gameObject from
			// that null throws, so every listed path must exist in the scene.
			Assert.NotNull(Array.Find(aszPanels, p => map.transform.root.Find(p).gameObject.activeInHierarchy));
			Do("key Escape", "wait 1.1");
			Assert.True(map.InMap, szOpen);
			Assert.Null(Array.Find(aszPanels, p => map.transform.root.Find(p).gameObject.activeInHierarchy));
		}
		Assert.False(Engine.QuitRequested);
		Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	/// <summary>
	/// The old FrontEnd scene draws immediate-mode GUI, recorded in GUILayout.Drawn as kind and
	/// text. Each gui command presses the button with that text, and a frame lets the next page
	/// draw. The saved max level survives the load, and the Level_Test button loads that scene.
	/// </summary>
	[Fact]
	public void OldMenuPagesLeadToTheirLevels()
	{
		TestGame.Fresh();
		SaveGameData.iMaxLevelCompleted = 5;
		SaveSystem.SaveGame();
		PersistentData.Reset();
		TestGame.Load("FrontEnd");
		Assert.Equal(5, SaveGameData.iMaxLevelCompleted);
		Assert.Equal(new[] { "button: Start" }, GUILayout.Drawn);
		Do("gui Start", "frames 1");
		Assert.Contains("button: Level Select", GUILayout.Drawn);
		Do("gui Options", "frames 1");
		Assert.Contains("label: Menu not implemented", GUILayout.Drawn);
		Do("gui Back", "frames 1", "gui Level Select", "frames 1");
		Assert.Contains("button: Level_Test", GUILayout.Drawn);
		Do("gui Level_Test", "frames 1");
		Assert.Equal("Level_Test", Engine.LoadedLevelName);
	}

	/// <summary>
	/// The Ad scene is still showing after 2 seconds and has moved on to szPostAdLevel after 3.5.
	/// Reloading the save then shows bPlayAdOnce stored as true.
	/// </summary>
	[Fact]
	public void AdBreakPlaysThenGoesOnAndCountsAsPlayed()
	{
		TestGame.Fresh();
		PersistentData.szPostAdLevel = "NewFrontEnd";
		TestGame.Load("Ad");
		Engine.Run(2f);
		Assert.Equal("Ad", Engine.LoadedLevelName);
		Engine.Run(1.5f);
		Assert.Equal("NewFrontEnd", Engine.LoadedLevelName);
		PersistentData.Reset();
		SaveSystem.LoadGame();
		Assert.True(SaveGameData.bPlayAdOnce);
	}
}
