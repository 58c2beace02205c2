using System.Reflection;
using UnityEngine;
using static SceneKit;

/// <summary>
/// What the front end's Unity scenes held: NewFrontEnd (the map of 180 levels in nine worlds of 20, with
/// its pop-ups), Ad (the ad break between levels) and FrontEnd (the older IMGUI menu). No art: objects
/// with their components, labels and sprites, and the references between them that the scripts read.
/// </summary>
public static class Scenes
{
	public const int LevelCount = 180;
	public const int LevelsPerWorld = 20;

	public static void Register()
	{
		Engine.RegisterScene("NewFrontEnd", BuildMap);
		Engine.RegisterScene("Ad", () => Comp<AdBreak>("AdBreak").gameObject.AddComponent<UILabel>().text = "AD BREAK");
		Engine.RegisterScene("FrontEnd", BuildMenu);
	}

	static void BuildMenu()
	{
		// The saved profile is loaded before the menu, as the map's start (FrontEndUI.Start) does, so
		// that a battle won from here saves over it and not over a fresh one.
		SaveSystem.LoadGame();
		GameObject system = Obj("GameSystemObject");
		system.AddComponent<GameSystem>();
		system.AddComponent<InputManager>();
		system.AddComponent<MenuController>().vSetupFrontEnd();
	}

	/// <summary>Sets a field by name (for the numbered fields: World2Lock .. World9Lock, Enemy1 .. Enemy5).</summary>
	static void Set(object script, string field, object value)
	{
		script.GetType().GetField(field).SetValue(script, value);
	}

	/// <summary>As SceneKit.Fill, for the named fields only, so that each pop-up holds its own widgets.</summary>
	static void Put(MonoBehaviour script, GameObject parent, params string[] fields)
	{
		foreach (string field in fields)
		{
			FieldInfo f = script.GetType().GetField(field);
			if (f == null || (f.GetValue(script) as Object) != null)
				continue;
			if (f.FieldType == typeof(GameObject))
				f.SetValue(script, Obj(field, parent, false));
			else if (f.FieldType == typeof(Transform))
				f.SetValue(script, Obj(field, parent).transform);
			else
				f.SetValue(script, Obj(field, parent, f.FieldType != typeof(UIPanel)).AddComponent(f.FieldType));
		}
	}

	/// <summary>A pop-up: an inactive panel with the given labels (their texts are their names).</summary>
	static UIPanel Panel(string name, GameObject parent, params string[] labels)
	{
		UIPanel panel = Comp<UIPanel>(name, parent, false);
		foreach (string label in labels)
			Label(label.Replace(" ", ""), panel.gameObject, label);
		return panel;
	}

