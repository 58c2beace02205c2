using System.Collections.Generic;

/// <summary>
/// The player's profile in memory. PersistentData.Save/Load write and read it field by field, and
/// PersistentData.Reset puts it back to a fresh game; the first values here are those of Reset.
/// </summary>
public static class SaveGameData
{
	/// <summary>
	/// Load writes the saved scores by index, so the list holds this many entries from the start.
	/// </summary>
	public const int m_nLevelScoreSlots = 256;

	/// <summary>
	/// Best score per level number; index 0 is no level.
	/// </summary>
	public static List<int> LevelScores;
	/// <summary>
	/// Best score per dungeon name; -1 means not beaten. Load keeps only the keys held here.
	/// </summary>
	public static Dictionary<string, int> DungeonScores;

	// Progress
	public static int iMaxLevelCompleted = 0;
	public static int iLastLevelPlayed = 1;
	public static int m_nMaxWorldUnlocked = 1;
	public static int m_nKeys = 0;
	public static int m_nStarsEarned = 0;
	public static int iLives = 2;
	public static int iCoinBonusesGiven = 0;
	public static int iShuffles = 5;
	public static int iTimeRPGStat = 0;
	public static int iHealthRPGStat = 0;
	public static int m_nScroodlesErased = 0;
	public static int m_nPowerDoubleUsed = 0;
	public static int m_nPowerFreezeUsed = 0;
	public static int m_nPowerHealUsed = 0;
	public static int m_nPowerDrainUsed = 0;
	public static string m_szFacebookID = "";
	public static bool bLoginFacebookBonusGiven = false;
	public static bool bPlayAdOnce = false;

	// Heroes
	public static bool bBasicPlayerEquipped = true;
	public static bool bStrongPlayerEquipped = false;
	public static bool bSmartPlayerEquipped = false;
	public static bool bScaryPlayerEquipped = false;
	public static bool bStrongPlayerUnlocked = false;
	public static bool bSmartPlayerUnlocked = false;
	public static bool bScaryPlayerUnlocked = false;

	// Powerup tutorial steps
	public static bool b_Pow_Double_Complete = false;
	public static bool b_Pow_Health_Complete = false;
	public static bool b_Pow_Poison_Complete = false;
	public static bool b_Pow_Drain_Complete = false;
	public static bool b_Pow_Freeze_Complete = false;
	public static bool b_Powerup_Slot_2_Unlocked = false;
	public static bool b_Powerup_Slot_3_Unlocked = false;

	// Enemies whose info was opened (one coin bonus each)
	public static bool bSuperOctopusPreviewed = false;
	public static bool bSuperBlinkerPreviewed = false;
	public static bool bSuperFairyPreviewed = false;
	public static bool bSuperClockPreviewed = false;
	public static bool bFastReaperPreviewed = false;
	public static bool bLetterReaperPreviewed = false;
	public static bool bNoteCardPreviewed = false;
	public static bool bPostItYellowPreviewed = false;
	public static bool bPostItGreenPreviewed = false;
	public static bool bSuperTentaclePreviewed = false;
	public static bool bJigpirePreviewed = false;
	public static bool bSlugPreviewed = false;
	public static bool bLightningBoltPreviewed = false;
	public static bool bBlobPreviewed = false;
	public static bool bHealerPreviewed = false;
	public static bool bMagicMirrorPreviewed = false;
	public static bool bBatPreviewed = false;
	public static bool bOctopusPreviewed = false;
	public static bool bBasicPreviewed = false;
	public static bool bClockPreviewed = false;
	public static bool bMultieyePreviewed = false;
	public static bool bTentaclePreviewed = false;
	public static bool bPigPreviewed = false;
	public static bool bGrimReaperPreviewed = false;
	public static bool bVampirePreviewed = false;
	public static bool bSpikeyShellPreviewed = false;
	public static bool bGhostPreviewed = false;
	public static bool bGhostRedPreviewed = false;
	public static bool bGhostGreenPreviewed = false;
	public static bool bGhostQueenPreviewed = false;
	public static bool bWolfPreviewed = false;
	public static bool bStrongEraserPreviewed = false;
	public static bool bSmartEraserPreviewed = false;
	public static bool bStaplerPreviewed = false;
	public static bool bRolodexPreviewed = false;
	public static bool bFrogPreviewed = false;
	public static bool bJigglerPreviewed = false;
	public static bool bStrongCupcakePreviewed = false;
	public static bool bSmartCupcakePreviewed = false;
	public static bool bBakerPreviewed = false;
	public static bool bGigaPinkersPreviewed = false;
	public static bool bAtomPreviewed = false;
	public static bool bHasteClockPreviewed = false;
	public static bool bVampireOrangePreviewed = false;
	public static bool bBatOrangePreviewed = false;
	public static bool bFrankenpigPreviewed = false;
	public static bool bFrankenpigzillaPreviewed = false;
	public static bool bFatPigPreviewed = false;
	public static bool bBlobCookPreviewed = false;
	public static bool bBlueJelloPreviewed = false;
	public static bool bBreadPreviewed = false;
	public static bool bVelvetCupcakePreviewed = false;
	public static bool bSmallCupcakePreviewed = false;

	// Results of the last battle, set by the battle
	public static int m_iBestWordScore = 0;
	public static string m_szBestWord = null;
	public static int m_nRoundsPlayed = 0;
	public static int m_iNumRoundsUnderPar = 0;
	public static float m_fPlayerEndHealth = 0f;
	public static bool b_lastTile = false;
	public static bool m_bAttackComplete = true;

	static SaveGameData()
	{
		ResetScores();
	}

	/// <summary>
	/// No level scored and no dungeon beaten.
	/// </summary>
	public static void ResetScores()
	{
		LevelScores = new List<int>(new int[m_nLevelScoreSlots]);
		DungeonScores = new Dictionary<string, int>();
		DungeonScores.Add("halloween2015", -1);
		DungeonScores.Add("stuffed2016", -1);
	}
}
