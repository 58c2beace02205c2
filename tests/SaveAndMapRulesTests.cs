/*
 * Checks the single-player rules, each on a game reset by TestGame.Fresh. It covers a profile
 * round trip through SaveSystem's file and a hand-written version-10 file that loads with later
 * fields left at their reset values. It covers lives that refill from
 * PersistentData.m_LifeTimeStamp when Lives updates, stars taken from each level's score
 * thresholds, and coin purchases on the map that go through only at their price. Scene tests set
 * the profile before loading NewFrontEnd so that the scene's Start sees it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The profile on disk, the lives clock, the level catalogue's stars and the map's rules.</summary>
public class SaveAndMapRulesTests
{
	[Fact]
	public void ProfileSurvivesSaveAndLoad()
	{
		TestGame.Fresh();
		// Fields from several save-format versions are set so that one round trip covers both the
		// early and the later parts of the file.
		SaveGameData.iMaxLevelCompleted = 42;
		SaveGameData.m_szFacebookID = "fb42";
		SaveGameData.bScaryPlayerUnlocked = true;	// from version 15
		SaveGameData.m_nScroodlesErased = 7;		// from version 11
		SaveGameData.bFatPigPreviewed = true;		// from version 16
		SaveGameData.LevelScores[5] = 1234;
		SaveGameData.DungeonScores["stuffed2016"] = 900;
		PersistentData.m_LifeTimeStamp = 123456789012L;
		SaveSystem.SaveGame();

		// Reset clears memory before the load, and the next assert proves the cleared score is 0,
		// so the later asserts can only pass if LoadGame read the values back from the file.
		PersistentData.Reset();
		Assert.Equal(0, SaveGameData.LevelScores[5]);
		SaveSystem.LoadGame();

		Assert.Equal(42, SaveGameData.iMaxLevelCompleted);
		Assert.Equal("fb42", SaveGameData.m_szFacebookID);
		Assert.True(SaveGameData.bScaryPlayerUnlocked);
		Assert.Equal(7, SaveGameData.m_nScroodlesErased);
		Assert.True(SaveGameData.bFatPigPreviewed);
		Assert.Equal(1234, SaveGameData.LevelScores[5]);
		Assert.Equal(900, SaveGameData.DungeonScores["stuffed2016"]);
		// A dungeon key that was never set reads -1 after the load, not 0.
		Assert.Equal(-1, SaveGameData.DungeonScores["halloween2015"]);
		Assert.Equal(123456789012L, PersistentData.m_LifeTimeStamp);
	}

	[Fact]
	public void VersionTenSaveKeepsLaterFieldsAtReset()
	{
		TestGame.Fresh();
		// A profile before the reset previewed enemies of versions 13, 15 and 16.
		SaveGameData.bGigaPinkersPreviewed = SaveGameData.bVampireOrangePreviewed = SaveGameData.bFatPigPreviewed = true;
		PersistentData.Reset();
		// The file is written by hand in the order and types the loader reads, starting with
		// format version 10. BinaryWriter writes strings length-prefixed and ints as four bytes
		// each.
		string szPath = SaveSystem.getSaveFilePath();
		Directory.CreateDirectory(Path.GetDirectoryName(szPath));
		using (BinaryWriter bw = new BinaryWriter(File.Create(szPath)))
		{
			bw.Write(10);
			bw.Write(12.5f); bw.Write("QUIZ"); bw.Write(40); bw.Write(35f); bw.Write(1f); bw.Write(3);
			// max level, max world, last level, keys, stars, lives, coin bonuses
			foreach (int n in new[] { 30, 2, 31, 1, 45, 3, 2 })
				bw.Write(n);
			bw.Write(0L);
			foreach (int n in new[] { 8, 4, 6 })	// shuffles, time stat, health stat
				bw.Write(n);
			for (int i = 0; i < 40; i++)	// the enemy flags up to bSmartCupcakePreviewed, then bBakerPreviewed
				bw.Write(true);
			foreach (bool b in new[] { true, false, false, false, true })	// strong/smart unlocked, basic/strong/smart equipped
				bw.Write(b);
			bw.Write("fb10");
			// The level-score block is a count followed by that many ints, and only index 7 is
			// nonzero, which the assert below reads back.
			bw.Write(256);
			for (int i = 0; i < 256; i++)
				bw.Write(i == 7 ? 2500 : 0);
		}

		SaveSystem.LoadGame();

		Assert.Equal(30, SaveGameData.iMaxLevelCompleted);
		Assert.Equal(8, SaveGameData.iShuffles);
		Assert.True(SaveGameData.bBakerPreviewed);
		Assert.True(SaveGameData.bSmartPlayerEquipped);
		Assert.Equal("fb10", SaveGameData.m_szFacebookID);
		Assert.Equal(2500, SaveGameData.LevelScores[7]);
		// Fields that have no place in the version-10 layout stay at what Reset left.
		Assert.False(SaveGameData.bGigaPinkersPreviewed);
		Assert.False(SaveGameData.bPlayAdOnce);
		Assert.False(SaveGameData.bScaryPlayerUnlocked || SaveGameData.bVampireOrangePreviewed);
		Assert.Equal(0, SaveGameData.m_nScroodlesErased);
		Assert.False(SaveGameData.bFatPigPreviewed);
		Assert.Equal(-1, SaveGameData.DungeonScores["halloween2015"]);
	}

	[Fact]
	public void LivesComeBackOnTheClock()
	{
		TestGame.Fresh();
		// FileTime counts 100-nanosecond ticks, so one minute is 60 × 1,000 × 10,000 = 600,000,000
		// ticks.
		long lMinute = 60L * 1000 * 10000;
		long lNow = DateTime.Now.ToFileTime();
		new GameObject("Lives").AddComponent<Lives>();	// its Update runs the clock

		SaveGameData.iLives = 0;
		// 19 minutes since the stamp gives no life and 21 minutes gives one, so the refill
		// interval lies above 19 and at most 21 minutes.
		PersistentData.m_LifeTimeStamp = lNow - 19 * lMinute;
		Engine.Frame();
		Assert.Equal(0, SaveGameData.iLives);

		PersistentData.m_LifeTimeStamp = lNow - 21 * lMinute;
		Engine.Frame();
		Assert.Equal(1, SaveGameData.iLives);

		// 50 minutes past the life that was due
		SaveGameData.iLives = 0;
		// From 0 lives, 70 minutes yields 3, which fits a 20-minute interval: 70 / 20 = 3.5,
		// rounded down to 3.
		PersistentData.m_LifeTimeStamp = lNow - 70 * lMinute;
		Engine.Frame();
		Assert.Equal(3, SaveGameData.iLives);

		SaveGameData.iLives = 2;
		// 600 minutes would give far more lives than the cap, so lives stop at iMaxLives.
		PersistentData.m_LifeTimeStamp = lNow - 600 * lMinute;
		Engine.Frame();
		Assert.Equal(PersistentData.iMaxLives, SaveGameData.iLives);
	}

	[Fact]
	public void LevelCatalogueGivesStarsByItsThresholds()
	{
		TestGame.Fresh();
		LevelLibrary.Initialize();
		WorldInfo world = LevelLibrary.GetWorldInfo(0);
		Assert.Equal(181, world.levels.Count);
		Assert.Equal(new[] { "slug", "slug" }, world.levels[3].waves[0].enemies.Select(e => e.name));

		int[] aStars = world.levels[3].scoreForStars;
		// Each pair probes one side of a threshold: one point below aStars[0] gives 0 stars,
		// exactly aStars[0] gives 1, one below aStars[2] gives 2, and aStars[2] gives 3.
		Assert.Equal(0, AARManager.StarsForScore(aStars[0] - 1, 3));
		Assert.Equal(1, AARManager.StarsForScore(aStars[0], 3));
		Assert.Equal(2, AARManager.StarsForScore(aStars[2] - 1, 3));
		Assert.Equal(3, AARManager.StarsForScore(aStars[2], 3));
	}

	[Fact]
	public void StarCounterAddsTheStarsOfEveryBestScore()
	{
		TestGame.Fresh();
		LevelLibrary.Initialize();
		SaveGameData.LevelScores[1] = 3000;	// level 1: 1000/2000/3000, three stars
		SaveGameData.LevelScores[2] = 2500;	// level 2: 2000/2500/3000, two stars

		// CountStars sums the stars over LevelScores and also stores the total in m_nStarsEarned:
		// 3 + 2 = 5.
		int nStars = new GameObject("Stars").AddComponent<StarCounter>().CountStars();

		Assert.Equal(5, nStars);
		Assert.Equal(5, SaveGameData.m_nStarsEarned);
	}

	[Fact]
	public void CoinUnlockOfAWorldNeedsItsPrice()
	{
		TestGame.Fresh();
		SaveGameData.iMaxLevelCompleted = 20;
		TestGame.Load("NewFrontEnd");
		FrontEndUI frontEnd = UnityEngine.Object.FindObjectOfType<FrontEndUI>();
		// Debiting the whole balance zeroes the coins, so the credit below leaves the player
		// exactly one coin short of the price.
		Unibiller.DebitBalance("coins", Unibiller.GetCurrencyBalance("coins"));
		Unibiller.CreditBalance("coins", PersistentData.iUnlockWorldCoinPrice - 1);

		// One coin short, the world stays locked at 1 and the buy-coins screen opens instead.
		frontEnd.unlockScreenScript.UnlockWithCoins();
		Assert.Equal(1, SaveGameData.m_nMaxWorldUnlocked);
		Assert.True(frontEnd.inBuyCoins);

		Unibiller.CreditBalance("coins", 1);
		// With exactly the price the unlock goes through, spends every coin and shows the
		// congratulations.
		frontEnd.unlockScreenScript.UnlockWithCoins();
		Assert.Equal(2, SaveGameData.m_nMaxWorldUnlocked);
		Assert.Equal(0m, Unibiller.GetCurrencyBalance("coins"));
		Assert.True(frontEnd.inWorldUnlockCongrats);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShufflesAreBoughtOnlyWithEnoughCoins()
	{
		TestGame.Fresh();
		TestGame.Load("NewFrontEnd");
		FrontEndUI frontEnd = UnityEngine.Object.FindObjectOfType<FrontEndUI>();
		Unibiller.DebitBalance("coins", Unibiller.GetCurrencyBalance("coins"));
		// The balance is exactly the five-pack price, so the first buy empties it and the ten-pack
		// that follows cannot be paid.
		Unibiller.CreditBalance("coins", PersistentData.iBuyFiveShufflesPrice);

		frontEnd.ShuffleScript.BuyFiveShuffles();
		Assert.Equal(10, SaveGameData.iShuffles);
		Assert.Equal(0m, Unibiller.GetCurrencyBalance("coins"));

		// With zero coins the shuffles stay at 10 and the buy-coins screen opens.
		frontEnd.ShuffleScript.BuyTenShuffles();
		Assert.Equal(10, SaveGameData.iShuffles);
		Assert.True(frontEnd.inBuyCoins);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LoadingScreenHasTwelveHints()
	{
		TestGame.Fresh();
		TextDatabase texts = new GameObject("Texts").AddComponent<TextDatabase>();
		// Hint1 through Hint12 must each resolve to a non-empty text.
		for (int i = 1; i <= 12; i++)
			Assert.NotEqual(string.Empty, texts.GetText("Hint" + i));
	}
}