	static void BuildMap()
	{
		GameObject root = Obj("UI Root");
		FrontEndUI frontEnd = Comp<FrontEndUI>("FrontEnd", root);
		frontEnd.gameObject.AddComponent<TextDatabase>();

		SFXPlayer sfx = frontEnd.sfxPlayer = Comp<SFXPlayer>("SFX", root);
		AudioSource music = sfx.gameObject.AddComponent<AudioSource>();
		music.clip = Resources.Load<AudioClip>("Sounds/Mischievous_Map_loop");
		sfx.gameObject.AddComponent<PlayMusicAutomatic>().audio = music;
		sfx.bStartFrontEndMusic = true;

		FacebookRemote facebook = frontEnd.m_facebookRemote = Comp<FacebookRemote>("Facebook", root);
		facebook.frontEndScript = frontEnd;
		Put(frontEnd, root, "BlockerCollider", "BlockEverythingCollider", "NotLoggedInScreen");
		facebook.BlockEverythingCollider = frontEnd.BlockEverythingCollider;

		// The map: a drag panel holding the levels, the world locks, the dungeons and the player's picture.
		GameObject map = Comp<UIPanel>("WorldSelect", root).gameObject;
		frontEnd.WorldSelectDraggable = map.transform;
		GameObject levels = Obj("LevelButtons", map);
		levels.transform.localPosition = new Vector3(0f, -40f, 0f);
		for (int n = 1; n <= LevelCount; n++)
			AddLevel(n, levels, frontEnd);
		for (int w = 2; w <= LevelCount / LevelsPerWorld; w++)
		{
			UISprite worldLock = Sprite("World" + w + "Lock", map, "world_lock");
			worldLock.transform.localPosition = levels.transform.localPosition
				+ levels.transform.Find("Level" + ((w - 1) * LevelsPerWorld + 1)).localPosition;
			Set(frontEnd, "World" + w + "Lock", worldLock.gameObject);
			Set(frontEnd, "World" + w + "UnlockButton", Label("World" + w + "UnlockButton", map, "UNLOCK").gameObject);
		}
		Put(frontEnd, Obj("HalloweenDungeon", map), "HalloweenStar");
		Put(frontEnd, Obj("StuffedDungeon", map), "StuffedStar");
		PlayerPicUnlockAnim picture = Comp<PlayerPicUnlockAnim>("PlayerPicture", map);
		Comp<UITexture>("Picture", picture.gameObject);
		frontEnd.PlayerPicture = picture.transform;
		Sprite("DebugButton", map, "button_debug").gameObject.AddComponent<HideDuringRelease>();

		// The bar over the map: coins, lives, shuffles, stars, mail, settings and store buttons.
		GameObject bar = Obj("TopBar", root);
		Coins coins = frontEnd.Coinscript = facebook.FrontEndCoinScript = Comp<Coins>("Coins", bar);
		Fill(coins, coins.gameObject);
		coins.gameObject.AddComponent<BoolScript>().animator = coins.gameObject.AddComponent<Animator>();
		Lives lives = frontEnd.Lifescript = Comp<Lives>("Lives", bar);
		lives.GetLivesPanel = Panel("GetLivesPanel", lives.gameObject, "GET LIVES", "ASK FRIENDS", "REFILL").gameObject;
		Fill(lives, lives.GetLivesPanel);
		ShuffleController shuffles = frontEnd.ShuffleScript = Comp<ShuffleController>("Shuffles", bar);
		shuffles.GetShufflesPanel = Panel("GetShufflesPanel", shuffles.gameObject, "BUY 5", "BUY 10").gameObject;
		Fill(shuffles, shuffles.GetShufflesPanel);
		frontEnd.starCounter = Comp<StarCounter>("Stars", bar);
		ShowFacebookMailCount mailCount = Comp<ShowFacebookMailCount>("MailButton", bar);
		mailCount.Badge = Obj("Badge", mailCount.gameObject, false);
		Put(mailCount, mailCount.Badge, "CountLabel");
		Put(facebook, Obj("FacebookButton", bar), "TitleScreenFacebookElement1", "TitleScreenFacebookElement2", "TitleScreenCoinBonusElement");
		Label("SettingsButton", bar, "SETTINGS");
		Label("StoreButton", bar, "STORE");

		BuildLevelIntro(root, frontEnd, facebook);

		// Settings, its last page (restart), credits and the debug panel with its cheats.
		UIPanel settings = frontEnd.pan_Settings = Panel("Settings", root, "SETTINGS", "CREDITS", "BACK");
		Put(sfx, settings.gameObject, "MusicOnSprite", "MusicOffSprite", "SoundOnSprite", "SoundOffSprite");
		sfx.MusicOnSprite.spriteName = "music_on";
		sfx.MusicOffSprite.spriteName = "music_off";
		sfx.SoundOnSprite.spriteName = "sound_on";
		sfx.SoundOffSprite.spriteName = "sound_off";
		sfx.MusicOffSprite.enabled = sfx.SoundOffSprite.enabled = false;
		Put(facebook, settings.gameObject, "SettingsFacebookLogin", "SettingsFacebookLogOut", "SettingsFacebookLoginCoinBonus");
		frontEnd.pan_FinalSettings = Obj("FinalSettings", settings.gameObject, false);
		Label("RESTARTGAME", frontEnd.pan_FinalSettings, "RESTART GAME");
		frontEnd.pan_Credits = Panel("Credits", root, "CREDITS", "BACK").gameObject;
		frontEnd.pan_DebugSettings = Panel("DebugSettings", root, "UNLOCK ALL", "RESET GAME", "SIMULATE GAME",
			"UNLOCK 160", "UNLOCK 120", "GET COINS", "BACK");

		// The world unlock screen: stars, coins or three keys.
		UIPanel unlock = frontEnd.pan_UnlockWorld = Panel("UnlockWorld", root, "UNLOCK THE NEXT WORLD", "USE COINS", "BACK");
		frontEnd.UnlockScreen = unlock.gameObject;
		UnlockWorld unlockWorld = frontEnd.unlockScreenScript = frontEnd.unlockWorldScript = unlock.gameObject.AddComponent<UnlockWorld>();
		Fill(unlockWorld, unlock.gameObject);
		Put(frontEnd, unlockWorld.StarLabels, "l_CurrentStars", "l_StarsNeeded");
		Put(frontEnd, unlock.gameObject, "l_SkipCost", "l_KeysNeeded", "l_AskFriends", "Friend_1_sprite", "Friend_2_sprite", "Friend_3_sprite");

		// The store of heroes: Basic is owned from the start; Smart, Strong and Scary are bought with coins.
		UIPanel store = frontEnd.pan_Store = Panel("Store", root, "HEROES", "BACK");
		foreach (string hero in new[] { "Basic", "Smart", "Strong", "Scary" })
			Put(frontEnd, Obj(hero + "Hero", store.gameObject), hero + "SelectionCircle", hero + "EquipButton",
				hero + "CoinsGameObject", hero + "CoinsGameobject", hero + "BuyLabel");

		BuildMail(root, frontEnd);

		UIPanel enemyInfo = Panel("EnemyInfo", root, "BACK");
		EnemyInfoScreen enemyInfoScreen = frontEnd.enemyInfoScreen = frontEnd.levelIntro.enemyInfoScreen = Comp<EnemyInfoScreen>("EnemyInfoScreen", root);
		enemyInfoScreen.EnemyInfoPanel = enemyInfo.gameObject;
		Fill(enemyInfoScreen, enemyInfo.gameObject);

		GameObject dungeon = frontEnd.DungeonPanel = Panel("DungeonPreview", root, "ENTER", "BACK").gameObject;
		Put(frontEnd, dungeon, "DungeonTitleText", "DungeonPreviewText", "HalloweenStarPreview", "StuffedStarPreview");
		GameObject congrats = frontEnd.CongratsScreen = Panel("Congrats", root).gameObject;
		Put(frontEnd, congrats, "l_Congrats_Title", "l_Congrats", "l_Congrats_Button");
		GameObject load = frontEnd.LoadScreen = Panel("LoadScreen", root, "LOADING").gameObject;
		Put(frontEnd, load, "HintText");
		facebook.LoadingScoresPanel = Panel("LoadingScores", root).gameObject;
		Put(facebook, facebook.LoadingScoresPanel, "LoadingScoresTitle", "LoadingScoresText", "LoadingScoresButton");
	}

