/*
 * Checks the map's rules by setting SaveGameData fields directly and calling the FrontEndUI and
 * LevelIntro methods that read them. GiveStars builds score tables worth an exact star total, and
 * the Map, Locked, Button and Do helpers from MapTests load and inspect the map.
 */
using System;
using UnityEngine;
using Xunit;
using static MapTests;

/// <summary>The map's rules: world gates, world unlock thresholds, the store's flags, enemy bonuses.</summary>
public class MapRulesTests
{
	/// <summary>Best scores worth exactly n stars, three to a level from level 1 on.</summary>
	internal static void GiveStars(int n)
	{
		// Initialize runs first so that GetWorldInfo(0) has its levels, and the reset means only
		// the stars given here count. For n = 7, levels 1 and 2 get their three-star scores and
		// level 3 gets its one-star score, since Math.Min(3, 1) = 1. With n = 0 every score stays
		// reset.
		LevelLibrary.Initialize();
		SaveGameData.ResetScores();
		for (int level = 1; n > 0; level++)
		{
			int nStars = Math.Min(3, n);
			SaveGameData.LevelScores[level] = LevelLibrary.GetWorldInfo(0).levels[level].scoreForStars[nStars - 1];
			n -= nStars;
		}
	}

	/// <summary>
	/// Level locks follow m_nMaxWorldUnlocked even with 40 levels completed. With world 1 open,
	/// levels 21 and 41 stay locked while 20 and 22 don't. World 2 opens 21 through 40. World 3
	/// opens 41, whose button sparkles and takes taps, while 42 stays locked and untappable.
	/// </summary>
	[Fact]
	public void WorldGatesStayLockedUntilTheirWorldOpens()
	{
		TestGame.Fresh();
		FrontEndUI map = Map();
		SaveGameData.iMaxLevelCompleted = 40;

		SaveGameData.m_nMaxWorldUnlocked = 1;
		map.ProcessLevelLocks();
		Assert.False(Locked(20) || Locked(22));
		Assert.True(Locked(21) && Locked(41));

		SaveGameData.m_nMaxWorldUnlocked = 2;
		map.ProcessLevelLocks();
		Assert.False(Locked(21) || Locked(40));
		Assert.True(Locked(41));

		SaveGameData.m_nMaxWorldUnlocked = 3;
		map.ProcessLevelLocks();
		Engine.Frame();
		Assert.False(Locked(41));
		Assert.True(Button(41).Sparkle.activeSelf);
		Assert.True(Locked(42));
		Assert.True(Program.Find("Level41/Button", true).GetComponent<BoxCollider>().enabled);
		Assert.False(Program.Find("Level42/Button", true).GetComponent<BoxCollider>().enabled);
	}

	/// <summary>
	/// For each gate from world 2 to world 9, the stars are first set one short of its threshold in
	/// anNeed, indexed by w - 2. At that point the lock and unlock button show, the label reads the
	/// threshold and the star unlock button stays hidden. At exactly the threshold that button
	/// appears, and once the world is unlocked the gate's lock and button go away.
	/// </summary>
	[Fact]
	public void EachGateOffersItsWorldFromItsStarThreshold()
	{
		TestGame.Fresh();
		FrontEndUI map = Map();
		int[] anNeed = { 30, 80, 135, 190, 255, 320, 370, 405 };
		for (int w = 2; w <= 9; w++)
		{
			// Type.GetField called with only a name finds public fields, so each gate's objects
			// are looked up by its world number.
			GameObject unlockButton = (GameObject)typeof(FrontEndUI).GetField("World" + w + "UnlockButton").GetValue(map);
			GameObject worldLock = (GameObject)typeof(FrontEndUI).GetField("World" + w + "Lock").GetValue(map);
			SaveGameData.iMaxLevelCompleted = (w - 1) * 20;
			SaveGameData.iLastLevelPlayed = (w - 1) * 20 - 1;
			SaveGameData.m_nMaxWorldUnlocked = w - 1;

			GiveStars(anNeed[w - 2] - 1);
			map.CheckWorldUnlock();
			Assert.True(unlockButton.activeSelf);
			Assert.True(worldLock.activeSelf);
			Assert.Equal(anNeed[w - 2].ToString(), map.l_StarsNeeded.text);
			Assert.False(map.unlockScreenScript.StarUnlockButton.activeSelf);
			Assert.True(map.unlockScreenScript.StarLabels.activeSelf);
			Assert.False(map.UnlockScreen.activeSelf);

			GiveStars(anNeed[w - 2]);
			map.CheckWorldUnlock();
			Assert.True(map.unlockScreenScript.StarUnlockButton.activeSelf);

			SaveGameData.m_nMaxWorldUnlocked = w;
			map.CheckWorldUnlock();
			Assert.False(unlockButton.activeSelf);
			Assert.False(worldLock.activeSelf);
		}

		// In the loop the last level played was one short of the world's end. Here level 20 itself
		// was last played, and the unlock screen opens.
		SaveGameData.iMaxLevelCompleted = 20;
		SaveGameData.iLastLevelPlayed = 20;
		SaveGameData.m_nMaxWorldUnlocked = 1;
		map.CheckWorldUnlock();
		Assert.True(map.UnlockScreen.activeSelf && map.inUnlockWorld);
	}

	[Fact]
	public void EquippingAHeroClearsTheOthersAndTappingItAgainLeavesTheStore()
	{
		TestGame.Fresh();
		SaveGameData.bStrongPlayerUnlocked = true;
		FrontEndUI map = Map();
		Do("call FrontEndUI BringUpStoreScreen");
		Assert.True(map.StrongEquipButton.activeSelf && !map.StrongCoinsGameobject.activeSelf);

		Do("call FrontEndUI EquipStrong");
		Assert.True(map.StrongSelectionCircle.activeSelf && !map.BasicSelectionCircle.activeSelf);
		PersistentData.Reset();
		SaveSystem.LoadGame();
		Assert.True(SaveGameData.bStrongPlayerEquipped);
		Assert.False(SaveGameData.bBasicPlayerEquipped || SaveGameData.bSmartPlayerEquipped || SaveGameData.bScaryPlayerEquipped);

		Do("call FrontEndUI EquipStrong");
		Assert.False(map.inStore || map.pan_Store.gameObject.activeSelf);
		Do("call FrontEndUI BringUpStoreScreen", "call FrontEndUI EquipBasic");
		Assert.True(SaveGameData.bBasicPlayerEquipped && !SaveGameData.bStrongPlayerEquipped);
		Assert.True(map.inStore);
	}

	/// <summary>
	/// With the current level at 3, IsEnemyNew with false returns false. The first call with true
	/// returns false and records the slug as previewed, and the next call returns true. An unknown
	/// name returns true. Once level 3 is completed, the call for blob returns true without
	/// recording blob as previewed.
	/// </summary>
	[Fact]
	public void ANewEnemyPaysItsBonusOnceAndAReplayNever()
	{
		TestGame.Fresh();
		LevelIntro intro = Map().levelIntro;
		PersistentData.iCurrentLevel = 3;

		Assert.False(intro.IsEnemyNew("slug", false));
		Assert.False(intro.IsEnemyNew("slug", true));
		Assert.True(intro.IsEnemyNew("slug", true));
		Assert.True(SaveGameData.bSlugPreviewed);
		Assert.True(intro.IsEnemyNew("nobody", true));

		Assert.False(intro.IsEnemyNew("blob", false));
		SaveGameData.iMaxLevelCompleted = 3;
		Assert.True(intro.IsEnemyNew("blob", true));
		Assert.False(SaveGameData.bBlobPreviewed);
	}
}
