/*
 * Drives whole battles through the loaded level scenes and checks their outcomes in the save data,
 * the battle state and the on-screen labels. Start resets the game, queues either a ladder level
 * by number or a hand-built LevelInfo, loads the scene and waits for the player's first turn. Play
 * then deals, taps and submits one word and waits until the enemies have answered or the battle is
 * over. The tests share the static SaveGameData, PersistentData and Engine state, so each one
 * first resets through TestGame.Fresh, either directly or by way of Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = BattleController.GamePlayState;

/// <summary>The battle, played through the scenes as the start builds them.</summary>
public class BattleTests
{
	/// <summary>A fresh game with the given level (number, or the level itself) queued and its battle started.</summary>
	public static BattleController Start(int iLevel, LevelInfo level = null, string szScene = "Level_Dynamic")
	{
		// Runs first, so the level chosen next is set up on a reset game and not on top of an
		// earlier test's session.
		TestGame.Fresh();
		PersistentData.iCurrentLevel = iLevel;
		// A null level means a ladder level looked up by its number. A given LevelInfo is queued
		// as it is and skips the ladder setup, though iLevel is still stored as the current level.
		if (level == null)
			LevelSetup.vSetupForPlayerLevel(LevelSetup.LevelType.ladder, iLevel, 0);
		else
			BattleController.QueueLevel(level);
		TestGame.Load(szScene);
		BattleController battle = Object.FindObjectOfType<BattleController>();
		// Waits for the battle to reach the player's turn, so a level that never gets there fails
		// here instead of handing back a controller that is still setting up.
		Assert.True(Engine.RunUntil(() => battle.State == State.PlayerTurn, 5));
		return battle;
	}

	/// <summary>Deals the word's letters to the tiles from the first one given, taps them, attacks, and runs until the player's next turn or the end.</summary>
	public static void Play(BattleController battle, string szWord, bool bDeal = true, int iFirstTile = 0)
	{
		// Takes szWord.Length consecutive tiles starting at iFirstTile. GetRange throws if the
		// pool holds fewer tiles than that.
		List<Tile> pool = TileSpawner.getCmp().getTilePool().GetRange(iFirstTile, szWord.Length);
		for (int i = 0; i < szWord.Length; i++)
		{
			// With bDeal false the tiles keep whatever letters and scores the caller set, as
			// PowerupsOfEachKindTakeEffect does to give every letter a score of 1.
			if (bDeal)
			{
				pool[i].setLetter(szWord[i]);
				// The score comes from the spawner's own letter table, so dealt tiles score the
				// same as drawn ones with those letters.
				pool[i].setScore(TileSpawner.getCmp().nGetLetterScore(szWord[i]));
			}
			Program.Tap(pool[i].gameObject);
		}
		// Checks that the taps selected the whole word in order before attacking. Without this, a
		// tap that didn't register would only show up later as an unexplained damage number.
		Assert.Equal(szWord, battle.szGetSelectedWord());
		Program.Call("BattleController", "AttackPressed");
		// Waits through the attack and the enemies' reply. BattleOver also ends the wait, so a
		// winning or losing word doesn't run on to the bound of 60.
		Assert.True(Engine.RunUntil(() => battle.State == State.PlayerTurn || battle.State == State.BattleOver, 60));
	}

	/// <summary>
	/// Starts ladder level 7 and never plays a word, then waits for BattleOver. The wide bound of
	/// 600 leaves room for every enemy turn this takes.
	/// </summary>
	static BattleController Lose()
	{
		BattleController battle = Start(7);
		Assert.True(Engine.RunUntil(() => battle.State == State.BattleOver, 600));
		return battle;
	}

	/// <summary>
	/// True when Program.Find, with its second argument false, finds an object by that name or
	/// path. The tests use it for panels and popups.
	/// </summary>
	static bool Shown(string szName)
	{
		return Program.Find(szName, false) != null;
	}

	/// <summary>
	/// The word FUZZY beats level 1 in one round, and Engine.Run(3) gives the report card time to
	/// fill in. Lives go from 1 to 2, so a win gives a life back.
	/// </summary>
	[Fact]
	public void LevelIsWonAndItsScoreAndUnlockSaved()
	{
		BattleController battle = Start(1);
		Assert.Equal(1, SaveGameData.iLives);
		Assert.Equal("Tentacle", battle.Enemies[0].name);

		Play(battle, "FUZZY");
		Assert.Equal(battle.player, battle.m_BattleInfo.winner);
		Engine.Run(3);

		Assert.Equal(2, SaveGameData.iLives);
		Assert.Equal(1, SaveGameData.iMaxLevelCompleted);
		Assert.True(PersistentData.bLevelWasJustUnlocked);
		// best word 29: 2300; full health: 1000 + 500; one round, two under par: 2004 + 1000
		Assert.Equal(6804, SaveGameData.LevelScores[1]);
		Assert.Equal("6804", Program.Find("ReportCard/Score", false).GetComponent<UILabel>().text);
		Assert.Equal("'FUZZY'", Program.Find("ReportCard/BestWord", false).GetComponent<UILabel>().text);
		// 6804 must reach the three-star score of level 1 for this assert to pass.
		Assert.Equal(3, AARManager.StarsForScore(6804, 1));
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// After Lose the player is at zero health and the fail panel shows with the pause button
	/// hidden. No life is returned and no level is counted as completed.
	/// </summary>
	[Fact]
	public void LevelIsLostWhenTheEnemiesOutlastThePlayer()
	{
		BattleController battle = Lose();
		Assert.Equal(0f, battle.player.Health);
		Assert.False(battle.m_BattleInfo.winner.IsPlayer());
		Assert.True(Shown("FailPanel"));
		Assert.False(Shown("PauseButton"));
		Assert.Equal(1, SaveGameData.iLives);
		Assert.Equal(0, SaveGameData.iMaxLevelCompleted);
		Assert.True(battle.player.Animator.GetBool("Dead"));
	}

	/// <summary>
	/// After a loss, 100 coins buy health. The balance drops to 20, so the purchase costs 80, and
	/// the player is back at 12.5 health with the turn returned. The congrats popup must be closed
	/// before inGameplay is true again, and a word played afterwards still damages the first enemy.
	/// </summary>
	[Fact]
	public void HealthBoughtWithCoinsGivesTheTurnBack()
	{
		BattleController battle = Lose();
		Unibiller.CreditBalance("coins", 100);
		Program.Call("AARManager", "BuyMoreHealth");

		Assert.Equal(20m, Unibiller.GetCurrencyBalance("coins"));
		Assert.Equal(12.5f, battle.player.Health);
		Assert.Equal(State.PlayerTurn, battle.State);
		Assert.True(Shown("Congrats"));
		Program.Call("AARManager", "TurnOffCongratsScreen");
		Assert.True(battle.inGameplay);
		Play(battle, "CAT");
		Assert.Equal(5f, battle.Enemies[0].MaxHealth - battle.Enemies[0].Health);
	}

	/// <summary>
	/// Without coins, the same button opens the coin shop instead and leaves the player at zero
	/// health.
	/// </summary>
	[Fact]
	public void HealthWithoutCoinsOpensTheCoinShop()
	{
		BattleController battle = Lose();
		Program.Call("AARManager", "BuyMoreHealth");
		Assert.True(Shown("BuyCoins"));
		Assert.True(battle.inGetCoins);
		Assert.Equal(0f, battle.player.Health);
	}

	/// <summary>
	/// Pausing freezes the turn timer label and ignores tile taps. ReplayLevelPause reloads the
	/// level with a new controller and uses up the one life, and LoadMapPause then goes to the map.
	/// </summary>
	[Fact]
	public void PauseStopsTheTurnThenReplaysAndGoesToTheMap()
	{
		BattleController battle = Start(1);
		Program.Call("BattleController", "PausePressed");
		string szTime = Program.Find("Wick/Time", false).GetComponent<UILabel>().text;
		Engine.Run(5);
		Program.Tap(Program.Find("Tile0", false));
		Assert.Equal(szTime, Program.Find("Wick/Time", false).GetComponent<UILabel>().text);
		// The tap on Tile0 made while paused must leave nothing selected.
		Assert.Empty(battle.m_selectedTiles);

		Program.Call("AARManager", "ReplayLevelPause");
		// Three frames let the scene reload finish before the new controller is looked up.
		Engine.Frames(3);
		Assert.Equal("Level_Dynamic", Engine.LoadedLevelName);
		Assert.NotSame(battle, Object.FindObjectOfType<BattleController>());
		Assert.Equal(0, SaveGameData.iLives);

		Program.Call("AARManager", "LoadMapPause");
		Engine.Frame();
		Assert.Equal("NewFrontEnd", Engine.LoadedLevelName);
	}

	/// <summary>
	/// One shuffle uses up one shuffle and changes the tile letters. With none left, pressing
	/// shuffle pauses the battle and offers more shuffles. Buying without coins goes to the coin
	/// shop first; once 100 coins arrive, buying again gives five. The battle stays paused until
	/// the congrats popup closes.
	/// </summary>
	[Fact]
	public void ShuffleSpendsOneAndBoughtShufflesResumeTheBattle()
	{
		BattleController battle = Start(1);
		string szBefore = string.Concat(TileSpawner.getCmp().getTilePool().Select(t => t.letter));
		Program.Call("BattleController", "ShufflePressed");
		Assert.Equal(4, SaveGameData.iShuffles);
		// Compares the letters in pool order, so a shuffle that produced the same arrangement
		// would fail this assert.
		Assert.NotEqual(szBefore, string.Concat(TileSpawner.getCmp().getTilePool().Select(t => t.letter)));

		SaveGameData.iShuffles = 0;
		Program.Call("BattleController", "ShufflePressed");
		Assert.True(battle.IsPaused);
		Assert.True(Shown("GetShuffles"));
		Program.Call("ShuffleController", "BuyFiveShuffles");
		Assert.True(Shown("BuyCoins") && battle.inGetCoins);
		Program.Call("Coins", "ExitGetCoins");
		Unibiller.CreditBalance("coins", 100);
		Program.Call("ShuffleController", "BuyFiveShuffles");
		// One frame lets the purchase update the shuffle count and the popups.
		Engine.Frame();
		Assert.Equal(5, SaveGameData.iShuffles);
		Assert.True(Shown("Congrats"));
		Assert.False(Shown("GetShuffles"));
		Assert.True(battle.IsPaused);

		Program.Call("AARManager", "TurnOffCongratsScreen");
		Assert.False(battle.IsPaused);
	}

	/// <summary>
	/// A word that isn't in the dictionary is refused. The turn stays with the player, the
	/// selection is cleared, the enemy is untouched and the message names the word.
	/// </summary>
	[Fact]
	public void UnknownWordIsRefusedAndItsTilesGoBack()
	{
		BattleController battle = Start(1);
		Play(battle, "ZQX");
		Assert.Equal(State.PlayerTurn, battle.State);
		Assert.Empty(battle.m_selectedTiles);
		Assert.Equal(battle.Enemies[0].MaxHealth, battle.Enemies[0].Health);
		Assert.Equal("ZQX IS NOT A WORD", Program.Find("Message", false).GetComponent<UILabel>().text);
		Engine.Run(0.5f);
		// Half a second later the word's second tile is back at height 0 on the board.
		Assert.Equal(0f, TileSpawner.getCmp().getTilePool()[1].transform.localPosition.y);
	}

	/// <summary>
	/// Five powerups set on the tiles of STONE all fire in a single word. Each tile scores 1, and
	/// bDeal is false so that Play keeps these letters. The player takes 15 damage first, which
	/// leaves the 10 that the health assert starts from.
	/// </summary>
	[Fact]
	public void PowerupsOfEachKindTakeEffect()
	{
		BattleController battle = Start(1, new LevelInfo("frankenpigzilla"));
		List<Tile> pool = TileSpawner.getCmp().getTilePool();
		for (int i = 0; i < 5; i++)
		{
			pool[i].setLetter("STONE"[i]);
			pool[i].setScore(1);
		}
		PowerUp powerUp = battle.PowerupController;
		powerUp.SetupDrainPowerup(pool[0]);
		powerUp.SetupFreezePowerup(pool[1]);
		powerUp.SetupDamagePowerup(pool[2]);
		powerUp.SetupHealthPowerup(pool[3]);
		powerUp.SetupPoisonPowerup(pool[4]);
		battle.player.vTakeDamage(15);

		Play(battle, "STONE", false);

		CharacterBase enemy = battle.Enemies[0];
		// S drains 1, T does 1 and freezes, O does 2 (double), N heals 5, E poisons (2 at the round's end)
		Assert.Equal(25f - 4f - 2f, enemy.Health);
		// The drain's 1 and the heal's 5 are added to the player's 10, giving 16.
		Assert.Equal(10f + 1f + 5f, battle.player.Health);
		Assert.Equal(2, enemy.m_nPoisonTurns);
		// The freeze has worn off by the player's next turn, while two poison turns remain.
		Assert.Equal(0, enemy.m_nFrozenTurns);
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { SaveGameData.m_nPowerDrainUsed, SaveGameData.m_nPowerFreezeUsed, SaveGameData.m_nPowerDoubleUsed, SaveGameData.m_nPowerHealUsed });
		// No tile in the pool still carries a powerup afterwards.
		Assert.All(pool, t => Assert.Null(t.powerUpInfo));
	}

	/// <summary>
	/// A two-wave level. The slug comes first with a DoubleLetter on tile 0, then bat and pig
	/// arrive in a wave that overrides the board powers with a TripleWord on tile 2. Killing the
	/// slug brings in wave 2, removes tile 0's bonus and shows tile 2's.
	/// </summary>
	[Fact]
	public void ClearedWaveBringsTheNextWithItsBoardPowers()
	{
		LevelInfo level = new LevelInfo("slug");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		WaveInfo wave = new WaveInfo();
		wave.enemies.Add(new WaveEnemyInfo("bat"));
		wave.enemies.Add(new WaveEnemyInfo("pig"));
		wave.overridesBoardPowers = true;
		wave.boardPowers.Add(2, BoardPower.TripleWord);
		level.waves.Add(wave);
		BattleController battle = Start(1, level);
		Assert.True(Shown("Tile0/Bonus"));

		Play(battle, "FUZZY");

		Assert.Equal(2, battle.m_BattleInfo.currentWave);
		Assert.Equal(new[] { "Bat", "Pig" }, battle.Enemies.Select(e => e.name));
		Assert.False(Shown("Tile0/Bonus"));
		Assert.Equal("TW", Program.Find("Tile2/Bonus/BonusText", false).GetComponent<UILabel>().text);
		Assert.Equal("WAVE 2/2", Program.Find("Wave", false).GetComponent<UILabel>().text);
	}

	/// <summary>
	/// The baker answers CAT by summoning a Small Cupcake into Slot1, and the player is still at 25
	/// health afterwards.
	/// </summary>
	[Fact]
	public void BakerSummonsASmallCupcake()
	{
		BattleController battle = Start(1, new LevelInfo("baker"));
		Play(battle, "CAT");
		Assert.Equal(2, battle.Enemies.Count);
		EnemySpawned cupcake = (EnemySpawned)battle.Enemies[1];
		Assert.Equal("Small Cupcake", cupcake.name);
		Assert.True(cupcake.IsAlive);
		Assert.Equal("Slot1", cupcake.transform.parent.name);
		Assert.Equal(25f, battle.player.Health);
	}

	/// <summary>
	/// With octopus, clock and magic mirror together, the first word is answered with inked and
	/// confused tiles and a halved turn time, and the player takes no damage. After the second word
	/// the time is back to full and no tile is inked or confused.
	/// </summary>
	[Fact]
	public void OctopusClockAndMirrorInkHurryAndConfuse()
	{
		BattleController battle = Start(1, new LevelInfo("octopus", "clock", "magicmirror"));
		float fTurnTime = battle.fMaxTurnTime;
		Play(battle, "CAT");

		List<Tile> pool = TileSpawner.getCmp().getTilePool();
		Assert.Contains(pool, t => t.tileAnimator.GetBool("InkActive"));
		Assert.Contains(pool, t => t.tileAnimator.GetBool("ConfuseActive"));
		Assert.Equal(fTurnTime / 2f, battle.fMaxTurnTime);
		Assert.Equal(25f, battle.player.Health);

		Play(battle, "CAT");
		Assert.Equal(fTurnTime, battle.fMaxTurnTime);
		Assert.DoesNotContain(pool, t => t.tileAnimator.GetBool("InkActive") || t.tileAnimator.GetBool("ConfuseActive"));
	}

	/// <summary>
	/// Both enemies hit back after CAT, 4 × 2 = 8 and 5 × 2 = 10, which leaves 7 of 25. The
	/// doubling belongs to the enemy, so m_nPowerDoubleUsed stays 0.
	/// </summary>
	[Fact]
	public void WolfEnragesAndFrankenpigzillaDoublesItsDamage()
	{
		BattleController battle = Start(1, new LevelInfo("wolf", "frankenpigzilla"));
		Play(battle, "CAT");
		Assert.True(battle.Enemies[0].Animator.GetBool("Enrage"));
		// four letters and five letters, each doubled
		Assert.Equal(25f - 8f - 10f, battle.player.Health);
		Assert.Equal(0, SaveGameData.m_nPowerDoubleUsed);
	}

	/// <summary>
	/// The test dungeon is fought with FUZZY on every turn, with a health stat of 500. The loop
	/// stops at BattleOver or after 100 turns, so a stuck battle fails the winner assert instead of
	/// looping forever.
	/// </summary>
	[Fact]
	public void DungeonIsPlayedThroughItsWavesAndItsScoreSaved()
	{
		TestGame.Fresh();
		SaveGameData.iHealthRPGStat = 500;
		LevelLibrary.SetupTestDungeon();
		TestGame.Load("Dungeon");
		BattleController battle = Object.FindObjectOfType<BattleController>();
		for (int i = 0; i < 100 && battle.State != State.BattleOver; i++)
		{
			Assert.True(Engine.RunUntil(() => battle.State == State.PlayerTurn || battle.State == State.BattleOver, 10));
			if (battle.State == State.PlayerTurn)
				Play(battle, "FUZZY");
		}
		Assert.Equal(battle.player, battle.m_BattleInfo.winner);
		Assert.Equal(7, battle.m_BattleInfo.currentWave);
		Engine.Run(1);
		// The dungeon score is saved under the dungeon's own name, and ladder progress stays at 0.
		Assert.True(SaveGameData.DungeonScores["halloween2015"] > 12000);
		Assert.Equal(0, SaveGameData.iMaxLevelCompleted);
	}

	/// <summary>
	/// With bPlayAdOnce saved, leaving the first battle goes straight to the map. A second ladder
	/// battle in the same session, without TestGame.Fresh, leaves for the Ad scene instead. The map
	/// is stored as the place to go after the ad, and the play count is reset to 0.
	/// </summary>
	[Fact]
	public void AdBreakComesAfterEnoughPlays()
	{
		Start(5);
		SaveGameData.bPlayAdOnce = true;
		SaveSystem.SaveGame();
		Program.Call("AARManager", "LoadMapPause");
		Engine.Frame();
		Assert.Equal("NewFrontEnd", Engine.LoadedLevelName);

		LevelSetup.vSetupForPlayerLevel(LevelSetup.LevelType.ladder, 5, 0);
		TestGame.Load("Level_Dynamic");
		Program.Call("AARManager", "LoadMapPause");
		Engine.Frame();
		Assert.Equal("Ad", Engine.LoadedLevelName);
		Assert.Equal("NewFrontEnd", PersistentData.szPostAdLevel);
		Assert.Equal(0, PersistentData.nLevelPlayCount);
	}

	/// <summary>
	/// Winning level 2 and choosing the next level opens the map with level 2 recorded as
	/// completed.
	/// </summary>
	[Fact]
	public void NextLevelOpensTheMapWithTheLevelUnlocked()
	{
		BattleController battle = Start(2);
		Play(battle, "FUZZY");
		Engine.Run(3);
		Program.Call("AARManager", "LoadNextLevel");
		Engine.Frame();
		Assert.Equal("NewFrontEnd", Engine.LoadedLevelName);
		Assert.Equal(2, SaveGameData.iMaxLevelCompleted);
	}
}