	/// <summary>Stands in for the level button's unlock clip: once it plays, the lock fades away and the button lights up.</summary>
	public class UnlockClip : MonoBehaviour
	{
		public LevelButton button;

		void Update()
		{
			if (button.unockanim.playing == null)
				return;
			button.unockanim.playing = null;
			button.LockSprite.gameObject.SetActive(false);
			button.Background.spriteName = "levelselect_button_normal";
		}
	}

	/// <summary>A level: its container (NumberedInfo, placed on the map) and the LevelButton inside.</summary>
	static void AddLevel(int n, GameObject levels, FrontEndUI frontEnd)
	{
		GameObject container = Obj("Level" + n, levels);
		container.transform.localPosition = new Vector3(78.51323f + (n - 1) * 100f, n % 2 == 0 ? 60f : -60f, 0f);
		NumberedInfo info = container.AddComponent<NumberedInfo>();
		info.info = n;
		info.myWorldNumber = (n - 1) / LevelsPerWorld + 1;
		info.isWorldGate = n > LevelsPerWorld && n % LevelsPerWorld == 1;
		info.promptReviewIfUnlocked = n % LevelsPerWorld == 10;
		GameObject go = Obj("Button", container);
		go.AddComponent<BoxCollider>();
		Label("LevelNumber", go);
		LevelButton button = go.AddComponent<LevelButton>();
		button.frontEnd = frontEnd;
		button.levelnumber = n;
		Fill(button, go);
		button.unockanim.gameObject.AddComponent<UnlockClip>().button = button;
		foreach (UISprite star in new[] { button.Star_1_Full, button.Star_2_Full, button.Star_3_Full })
			star.gameObject.SetActive(false);
		Sprite("Burst", button.StarBurstVFX, "star_burst");
	}

