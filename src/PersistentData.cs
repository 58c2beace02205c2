/*
 * Holds the game's process-wide progress and tuning values as static fields, and moves player
 * progress between memory and a binary stream. The static constructor calls Reset, so the first
 * use of the type puts both these fields and a large set of SaveGameData fields back to new-game
 * values. GetMaxHealth and LevelRoundTime derive stats from the character flags in SaveGameData
 * plus an RPG bonus, and LevelRoundTime also caches its answer in maxTurnTime. Save and Load share
 * one fixed field order. Load takes a format version and skips blocks that older files lack, so
 * the two methods must change together.
 */
using System;
using UnityEngine;

public static class PersistentData
{
    /// <summary>
    /// Of the fields declared in this class, Save writes only XP, best word, rounds played, the two
    /// stats, player level and the life timestamp. The prices, tutorial flags, world thresholds and
    /// ad counters here start from these initializers on every run.
    /// </summary>
    public static bool bIsPurchaseDoneYet = false;
    public static bool bTriedToReplay = false;
    public static int iCurrentLevel = 1;
    public static int iBuyStrongEraserPrice = 300;
    public static int iBuySmartEraserPrice = 200;
    public static bool bProfileCreated = false;
    public static int iLifeRefillCoinPrice = 100;
    public static int iLifeReflCoinPrice = 100;
    public static int iUnlockWorldCoinPrice = 100;
    public static int iBuyHealthPrice = 80;
    public static int iBuyFiveShufflesPrice = 100;
    public static int iBuyTenShufflesPrice = 180;
    /// <summary>
    /// Reset starts SaveGameData.iLives at 2, one below this value.
    /// </summary>
    public static int iMaxLives = 3;
    /// <summary>
    /// Stored as an 8-byte Int64 by Save and Load, and set back to 0 by Reset.
    /// </summary>
    public static long m_LifeTimeStamp = 0L;
    /// <summary>
    /// These tutorial flags start as true and are neither reset nor saved by this class.
    /// </summary>
    public static bool bInitialTutorialCompleted = true;
    public static bool bTutorialPart1Complete = true;
    public static bool bTutorialPart2Complete = true;
    public static bool bTutorialPart3Complete = true;
    public static int m_nPlayerLevel = 0;
    public static float m_fXP = 0.0f;
    /// <summary>
    /// Reset leaves this untouched, so a reset keeps the previous best word until it is overwritten
    /// or loaded.
    /// </summary>
    public static string m_szBestWord = "NULL";
    public static int m_nTotalRoundsPlayed = 0;
    /// <summary>
    /// Static field initializers run in textual order before the static constructor body. This
    /// GetMaxHealth result is therefore replaced by Reset's fixed 35 before any caller can read it.
    /// </summary>
    public static float m_fStat_MaxHealth = GetMaxHealth();
    public static float m_fStat_Attack = 1.0f;
    /// <summary>
    /// Holds the last value computed by LevelRoundTime. It keeps 40 only until the first call.
    /// </summary>
    public static float maxTurnTime = 40.0f;
    /// <summary>
    /// The star thresholds rise with each world: 30, 80, 135, 190, 255 and 320.
    /// </summary>
    public static int m_nWorld2StarsForUnlock = 30;
    public static int m_nWorld3StarsForUnlock = 80;
    public static int m_nWorld4StarsForUnlock = 135;
    public static int m_nWorld5StarsForUnlock = 190;
    public static int m_nWorld6StarsForUnlock = 255;
    public static int m_nWorld7StarsForUnlock = 320;
    public static bool bLevelWasJustUnlocked = false;
    public static int nLevelPlayCount = 0;
    public static int nPlaysPerAd = 2;
    public static string szPostAdLevel = "NewFrontEnd";
    /// <summary>
    /// Starts null and is not touched by Reset, Save or Load.
    /// </summary>
    public static LevelInfo currentLevelInfo = null;

