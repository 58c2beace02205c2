/*
 * Registers builders for the battle and dictionary-tool scenes, plus factories for the tile, enemy
 * and power-up prefabs, with Engine by name. Each builder makes GameObjects through SceneKit's
 * helpers and points component fields at one another. Level_Dynamic and Dungeon keep a level that
 * is already set up, while Example and Level_Test always set up the current ladder level. Both
 * paths end in BuildBattle, which wires the controller, sound, HUD and panels and then hands over
 * to BuildReport. BattleController.powerUp loads its icons by the same paths that Register gives
 * the power-up prefabs.
 */
using System.IO;
using CustomData;
using UnityEngine;
using static SceneKit;

/// <summary>
/// What the battle's Unity scenes and prefabs held: Level_Dynamic and Dungeon (the battle), Example and
/// Level_Test (the battle of the current level, as MenuController's menu loads them), DictionaryMaker and
/// DictionaryDump (the dictionary tools), and the prefabs that the battle loads: the letter tile, the
/// enemies under Prefabs/Enemies/ and the powerup icons. No art: objects with their components and labels.
/// </summary>
public static class BattleScenes
{
	/// <summary>
	/// Two scene names share each battle builder, so the names differ only in how the level is
	/// chosen. Register must run before any of these scenes or prefabs is loaded.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Level_Dynamic", BuildQueuedBattle);
		Engine.RegisterScene("Dungeon", BuildQueuedBattle);
		Engine.RegisterScene("Example", BuildCurrentLevelBattle);
		Engine.RegisterScene("Level_Test", BuildCurrentLevelBattle);
		Engine.RegisterScene("DictionaryMaker", BuildDictionaryMaker);
		Engine.RegisterScene("DictionaryDump", BuildDictionaryDump);