	/// <summary>The level intro: level, time, best score and stars, the first wave's enemies, friends' scores.</summary>
	static void BuildLevelIntro(GameObject root, FrontEndUI frontEnd, FacebookRemote facebook)
	{
		LevelIntro intro = frontEnd.levelIntro = Comp<LevelIntro>("LevelIntro", root);
		intro.frontEnd = frontEnd;
		intro.sfxPlayer = frontEnd.sfxPlayer;
		intro.m_facebookRemote = facebook;
		UIPanel panel = intro.pan_LevelIntro = frontEnd.pan_LevelIntro = Panel("LevelIntroPanel", root);
		intro.IntroTransform = Obj("Intro", panel.gameObject).transform;
		intro.IntroTransform.gameObject.AddComponent<Animation>();
		GameObject page = intro.IntroTransform.gameObject;
		Put(intro, page, "IntroLevelLabel", "ClockSprite", "LevelRoundTime", "BestScoreTransform");
		Put(intro, intro.BestScoreTransform.gameObject, "BestScoreString");
		for (int i = 1; i <= 3; i++)
			Put(intro, page, "s_EmptyStar" + i, "s_FullStar" + i);
		for (int i = 1; i <= 5; i++)
		{
			GameObject enemy = Obj("Enemy" + i, page, false);
			Set(intro, "Enemy" + i, enemy);
			Set(intro, "sprite_IntroEnemy" + i, Sprite("EnemySprite", enemy));
			Set(intro, "coinBonus_" + i, Sprite("CoinBonus", enemy, "coin_bonus").gameObject);
		}
		Put(intro, intro.Enemy2, "newScroodleLabel_1");
		Put(intro, intro.Enemy4, "newScroodleLabel_2a");
		Put(intro, intro.Enemy1, "newScroodleLabel_3a");
		Label("Label", Obj("PlayButton", page), "PLAY");
		Label("BackButton", page, "BACK");

		// Friends' best scores when logged in to Facebook, a login button with its coin bonus when not.
		Put(intro, page, "FacebookProfiles", "FacebookLogin");
		Put(intro, intro.FacebookLogin, "FacebookLoginCoinBonus");
		facebook.LevelIntroFacebookProfiles = intro.FacebookProfiles;
		facebook.LevelIntroFacebookLogin = intro.FacebookLogin;
		facebook.LevelIntroFacebookLoginCoinBonus = intro.FacebookLoginCoinBonus;
		HighScoresList list = intro.li = facebook.m_highScoreList = Comp<HighScoresList>("HighScores", intro.FacebookProfiles);
		list.scores = new ScoreInfo[5];
		for (int i = 0; i < list.scores.Length; i++)
		{
			list.scores[i] = Comp<ScoreInfo>("Score" + (i + 1), list.gameObject);
			Fill(list.scores[i], list.scores[i].gameObject);
		}
	}

	/// <summary>Mail: a scroll view whose grid gets a row per Facebook request, made from four gift prefabs.</summary>
	static void BuildMail(GameObject root, FrontEndUI frontEnd)
	{
		GameObject panel = frontEnd.pan_Mail = Panel("Mail", root, "MAIL", "BACK").gameObject;
		MailScreen mail = panel.AddComponent<MailScreen>();
		mail.myScrollView = Comp<UIScrollView>("ScrollView", panel);
		mail.myScrollView.gameObject.AddComponent<UIPanel>();
		mail.myGrid = Comp<UIGrid>("Grid", mail.myScrollView.gameObject);
		mail.SendLifePrefab = Gift("SendLife", "SEND LIFE");
		mail.AcceptLifePrefab = Gift("AcceptLife", "ACCEPT LIFE");
		mail.SendKeyPrefab = Gift("SendKey", "SEND KEY");
		mail.AcceptKeyPrefab = Gift("AcceptKey", "ACCEPT KEY");
	}

	static GameObject Gift(string name, string button)
	{
		return Engine.MakePrefab(() =>
		{
			GiftPrefab gift = Comp<GiftPrefab>(name);
			gift.fbName = Label("Name", gift.gameObject);
			gift.fbPicture = Comp<UITexture>("Picture", gift.gameObject);
			Label("Button", gift.gameObject, button);
			return gift.gameObject;
		});
	}
}