    /// <summary>
    /// Runs once, before the first access to any static member and after every field initializer.
    /// As a result, Reset's values replace initializers such as iCurrentLevel and
    /// m_fStat_MaxHealth.
    /// </summary>
    static PersistentData()
    {
        Reset();
    }

    /// <summary>
    /// Returns a character base plus SaveGameData.iHealthRPGStat. For example, with only the strong
    /// flag set and a stat of 5, the result is 30 + 5 = 35.
    /// </summary>
    public static float GetMaxHealth()
    {
        // The flags are tested in the order basic, strong, smart. If more than one is set, the
        // first match wins, so basic outranks the others here.
        if (SaveGameData.bBasicPlayerEquipped)
        {
            return (25.0f + SaveGameData.iHealthRPGStat);
        }
        else if (SaveGameData.bStrongPlayerEquipped)
        {
            return (30.0f + SaveGameData.iHealthRPGStat);
        }
        else if (SaveGameData.bSmartPlayerEquipped)
        {
            return (20.0f + SaveGameData.iHealthRPGStat);
        }
        else
        {
            // Reached when none of the three flags is set, for example when only
            // bScaryPlayerEquipped is true. It uses the same 25 base as basic.
            return (25.0f + SaveGameData.iHealthRPGStat);
        }
    }