		Engine.RegisterPrefab("Prefabs/Tile", BuildTile);
		foreach (string szEnemy in EnemyLibrary.GetEnemyNames())
		{
			// A C# foreach variable is fresh on each pass, so each lambda keeps its own enemy name
			// and does not end up with the last one.
			Engine.RegisterPrefab("Prefabs/Enemies/" + szEnemy, () => BuildEnemy(szEnemy));
		}
		foreach (string szPowerUp in new[] { "Poison", "Health", "Damage", "Freeze", "Drain" })
		{
			// For "Poison" this makes a root object named "PoisonIcon" whose sprite is
			// "tile_powerup_poison_icon". The name is lowercased only inside the sprite name.
			Engine.RegisterPrefab("Prefabs/PowerUps/" + szPowerUp, () => Sprite(szPowerUp + "Icon", null, "tile_powerup_" + szPowerUp.ToLower() + "_icon").gameObject);
		}
	}

	/// <summary>
	/// Stands in for the art's animation clips: a child named after one of the Animator's bools shows while
	/// that bool is set, and the covered label hides while the cover bool is set (ink over a letter).
	/// </summary>
	public class AnimatorView : MonoBehaviour
	{
		public Animator animator;
		public string[] bools = new string[0];
		public UILabel coveredLabel;
		public string coverBool;

		/// <summary>
		/// This runs every frame, so a child follows its Animator bool with at most a frame's
		/// delay. transform.Find with a plain name searches only direct children, and a bool with
		/// no matching child is skipped.
		/// </summary>
		void Update()
		{
			foreach (string szBool in bools)
			{
				Transform child = transform.Find(szBool);
				if (child != null)
					child.gameObject.SetActive(animator.GetBool(szBool));
			}
			// When coveredLabel is set, coverBool must name an Animator bool, because the label is
			// shown only while that bool is false.
			if (coveredLabel != null)
				coveredLabel.enabled = !animator.GetBool(coverBool);
		}
	}

	static void BuildQueuedBattle()
	{
		// A level set up before this scene loads is kept. Only when none exists does this fall
		// back to the ladder level at iCurrentLevel for the player's level.
		if (PersistentData.currentLevelInfo == null)
			LevelSetup.vSetupForPlayerLevel(LevelSetup.LevelType.ladder, PersistentData.iCurrentLevel, PersistentData.m_nPlayerLevel);
		BuildBattle();
	}

	static void BuildCurrentLevelBattle()
	{
		// This always overwrites any queued level with the current ladder level.
		LevelSetup.vSetupForPlayerLevel(LevelSetup.LevelType.ladder, PersistentData.iCurrentLevel, PersistentData.m_nPlayerLevel);
		BuildBattle();
	}

	static void BuildDictionaryMaker()
	{
		WordGameDictionaryMaker maker = Comp<WordGameDictionaryMaker>("DictionaryMaker");
		// The word list is read from disk when the scene is built. If the file is missing,
		// ReadAllBytes throws and the scene is left without its word list.
		maker.wordList = new TextAsset(File.ReadAllBytes(Path.Combine(Application.dataPath, "WordList.txt")));
		maker.wordList.name = "WordList";
	}

	static void BuildDictionaryDump()
	{
		WordGameDictionaryReverseEngineer dump = Comp<WordGameDictionaryReverseEngineer>("DictionaryDump");
		// Resources.Load returns null when the asset isn't found, which leaves DictionaryFile
		// empty.
		dump.DictionaryFile = Resources.Load<TextAsset>("NewAIDictionary");
	}

	static GameObject BuildTile()
	{
		GameObject go = Obj("Tile");
		UISprite back = go.AddComponent<UISprite>();
		back.spriteName = "tile_standard";
		Tile tile = go.AddComponent<Tile>();
		// The letter label sits on the tile root itself, beside the background sprite, so
		// AnimatorView can hide it without touching the other children.
		tile.letterLabel = go.AddComponent<UILabel>();
		tile.tileSprites = new[] { back };
		tile.scoreLabel = Label("Score", go);
		tile.BonusSprite = Sprite("Bonus", go);
		tile.BonusLabel = Label("BonusText", tile.BonusSprite.gameObject);
		// The bonus, delete and sparkle pieces start hidden, so a fresh tile shows only its letter
		// and score.
		tile.BonusSprite.gameObject.SetActive(false);
		tile.DeleteSprite = Sprite("Delete", go, "tile_delete");
		tile.DeleteSprite.gameObject.SetActive(false);
		tile.sparkleBack = Obj("SparkleBack", go, false);
		tile.sparkleFront = Obj("SparkleFront", go, false);
		tile.tileAnimator = go.AddComponent<Animator>();
		go.AddComponent<Animation>();
		AnimatorView view = go.AddComponent<AnimatorView>();
		view.animator = tile.tileAnimator;
		// These names match the two children made below. Ink shows its sprite and also hides the
		// letter, while confusion only shows its sprite.
		view.bools = new[] { "InkActive", "ConfuseActive" };
		view.coveredLabel = tile.letterLabel;
		view.coverBool = "InkActive";
		// The state children start inactive, so they stay hidden until the first Update reads the
		// Animator.
		Sprite("InkActive", go, "tile_ink").gameObject.SetActive(false);
		Sprite("ConfuseActive", go, "tile_confused").gameObject.SetActive(false);
		return go;
	}

	static HealthBar BuildHealthBar(GameObject parent)
	{
		GameObject go = Obj("HealthBar", parent);
		HealthBar bar = go.AddComponent<HealthBar>();
		// The number label sits on the bar object, with the fill and lag sprites as its children
		// "Fill" and "Lag".
		bar.label_health = go.AddComponent<UILabel>();
		bar.fill0 = Sprite("Fill", go);
		bar.fill1 = Sprite("Lag", go);
		return bar;
	}

	static GameObject BuildEnemy(string szName)
	{
		GameObject go = Obj(szName);
		// The sprite name is built from the enemy name as registered, so the enemy named X uses
		// "enemy_X".
		go.AddComponent<UISprite>().spriteName = "enemy_" + szName;
		EnemySpawned enemy = go.AddComponent<EnemySpawned>();
		enemy.m_Animator = go.AddComponent<Animator>();
		enemy.titleLabel = Label("Title", go);
		enemy.healthBar = BuildHealthBar(go);
		enemy.letterBubble = Label("Bubble", go);
		// The bubble, immunity label, target marker and letter row start hidden, leaving the
		// sprite, title and health bar visible.
		enemy.letterBubble.gameObject.SetActive(false);
		enemy.immunityLabel = Label("Immunity", go);
		enemy.immunityLabel.gameObject.SetActive(false);
		enemy.targetMarker = Sprite("Target", go, "target_arrow").gameObject;
		enemy.targetMarker.SetActive(false);
		enemy.letterRow = Obj("Letters", go, false).transform;
		AnimatorView view = go.AddComponent<AnimatorView>();
		view.animator = enemy.m_Animator;
		// "Enrage" matches the child made below, so that sprite shows only while the Animator's
		// Enrage bool is set.
		view.bools = new[] { "Enrage" };
		Sprite("Enrage", go, "enraged").gameObject.SetActive(false);
		return go;
	}

	static GameObject Hero(string szName, GameObject parent)
	{
		GameObject go = Obj(szName, parent);
		// The whole name is lowercased, so "BasicHero" uses the sprite "hero_basichero".
		go.AddComponent<UISprite>().spriteName = "hero_" + szName.ToLower();
		AnimatorView view = go.AddComponent<AnimatorView>();
		view.animator = go.AddComponent<Animator>();
		view.bools = new[] { "Dead" };
		Sprite("Dead", go, "hero_dead").gameObject.SetActive(false);
		return go;
	}

	static GameObject Panel(string szName, GameObject parent, params string[] aszLabels)
	{
		// The panel starts inactive, and each label's object name is its text without spaces: "GET
		// SHUFFLES" becomes an object named "GETSHUFFLES".
		GameObject go = Comp<UIPanel>(szName, parent, false).gameObject;
		foreach (string szLabel in aszLabels)
			Label(szLabel.Replace(" ", ""), go, szLabel);
		return go;
	}

	/// <summary>The battle scene: its controller and systems, the board, the player and enemy slots, the HUD, the pause menu, the shuffle shop and the after-action report.</summary>
	static void BuildBattle()
	{
		GameObject system = Obj("BattleSystem");
		BattleController battle = system.AddComponent<BattleController>();
		system.AddComponent<StatSystem>();
		system.AddComponent<TutorialController>();
		// The VFXPlayer must be assigned before the next lines, because powerUp shares the same
		// instance.
		battle.vfxPlayer = system.AddComponent<VFXPlayer>();
		PowerUp powerUp = battle.powerUp = system.AddComponent<PowerUp>();
		powerUp.vfxPlayer = battle.vfxPlayer;
		powerUp.m_battleController = battle;
		// These paths match the ones Register gives the power-up icon prefabs.
		powerUp.iconPoisonPrefab = (GameObject)Resources.Load("Prefabs/PowerUps/Poison");
		powerUp.iconHealthPrefab = (GameObject)Resources.Load("Prefabs/PowerUps/Health");
		powerUp.iconDamagePrefab = (GameObject)Resources.Load("Prefabs/PowerUps/Damage");
		powerUp.iconFreezePrefab = (GameObject)Resources.Load("Prefabs/PowerUps/Freeze");
		powerUp.iconDrainPrefab = (GameObject)Resources.Load("Prefabs/PowerUps/Drain");

		GameObject sound = Obj("SFX");
		sound.AddComponent<AudioSource>();
		SFXPlayer sfx = battle.sfxPlayer = sound.AddComponent<SFXPlayer>();
		sfx.bStartMusic = true;

		GameObject ui = Obj("UI Root");
		battle.m_UIInfo.guiManager = ui.AddComponent<NGUISceneManager>();
		// The player, enemy slots, board, labels and buttons all hang under this active Gameplay
		// panel, which BuildReport later hands to the AAR manager.
		GameObject gameplay = Comp<UIPanel>("Gameplay", ui).gameObject;

		Player player = battle.player = Comp<Player>("Player", gameplay);
		player.healthBar = BuildHealthBar(player.gameObject);
		player.basicHero = Hero("BasicHero", player.gameObject);
		player.strongHero = Hero("StrongHero", player.gameObject);
		player.smartHero = Hero("SmartHero", player.gameObject);
		player.scaryHero = Hero("ScaryHero", player.gameObject);

		GameObject enemies = Obj("Enemies", gameplay);
		// There are three enemy slots, in order from Slot0 to Slot2.
		battle.enemySlots = new[] { Obj("Slot0", enemies).transform, Obj("Slot1", enemies).transform, Obj("Slot2", enemies).transform };
		battle.tileSpawner = Comp<TileSpawner>("Board", gameplay);
		battle.wordLabel = Label("Word", gameplay);
		battle.messageLabel = Label("Message", gameplay);
		battle.waveLabel = Label("Wave", gameplay);
		battle.roundLabel = Label("Round", gameplay);
		battle.shufflesLabel = Label("Shuffles", gameplay);
		WordWick wick = battle.m_UIInfo.wordWick = Comp<WordWick>("Wick", gameplay);
		wick.fill = Sprite("WickFill", wick.gameObject, "wick");
		wick.timeLabel = Label("Time", wick.gameObject);
		Label("AttackButton", gameplay, "ATTACK");
		Label("ShuffleButton", gameplay, "SHUFFLE");
		// The pause button is kept so that BuildReport can give it to the AAR manager.
		GameObject pauseButton = Label("PauseButton", gameplay, "PAUSE").gameObject;
		Comp<HideUnityGUI>("HideUnityGUI", gameplay);
		battle.pausePanel = Panel("PausePanel", ui, "PAUSED", "Resume", "Replay", "Map");

		ShuffleController shop = battle.shuffleController = Comp<ShuffleController>("ShuffleShop", ui);
		shop.GetShufflesPanel = Panel("GetShuffles", shop.gameObject, "GET SHUFFLES", "Five for 100", "Ten for 180");
		// The owned-count label lives inside the shop's hidden panel, so it is visible only while
		// that panel is shown.
		shop.ShufflesLabel = Label("Owned", shop.GetShufflesPanel);

		BuildReport(ui, battle, sfx, player, gameplay, pauseButton);
	}

	static void BuildReport(GameObject ui, BattleController battle, SFXPlayer sfx, Player player, GameObject gameplay, GameObject pauseButton)
	{
		GameObject aarObject = Obj("AAR", ui);
		AARManager aar = battle.aarManager = aarObject.AddComponent<AARManager>();
		aar.battleController = battle;
		aar.sfxPlayer = sfx;
		aar.player = player;
		aar.Pausebutton = pauseButton;
		aar.pan_Gameplay = gameplay.GetComponent<UIPanel>();
		aar.textDatabase = aarObject.AddComponent<TextDatabase>();
		// These lookups find the Animators that Hero added, so BuildReport must run after the four
		// heroes are built.
		aar.m_NormalAnimator = player.basicHero.GetComponent<Animator>();
		aar.m_StrongAnimator = player.strongHero.GetComponent<Animator>();
		aar.m_SmartAnimator = player.smartHero.GetComponent<Animator>();
		aar.m_ScaryAnimator = player.scaryHero.GetComponent<Animator>();

		// Like every Panel here, the report card starts inactive until the AAR manager shows it.
		GameObject report = Panel("ReportCard", ui);
		aar.pan_ReportCard = report.GetComponent<UIPanel>();
		aar.winText = Label("Title", report, "YOU WIN!");
		aar.OverallLabel = Label("Score", report);
		aar.OverallLabel.gameObject.AddComponent<LerpScoreCount>();
		aar.BestWordLabel = Label("BestWord", report);
		aar.BestWordLabel.gameObject.SetActive(false);
		aar.HealthLabel = Label("HealthLeft", report);
		aar.TurnNumberLabel = Label("Turns", report);
		aar.RoundsWavesLabel = Label("RoundsWaves", report);
		aar.Stars = Obj("Stars", report);
		for (int i = 1; i <= 3; i++)
			Sprite("Star" + i, aar.Stars, "star").gameObject.AddComponent<StarFill>();
		aar.Buttons = Obj("Buttons", report, false).transform;
		Label("NextLevel", aar.Buttons.gameObject, "NEXT");
		Label("Replay", aar.Buttons.gameObject, "REPLAY");
		Label("Map", aar.Buttons.gameObject, "MAP");
		FacebookRemote facebook = aar.m_facebookRemote = Comp<FacebookRemote>("FacebookRemote", aarObject);
		facebook.AARFacebookLogin = Label("FacebookLogin", report, "LOG IN WITH FACEBOOK").gameObject;
		facebook.AARFacebookScores = Obj("FriendsScores", report, false);
		HighScoresList friendsScores = facebook.m_highScoreList = Comp<HighScoresList>("HighScores", facebook.AARFacebookScores);
		// There are five friend rows, and Fill gives each ScoreInfo objects for its engine-typed
		// fields that are still empty.
		friendsScores.scores = new ScoreInfo[5];
		for (int i = 0; i < friendsScores.scores.Length; i++)
		{
			friendsScores.scores[i] = Comp<ScoreInfo>("Score" + (i + 1), friendsScores.gameObject);
			Fill(friendsScores.scores[i], friendsScores.scores[i].gameObject);
		}
		// Fill skips fields that already hold an object, so the login label, score holder and list
		// set above are kept, and only the rest go into the inactive FacebookPanels.
		Fill(facebook, Obj("FacebookPanels", facebook.gameObject, false));

		// The price is read once, at build time. With a price of 10, the label reads "Buy health
		// for 10 coins" and its object is named "Buyhealthfor10coins".
		GameObject fail = Panel("FailPanel", ui, "OUT OF HEALTH", "Buy health for " + PersistentData.iBuyHealthPrice + " coins", "Replay", "Map");
		fail.AddComponent<Animator>();
		aar.pan_Fail = fail.GetComponent<UIPanel>();
		aar.pan_Lives = Panel("LivesPanel", ui).GetComponent<UIPanel>();
		aar.pan_BuyCoins = Panel("BuyCoins", ui, "GET MORE COINS").GetComponent<UIPanel>();
		GameObject coinBar = Panel("CoinBar", ui);
		aar.pan_coinbar = coinBar.GetComponent<UIPanel>();
		Coins coins = aar.coinScript = coinBar.AddComponent<Coins>();
		coins.CoinsLabel = Label("Coins", coinBar);
		// The coin bar's get-coins panel is the same object as the AAR's BuyCoins panel.
		coins.GetCoinsPanel = aar.pan_BuyCoins.gameObject;
		coins.PlusFiveCoins = Label("PlusFive", coinBar, "+5").gameObject;

		GameObject congrats = Panel("Congrats", ui);
		aar.pan_Congrats = congrats.GetComponent<UIPanel>();
		aar.CongratsTitleText = Label("Title", congrats);
		aar.CongratsBodyText = Label("Body", congrats);
		aar.CongratsSprite = Sprite("Icon", congrats);
		aar.pan_Congrats_Button = Obj("OkButton", congrats, false);
		aar.CongratsButtonText = Label("Text", aar.pan_Congrats_Button);
		aar.Wizard = Comp<UITexture>("Wizard", congrats, false);
		aar.Pan_GetLives = Panel("GetLives", ui, "GET MORE LIVES").GetComponent<UIPanel>();
		aar.LoadScreen = Obj("LoadScreen", ui, false);
		aar.HintText = Label("Hint", aar.LoadScreen);
		// This runs last, so it creates objects only for the AAR fields that the lines above left
		// empty.
		Fill(aar, aarObject);
	}
}