    /// <summary>
    /// Picks a base turn time from the level band and the equipped character, adds
    /// SaveGameData.iTimeRPGStat, stores the sum in maxTurnTime and returns it. Every call
    /// overwrites maxTurnTime as a side effect.
    /// </summary>
    public static float LevelRoundTime(int CurrentLevel)
    {
        // The band edges are inclusive: 7, 20, 40 and 60. Level 0 and negative levels also fall in
        // this first band.
        if (CurrentLevel <= 7)
        {
            // Here strong is tested before smart and basic, which is the reverse of GetMaxHealth's
            // priority. If several flags are set, the two methods can therefore pick different
            // characters.
            if (SaveGameData.bStrongPlayerEquipped)
            {
                PersistentData.maxTurnTime = (30.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bSmartPlayerEquipped)
            {
                PersistentData.maxTurnTime = (120.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bBasicPlayerEquipped)
            {
                PersistentData.maxTurnTime = (60.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else
            {
                // If no known flag is set, the basic time for the band is used.
                PersistentData.maxTurnTime = (60.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }

        }
        else if (CurrentLevel <= 20)
        {
            if (SaveGameData.bStrongPlayerEquipped)
            {
                PersistentData.maxTurnTime = (25.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bSmartPlayerEquipped)
            {
                PersistentData.maxTurnTime = (100.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bBasicPlayerEquipped)
            {
                PersistentData.maxTurnTime = (50.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else
            {
                PersistentData.maxTurnTime = (50.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
        }
        else if (CurrentLevel <= 40)
        {
            // For example, at level 25 with the smart flag set and iTimeRPGStat 10, this band
            // gives 90 + 10 = 100 seconds.
            if (SaveGameData.bStrongPlayerEquipped)
            {
                PersistentData.maxTurnTime = (23.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bSmartPlayerEquipped)
            {
                PersistentData.maxTurnTime = (90.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bBasicPlayerEquipped)
            {
                PersistentData.maxTurnTime = (45.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else
            {
                PersistentData.maxTurnTime = (45.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
        }
        else if (CurrentLevel <= 60)
        {
            if (SaveGameData.bStrongPlayerEquipped)
            {
                PersistentData.maxTurnTime = (20.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bSmartPlayerEquipped)
            {
                PersistentData.maxTurnTime = (80.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bBasicPlayerEquipped)
            {
                PersistentData.maxTurnTime = (40.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else
            {
                PersistentData.maxTurnTime = (40.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
        }
        else if (CurrentLevel > 60)
        {
            // In the last band the bases drop to 17, 70 and 35 seconds for strong, smart and
            // basic.
            if (SaveGameData.bStrongPlayerEquipped)
            {
                PersistentData.maxTurnTime = (17.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bSmartPlayerEquipped)
            {
                PersistentData.maxTurnTime = (70.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else if (SaveGameData.bBasicPlayerEquipped)
            {
                PersistentData.maxTurnTime = (35.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
            else
            {
                PersistentData.maxTurnTime = (35.0f + SaveGameData.iTimeRPGStat);
                return PersistentData.maxTurnTime;
            }
        }
        else
        {
            return PersistentData.maxTurnTime = (45.0f + SaveGameData.iTimeRPGStat);
        }


    }

    /// <summary>
    /// Puts progress back to a new game. It writes a few fields of this class and many SaveGameData
    /// fields, but it does not write the prices, tutorial flags, best word or currentLevelInfo.
    /// </summary>
    public static void Reset()
    {
        PersistentData.iCurrentLevel = 1;
        UnityEngine.Debug.Log("Persistant Data Reset!");
        PersistentData.m_fXP = 0.0f;
        PersistentData.m_nTotalRoundsPlayed = 0;
        // Set to a fixed 35 rather than GetMaxHealth(), which would return 25 after the flags
        // below are set.
        PersistentData.m_fStat_MaxHealth = 35;
        PersistentData.m_fStat_Attack = 1;
        PersistentData.m_nPlayerLevel = 0;

        bTriedToReplay = false;
        bIsPurchaseDoneYet = false;
        PersistentData.bProfileCreated = false;
        SaveGameData.iMaxLevelCompleted = 0;
        SaveGameData.iLastLevelPlayed = 1;
        // Score tables are handed to SaveGameData.ResetScores instead of being cleared field by
        // field here.
        SaveGameData.ResetScores();
        SaveGameData.m_nStarsEarned = 0;
        SaveGameData.m_nKeys = 0;
        // A new game starts with 2 lives, which is fewer than iMaxLives.
        SaveGameData.iLives = 2;
        PersistentData.m_LifeTimeStamp = 0L;
        SaveGameData.iCoinBonusesGiven = 0;
        SaveGameData.m_nMaxWorldUnlocked = 1;
        SaveGameData.bSuperOctopusPreviewed = false;
        SaveGameData.bSuperBlinkerPreviewed = false;
        SaveGameData.bSuperFairyPreviewed = false;
        SaveGameData.bSuperClockPreviewed = false;
        SaveGameData.bFastReaperPreviewed = false;
        SaveGameData.bLetterReaperPreviewed = false;
        SaveGameData.bNoteCardPreviewed = false;
        SaveGameData.bPostItYellowPreviewed = false;
        SaveGameData.bPostItGreenPreviewed = false;
        SaveGameData.bSuperTentaclePreviewed = false;
        SaveGameData.bJigpirePreviewed = false;
        SaveGameData.bSlugPreviewed = false;
        SaveGameData.bLightningBoltPreviewed = false;
        SaveGameData.bBlobPreviewed = false;
        SaveGameData.bHealerPreviewed = false;
        SaveGameData.bMagicMirrorPreviewed = false;
        SaveGameData.bBatPreviewed = false;
        SaveGameData.bOctopusPreviewed = false;
        SaveGameData.bBasicPreviewed = false;
        SaveGameData.bClockPreviewed = false;
        SaveGameData.bMultieyePreviewed = false;
        SaveGameData.bTentaclePreviewed = false;
        SaveGameData.bPigPreviewed = false;
        SaveGameData.bGrimReaperPreviewed = false;
        SaveGameData.bVampirePreviewed = false;
        SaveGameData.bSpikeyShellPreviewed = false;
        SaveGameData.bGhostPreviewed = false;
        SaveGameData.bGhostRedPreviewed = false;
        SaveGameData.bGhostGreenPreviewed = false;
        SaveGameData.bGhostQueenPreviewed = false;
        SaveGameData.bWolfPreviewed = false;
        SaveGameData.bStrongEraserPreviewed = false;
        SaveGameData.bSmartEraserPreviewed = false;
        SaveGameData.bStaplerPreviewed = false;
        SaveGameData.bRolodexPreviewed = false;
        SaveGameData.bFrogPreviewed = false;
        SaveGameData.bJigglerPreviewed = false;
        SaveGameData.bStrongCupcakePreviewed = false;
        SaveGameData.bSmartCupcakePreviewed = false;
        // bPlayAdOnce sits among the preview flags. It is reset, saved and loaded along with them.
        SaveGameData.bPlayAdOnce = false;
        SaveGameData.bBakerPreviewed = false;
        SaveGameData.bGigaPinkersPreviewed = false;
        SaveGameData.bAtomPreviewed = false;
        SaveGameData.bHasteClockPreviewed = false;
        SaveGameData.bVampireOrangePreviewed = false;
        SaveGameData.bBatOrangePreviewed = false;
        SaveGameData.bFrankenpigPreviewed = false;
        SaveGameData.bFrankenpigzillaPreviewed = false;
        SaveGameData.bFatPigPreviewed = false;
        SaveGameData.bBlobCookPreviewed = false;
        SaveGameData.bBlueJelloPreviewed = false;
        SaveGameData.bBreadPreviewed = false;
        SaveGameData.bVelvetCupcakePreviewed = false;
        SaveGameData.bSmallCupcakePreviewed = false;
        // With both RPG stats at 0 and only the basic flag set, GetMaxHealth returns 25.
        // LevelRoundTime then returns the basic table, for example 60 for levels up to 7.
        SaveGameData.iTimeRPGStat = 0;
        SaveGameData.iHealthRPGStat = 0;
        SaveGameData.bSmartPlayerUnlocked = false;
        SaveGameData.bStrongPlayerUnlocked = false;
        // After reset, basic is the only equipped flag that is true.
        SaveGameData.bBasicPlayerEquipped = true;
        SaveGameData.bStrongPlayerEquipped = false;
        SaveGameData.bSmartPlayerEquipped = false;
        SaveGameData.bScaryPlayerUnlocked = false;
        SaveGameData.bScaryPlayerEquipped = false;
        SaveGameData.b_Pow_Double_Complete = false;
        SaveGameData.b_Pow_Health_Complete = false;
        SaveGameData.b_Pow_Poison_Complete = false;
        SaveGameData.b_Pow_Drain_Complete = false;
        SaveGameData.b_Pow_Freeze_Complete = false;
        SaveGameData.b_Powerup_Slot_2_Unlocked = false;
        SaveGameData.b_Powerup_Slot_3_Unlocked = false;
        // A new game starts with 5 shuffles.
        SaveGameData.iShuffles = 5;
        SaveGameData.m_nScroodlesErased = 0;
        SaveGameData.m_nPowerHealUsed = 0;
        SaveGameData.m_nPowerFreezeUsed = 0;
        SaveGameData.m_nPowerDrainUsed = 0;
        SaveGameData.m_nPowerDoubleUsed = 0;
    }

    /// <summary>
    /// Writes the newest layout in a fixed order. Each int takes 4 bytes, each float 4, the long 8,
    /// each bool 1, and strings are length-prefixed. No version number is written here, so the
    /// nVersion that Load receives must come from its caller.
    /// </summary>
    public static void Save(System.IO.BinaryWriter bw)
    {
        // Write the score
        bw.Write(m_fXP);
        // BinaryWriter throws ArgumentNullException for a null string, so m_szBestWord and
        // m_szFacebookID must be non-null when saving.
        bw.Write(m_szBestWord);
        bw.Write(m_nTotalRoundsPlayed);
        bw.Write(m_fStat_MaxHealth);
        bw.Write(m_fStat_Attack);
        bw.Write(m_nPlayerLevel);

        bw.Write(SaveGameData.iMaxLevelCompleted);
        bw.Write(SaveGameData.m_nMaxWorldUnlocked);
        bw.Write(SaveGameData.iLastLevelPlayed);
        bw.Write(SaveGameData.m_nKeys);
        bw.Write(SaveGameData.m_nStarsEarned);
        bw.Write(SaveGameData.iLives);

        bw.Write(SaveGameData.iCoinBonusesGiven);
        bw.Write(m_LifeTimeStamp);
        bw.Write(SaveGameData.iShuffles);
        bw.Write(SaveGameData.iTimeRPGStat);
        bw.Write(SaveGameData.iHealthRPGStat);

        // The preview flags follow their own order, which differs from Reset's. Load reads them in
        // exactly this sequence, so inserting or moving one here shifts every later field unless
        // Load changes the same way.
        bw.Write(SaveGameData.bSuperOctopusPreviewed);
        bw.Write(SaveGameData.bSuperBlinkerPreviewed);
        bw.Write(SaveGameData.bSuperFairyPreviewed);
        bw.Write(SaveGameData.bJigpirePreviewed);
        bw.Write(SaveGameData.bSlugPreviewed);
        bw.Write(SaveGameData.bLightningBoltPreviewed);
        bw.Write(SaveGameData.bBlobPreviewed);
        bw.Write(SaveGameData.bHealerPreviewed);
        bw.Write(SaveGameData.bMagicMirrorPreviewed);
        bw.Write(SaveGameData.bBatPreviewed);
        bw.Write(SaveGameData.bOctopusPreviewed);
        bw.Write(SaveGameData.bBasicPreviewed);
        bw.Write(SaveGameData.bClockPreviewed);
        bw.Write(SaveGameData.bMultieyePreviewed);
        bw.Write(SaveGameData.bTentaclePreviewed);
        bw.Write(SaveGameData.bPigPreviewed);
        bw.Write(SaveGameData.bGrimReaperPreviewed);
        bw.Write(SaveGameData.bVampirePreviewed);
        bw.Write(SaveGameData.bSpikeyShellPreviewed);
        bw.Write(SaveGameData.bGhostPreviewed);
        bw.Write(SaveGameData.bGhostRedPreviewed);
        bw.Write(SaveGameData.bGhostGreenPreviewed);
        bw.Write(SaveGameData.bGhostQueenPreviewed);
        bw.Write(SaveGameData.bSuperClockPreviewed);
        bw.Write(SaveGameData.bFastReaperPreviewed);
        bw.Write(SaveGameData.bLetterReaperPreviewed);
        bw.Write(SaveGameData.bNoteCardPreviewed);
        bw.Write(SaveGameData.bPostItYellowPreviewed);
        bw.Write(SaveGameData.bPostItGreenPreviewed);
        bw.Write(SaveGameData.bSuperTentaclePreviewed);
        bw.Write(SaveGameData.bWolfPreviewed);
        bw.Write(SaveGameData.bStrongEraserPreviewed);
        bw.Write(SaveGameData.bSmartEraserPreviewed);
        bw.Write(SaveGameData.bStaplerPreviewed);
        bw.Write(SaveGameData.bRolodexPreviewed);
        bw.Write(SaveGameData.bFrogPreviewed);
        bw.Write(SaveGameData.bJigglerPreviewed);
        bw.Write(SaveGameData.bStrongCupcakePreviewed);
        bw.Write(SaveGameData.bSmartCupcakePreviewed);
        // These three flags are always written, but Load reads them only for version 13 and later.
        bw.Write(SaveGameData.bGigaPinkersPreviewed);
        bw.Write(SaveGameData.bAtomPreviewed);
        bw.Write(SaveGameData.bHasteClockPreviewed);
        // This flag comes after the version-13 flags, so Load's version-11 check for it follows
        // the version-13 block.
        bw.Write(SaveGameData.bPlayAdOnce);
        bw.Write(SaveGameData.bBakerPreviewed);
        bw.Write(SaveGameData.bStrongPlayerUnlocked);
        bw.Write(SaveGameData.bSmartPlayerUnlocked);
        bw.Write(SaveGameData.bBasicPlayerEquipped);
        bw.Write(SaveGameData.bStrongPlayerEquipped);
        bw.Write(SaveGameData.bSmartPlayerEquipped);
        // The scary-character flags and the next four preview flags make up the block that Load
        // reads only from version 15.
        bw.Write(SaveGameData.bScaryPlayerUnlocked);
        bw.Write(SaveGameData.bScaryPlayerEquipped);
        bw.Write(SaveGameData.bVampireOrangePreviewed);
        bw.Write(SaveGameData.bBatOrangePreviewed);
        bw.Write(SaveGameData.bFrankenpigPreviewed);
        bw.Write(SaveGameData.bFrankenpigzillaPreviewed);
        // Written unconditionally after the character block. Load reads it for every version.
        bw.Write(SaveGameData.m_szFacebookID);
        bw.Write(SaveGameData.m_nScroodlesErased);
        bw.Write(SaveGameData.m_nPowerDoubleUsed);
        bw.Write(SaveGameData.m_nPowerFreezeUsed);
        bw.Write(SaveGameData.m_nPowerHealUsed);
        bw.Write(SaveGameData.m_nPowerDrainUsed);
        // These six flags come last and form Load's version-16 block.
        bw.Write(SaveGameData.bFatPigPreviewed);
        bw.Write(SaveGameData.bBlobCookPreviewed);
        bw.Write(SaveGameData.bBlueJelloPreviewed);
        bw.Write(SaveGameData.bBreadPreviewed);
        bw.Write(SaveGameData.bVelvetCupcakePreviewed);
        bw.Write(SaveGameData.bSmallCupcakePreviewed);

        // Write the level scores
        bw.Write(SaveGameData.LevelScores.Count);
        // The level scores are written as a count followed by each entry in list order.
        for (int i = 0; i < SaveGameData.LevelScores.Count; i++)
        {
            bw.Write(SaveGameData.LevelScores[i]);
        }

        // The dungeon scores are written as a count followed by key/value pairs. Load reads each
        // pair as a string and an Int32.
        bw.Write(SaveGameData.DungeonScores.Count);
        foreach (string key in SaveGameData.DungeonScores.Keys)
        {
            bw.Write(key);
            bw.Write(SaveGameData.DungeonScores[key]);
        }

    } // End Save

    /// <summary>
    /// Reads fields in Save's order. Blocks added in later formats are read only when nVersion is
    /// high enough, and any field not read keeps its value from before the call. A stream shorter
    /// than the expected layout makes BinaryReader throw EndOfStreamException partway through,
    /// which leaves the fields already assigned in place.
    /// </summary>
    public static void Load(System.IO.BinaryReader br, int nVersion)
    {
        // Read the score
        m_fXP = br.ReadSingle();
        m_szBestWord = br.ReadString();
        m_nTotalRoundsPlayed = br.ReadInt32();
        m_fStat_MaxHealth = br.ReadSingle();
        m_fStat_Attack = br.ReadSingle();
        m_nPlayerLevel = br.ReadInt32();

        // These reads must match Save's grouping exactly, including the life timestamp read as
        // Int64 between two Int32 fields.
        SaveGameData.iMaxLevelCompleted = br.ReadInt32();
        SaveGameData.m_nMaxWorldUnlocked = br.ReadInt32();
        SaveGameData.iLastLevelPlayed = br.ReadInt32();
        SaveGameData.m_nKeys = br.ReadInt32();
        SaveGameData.m_nStarsEarned = br.ReadInt32();
        SaveGameData.iLives = br.ReadInt32();
        SaveGameData.iCoinBonusesGiven = br.ReadInt32();
        m_LifeTimeStamp = br.ReadInt64();
        SaveGameData.iShuffles = br.ReadInt32();
        SaveGameData.iTimeRPGStat = br.ReadInt32();
        SaveGameData.iHealthRPGStat = br.ReadInt32();

        SaveGameData.bSuperOctopusPreviewed = br.ReadBoolean();
        SaveGameData.bSuperBlinkerPreviewed = br.ReadBoolean();
        SaveGameData.bSuperFairyPreviewed = br.ReadBoolean();
        SaveGameData.bJigpirePreviewed = br.ReadBoolean();
        SaveGameData.bSlugPreviewed = br.ReadBoolean();
        SaveGameData.bLightningBoltPreviewed = br.ReadBoolean();
        SaveGameData.bBlobPreviewed = br.ReadBoolean();
        SaveGameData.bHealerPreviewed = br.ReadBoolean();
        SaveGameData.bMagicMirrorPreviewed = br.ReadBoolean();
        SaveGameData.bBatPreviewed = br.ReadBoolean();
        SaveGameData.bOctopusPreviewed = br.ReadBoolean();
        SaveGameData.bBasicPreviewed = br.ReadBoolean();
        SaveGameData.bClockPreviewed = br.ReadBoolean();
        SaveGameData.bMultieyePreviewed = br.ReadBoolean();
        SaveGameData.bTentaclePreviewed = br.ReadBoolean();
        SaveGameData.bPigPreviewed = br.ReadBoolean();
        SaveGameData.bGrimReaperPreviewed = br.ReadBoolean();
        SaveGameData.bVampirePreviewed = br.ReadBoolean();
        SaveGameData.bSpikeyShellPreviewed = br.ReadBoolean();
        SaveGameData.bGhostPreviewed = br.ReadBoolean();
        SaveGameData.bGhostRedPreviewed = br.ReadBoolean();
        SaveGameData.bGhostGreenPreviewed = br.ReadBoolean();
        SaveGameData.bGhostQueenPreviewed = br.ReadBoolean();
        SaveGameData.bSuperClockPreviewed = br.ReadBoolean();
        SaveGameData.bFastReaperPreviewed = br.ReadBoolean();
        SaveGameData.bLetterReaperPreviewed = br.ReadBoolean();
        SaveGameData.bNoteCardPreviewed = br.ReadBoolean();
        SaveGameData.bPostItYellowPreviewed = br.ReadBoolean();
        SaveGameData.bPostItGreenPreviewed = br.ReadBoolean();
        SaveGameData.bSuperTentaclePreviewed = br.ReadBoolean();
        SaveGameData.bWolfPreviewed = br.ReadBoolean();
        SaveGameData.bStrongEraserPreviewed = br.ReadBoolean();
        SaveGameData.bSmartEraserPreviewed = br.ReadBoolean();
        SaveGameData.bStaplerPreviewed = br.ReadBoolean();
        SaveGameData.bRolodexPreviewed = br.ReadBoolean();
        SaveGameData.bFrogPreviewed = br.ReadBoolean();
        SaveGameData.bJigglerPreviewed = br.ReadBoolean();
        SaveGameData.bStrongCupcakePreviewed = br.ReadBoolean();
        SaveGameData.bSmartCupcakePreviewed = br.ReadBoolean();
        // For example, with nVersion 14 Load reads these three flags, then bPlayAdOnce, then the
        // baker flag. It skips the version-15 block, reads the string and the five counters, skips
        // the version-16 block, and then reads the level scores and dungeon scores.
        if (nVersion >= 13)
        {
            SaveGameData.bGigaPinkersPreviewed = br.ReadBoolean();
            SaveGameData.bAtomPreviewed = br.ReadBoolean();
            SaveGameData.bHasteClockPreviewed= br.ReadBoolean();
        }
        if (nVersion >= 11)
        {
            SaveGameData.bPlayAdOnce = br.ReadBoolean();
        }
        // The baker flag is read for every version, so older files must also contain it at this
        // position.
        SaveGameData.bBakerPreviewed = br.ReadBoolean();

        SaveGameData.bStrongPlayerUnlocked = br.ReadBoolean();
        SaveGameData.bSmartPlayerUnlocked = br.ReadBoolean();
        SaveGameData.bBasicPlayerEquipped = br.ReadBoolean();
        SaveGameData.bStrongPlayerEquipped = br.ReadBoolean();
        SaveGameData.bSmartPlayerEquipped = br.ReadBoolean();
        // Files older than version 15 have no scary-character flags. Those flags keep whatever
        // values they held before Load.
        if (nVersion >= 15)
        {
            SaveGameData.bScaryPlayerUnlocked = br.ReadBoolean();
            SaveGameData.bScaryPlayerEquipped = br.ReadBoolean();
            SaveGameData.bVampireOrangePreviewed = br.ReadBoolean();
            SaveGameData.bBatOrangePreviewed = br.ReadBoolean();
            SaveGameData.bFrankenpigPreviewed = br.ReadBoolean();
            SaveGameData.bFrankenpigzillaPreviewed = br.ReadBoolean();
        }
        
        SaveGameData.m_szFacebookID = br.ReadString();

        // The erased count and the four power-use counters exist only from version 11. They come
        // after the string, which matches Save.
        if (nVersion >= 11)
        {
            SaveGameData.m_nScroodlesErased = br.ReadInt32();
            SaveGameData.m_nPowerDoubleUsed = br.ReadInt32();
            SaveGameData.m_nPowerFreezeUsed = br.ReadInt32();
            SaveGameData.m_nPowerHealUsed = br.ReadInt32();
            SaveGameData.m_nPowerDrainUsed = br.ReadInt32();
        }

        // Files older than version 16 end their flags before this block. These six flags keep
        // their prior values.
        if (nVersion >= 16)
        {
            SaveGameData.bFatPigPreviewed = br.ReadBoolean();
            SaveGameData.bBlobCookPreviewed = br.ReadBoolean();
            SaveGameData.bBlueJelloPreviewed = br.ReadBoolean();
            SaveGameData.bBreadPreviewed = br.ReadBoolean();
            SaveGameData.bVelvetCupcakePreviewed = br.ReadBoolean();
            SaveGameData.bSmallCupcakePreviewed = br.ReadBoolean();
        }

        // Read the number of scores
        int count = br.ReadInt32();
        SaveGameData.LevelScores.Capacity = count;
        // A count over the slots only logs a warning. Loading still goes on and reads that many scores.
        if (count > SaveGameData.m_nLevelScoreSlots)
        {
            UnityEngine.Debug.LogWarning("LoadGame: Number of levels to be read is " + count.ToString() + " which is incorrect!");
        }

        for (int i = 0; i < count; i++)
        {
            SaveGameData.LevelScores[i] = br.ReadInt32();
            // A score above 100000 is kept as read. The only effect is a logged warning naming the
            // value and the level index.
            if (SaveGameData.LevelScores[i] > 100000)
            {
                UnityEngine.Debug.LogWarning("LoadGame: Saved score " + SaveGameData.LevelScores[i] + " for level " + i + " does not look right.");
            }
        }

        // Files older than version 14 contain no dungeon section, so nothing is read after the
        // level scores.
        if (nVersion >= 14)
        {
            // Load dungeon scores
            int dungCount = br.ReadInt32();
            for (int i = 0; i < dungCount; i++)
            {
                string key = br.ReadString();
                int value = br.ReadInt32();
                // A pair whose key is not already present is still read, which keeps the stream
                // position correct, but its value is dropped. No new keys are added, so only
                // entries that exist before loading can change.
                if (SaveGameData.DungeonScores.ContainsKey(key))
                {
                    SaveGameData.DungeonScores[key] = value;
                }
            }
        }
    } // End Load

}
