/*
 * Drives the level-intro panel on the front-end map. ShowScreen reads the level number from the
 * pressed button, then fills the panel with the round time, best score, stars, high scores and a
 * picture of each enemy in the level's first wave. Enemies whose preview bonus is still unclaimed
 * get a coin and a tap-me label. IsEnemyNew reads and can set per-enemy preview flags in
 * SaveGameData, and GetEnemyTexture turns enemy names into sprite names. The three
 * EnemyNInfoScreenGo handlers claim a pending bonus, hide its coins and open the enemy info
 * screen; they read the level data that ShowScreen stores, so ShowScreen must run first, while
 * ExitLevelIntro plays the intro animation backwards before hiding the panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The level number and mode flags live on FrontEndUI and PersistentData; the only per-level state
/// this component keeps itself is lvlInfo.
/// </summary>
public class LevelIntro : MonoBehaviour
{
    /// <summary>
    /// Root panel of the intro; ShowScreen activates it and ExitLevelIntroGo deactivates it once
    /// the reverse animation has had its time.
    /// </summary>
    public UIPanel pan_LevelIntro;
    /// <summary>
    /// Full and empty star sprites form three pairs by position; ShowScreen sets the two sprites of
    /// each position to opposite states when it knows the star count or finds no score.
    /// </summary>
    public UISprite s_FullStar1;
    public UISprite s_FullStar2;
    public UISprite s_FullStar3;
    public UISprite s_EmptyStar1;
    public UISprite s_EmptyStar2;
    public UISprite s_EmptyStar3;
    public UILabel IntroLevelLabel;
    public Transform BestScoreTransform;
    public UILabel BestScoreString;
    /// <summary>
    /// Sprites whose spriteName is filled from GetEnemyTexture; the Enemy1 to Enemy5 objects below
    /// are the slots that get shown or hidden around them.
    /// </summary>
    public UISprite sprite_IntroEnemy1;
    public UISprite sprite_IntroEnemy2;
    public UISprite sprite_IntroEnemy3;
    public UISprite sprite_IntroEnemy4;
    public UISprite sprite_IntroEnemy5;

    /// <summary>
    /// Round time text and clock icon, both hidden for levels below 3.
    /// </summary>
    public UILabel LevelRoundTime;
    public UISprite ClockSprite;
    /// <summary>
    /// Enemy slots by layout: a single enemy uses slot 2, two enemies use slots 4 and 5, three
    /// enemies use slots 1, 2 and 3.
    /// </summary>
    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;
    public GameObject Enemy4;
    public GameObject Enemy5;
    /// <summary>
    /// Carries the Animation with the LevelIntroAnimation clip, played forward on show and backward
    /// on exit.
    /// </summary>
    public Transform IntroTransform;
    public EnemyInfoScreen enemyInfoScreen;

    /// <summary>
    /// Holds the chosen level number (iIntroLevelNumber) and the InLevelIntro, InMap and
    /// InEnemyInfo mode flags that this class switches.
    /// </summary>
    public FrontEndUI frontEnd;
    public UIAtlas DummyAtlas;
    public UIAtlas World_1_Character_Atlas;
    public UIAtlas World_2_Character_Atlas;
    public UIAtlas World_3_Character_Atlas;
    public UIAtlas World_4_Character_Atlas;
    public UIAtlas World_5_Character_Atlas;
    public UIAtlas World_6_Character_Atlas;

    public GameObject FacebookProfiles;
    public GameObject FacebookLogin;

    /// <summary>
    /// High-score list, started for the level only when a Facebook profile id is known.
    /// </summary>
    public HighScoresList li;

    public GameObject FacebookLoginCoinBonus;
    /// <summary>
    /// Coin markers for unclaimed preview bonuses, numbered like the enemy slots, so coinBonus_N
    /// sits with EnemyN.
    /// </summary>
    public GameObject coinBonus_1;
    public GameObject coinBonus_2;
    public GameObject coinBonus_3;
    public GameObject coinBonus_4;
    public GameObject coinBonus_5;

    /// <summary>
    /// Tap-me labels, one per layout: _1 for one enemy, _2a for two, _3a for three; each is shown
    /// only for the first enemy of its layout.
    /// </summary>
    public GameObject newScroodleLabel_1;
    public GameObject newScroodleLabel_2a;
    public GameObject newScroodleLabel_3a;

    /// <summary>
    /// Its Facebook setup for the intro runs on every ShowScreen call.
    /// </summary>
    public FacebookRemote m_facebookRemote;

    /// <summary>
    /// May be unassigned; ExitLevelIntroGo checks it for null before playing the exit sound.
    /// </summary>
    public SFXPlayer sfxPlayer;
    /// <summary>
    /// Level data of the level on show, set in ShowScreen and read by the three info handlers; if a
    /// handler runs before any ShowScreen call, it dereferences null.
    /// </summary>
    private LevelInfo lvlInfo;


    /// <summary>
    /// Takes the pressed map button or a child of it. Order matters: the level number is resolved
    /// first because the clock, high scores, title, level data and best score all use it; slots,
    /// coins and labels are reset before the layout turns on only what this level needs; stars come
    /// last and are skipped if no LevelButton is found.
    /// </summary>
    public void ShowScreen(GameObject ButtonObj)
    {
        Debug.Log("[High Scores] Show Screen.");

        NGUITools.SetActive(pan_LevelIntro.gameObject, true);
        m_facebookRemote.SetupFacebookLevelIntro();

        // Speed is put back to 1 because ExitLevelIntroGo leaves it at -1; without this, every
        // opening after the first exit would play the intro backwards.
        IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].speed = 1;
        IntroTransform.GetComponent<Animation>().Play("LevelIntroAnimation");

        //Set this for whatever info button gets pushed
        frontEnd.iIntroLevelNumber = frontEnd.GetNumberedInfoOfButton(ButtonObj).info;
        // Also stored in PersistentData because IsEnemyNew compares PersistentData.iCurrentLevel,
        // not the front-end field, against the highest completed level.
        PersistentData.iCurrentLevel = frontEnd.iIntroLevelNumber;

        // Levels 0, 1 and 2 show no round time; from level 3 on, for example level 5, the label
        // shows PersistentData.LevelRoundTime(5) as text.
        if (frontEnd.iIntroLevelNumber < 3)
        {
            NGUITools.SetActive(ClockSprite.gameObject, false);
            NGUITools.SetActive(LevelRoundTime.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(ClockSprite.gameObject, true);
            NGUITools.SetActive(LevelRoundTime.gameObject, true);
            LevelRoundTime.text = PersistentData.LevelRoundTime(frontEnd.iIntroLevelNumber).ToString();
        }


        // The list starts only if it is assigned, Facebook is logged in and the profile id is
        // neither null nor empty; logged in without an id just logs a message, and not logged in
        // does nothing. The li check uses Unity's object truth test, which is false for null or
        // destroyed objects.
        if (li && Facebook.Unity.FB.IsLoggedIn && WordGameSocial.myProfile != null && WordGameSocial.myProfile.id != null && WordGameSocial.myProfile.id != string.Empty)
        {
            Debug.Log("[High Scores] Level Info attempting to show high scores list.");

            // ShowForLevel runs as a coroutine, so the list fills in over later frames while the
            // rest of the panel is set up in this call.
            StartCoroutine(li.ShowForLevel(frontEnd.iIntroLevelNumber));
        }
        else if (li && Facebook.Unity.FB.IsLoggedIn)
        {
            Debug.Log("[High Scores] High scores list cannot be shown even though Facebook logged in.. (WordGameSocial.myProfile.id == null or empty");
        }

        IntroLevelLabel.text = "LEVEL " + frontEnd.iIntroLevelNumber.ToString();

        // Level data is loaded on first use so that GetWorldInfo below has data to read.
        if (!LevelLibrary.IsLoaded())
            LevelLibrary.Initialize();

        // Every slot is hidden first so that a layout left from a previously shown level never
        // stays visible.
        NGUITools.SetActive(Enemy1, false);
        NGUITools.SetActive(Enemy2, false);
        NGUITools.SetActive(Enemy3, false);
        NGUITools.SetActive(Enemy4, false);
        NGUITools.SetActive(Enemy5, false);

        // associate the level intro with a given world's level info
        int nWorldNumber = 0; // Will be able to change later
        // World 0 is used every time; the level number indexes that world's levels list directly,
        // so it must be a valid index there.
        lvlInfo = LevelLibrary.GetWorldInfo(nWorldNumber).levels[frontEnd.iIntroLevelNumber];

        // Coins and tap-me labels are cleared for the same reason before the layout picks which to
        // show.
        NGUITools.SetActive(coinBonus_1, false);
        NGUITools.SetActive(coinBonus_2, false);
        NGUITools.SetActive(coinBonus_3, false);
        NGUITools.SetActive(coinBonus_4, false);
        NGUITools.SetActive(coinBonus_5, false);

        TurnOffScroodleTapMeLabels();

        // Enemy pictures appear only when the level has at most one wave; with several waves every
        // slot stays hidden. The first wave is read here, so the level is expected to have at
        // least one.
        if (lvlInfo.waves.Count <= 1)
        {
            // IsEnemyNew returning false means the enemy's preview bonus is still open, which
            // shows a coin and, for the first enemy, the tap-me label. Passing false leaves the
            // saved flags alone, so opening the panel never claims a bonus.
            if (lvlInfo.waves[0].enemies.Count == 1)
            {

                NGUITools.SetActive(Enemy2.gameObject, true);
                // The sprite name comes from GetEnemyTexture; a name missing there yields an empty
                // sprite name.
                sprite_IntroEnemy2.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[0].name);
                if (!IsEnemyNew(lvlInfo.waves[0].enemies[0].name, false))
                {
                    NGUITools.SetActive(coinBonus_2, true);
                    NGUITools.SetActive(newScroodleLabel_1, true);
                }
            }
            else if (lvlInfo.waves[0].enemies.Count == 2)
            {
                // Two enemies go in slots 4 and 5, with coins 4 and 5 and label _2a on the first.
                NGUITools.SetActive(Enemy4.gameObject, true);
                NGUITools.SetActive(Enemy5.gameObject, true);
                sprite_IntroEnemy4.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[0].name);
                sprite_IntroEnemy5.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[1].name);
                if (!IsEnemyNew(lvlInfo.waves[0].enemies[0].name, false))
                {
                    NGUITools.SetActive(coinBonus_4, true);
                    NGUITools.SetActive(newScroodleLabel_2a, true);
                }
                if (!IsEnemyNew(lvlInfo.waves[0].enemies[1].name, false))
                {
                    NGUITools.SetActive(coinBonus_5, true);
                }

            }
            else if (lvlInfo.waves[0].enemies.Count == 3)
            {
                // Three enemies fill slots 1 to 3. Example: wave [pig, pig, bat] on an uncompleted
                // level with neither enemy previewed shows coins 1, 2 and 3, because the shared
                // pig flag is checked separately for each slot. A single wave with four or more
                // enemies matches no branch and shows no slots.
                NGUITools.SetActive(Enemy1.gameObject, true);
                NGUITools.SetActive(Enemy2.gameObject, true);
                NGUITools.SetActive(Enemy3.gameObject, true);
                sprite_IntroEnemy1.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[0].name);
                sprite_IntroEnemy2.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[1].name);
                sprite_IntroEnemy3.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[2].name);
                if (!IsEnemyNew(lvlInfo.waves[0].enemies[0].name, false))
                {
                    NGUITools.SetActive(coinBonus_1, true);
                    NGUITools.SetActive(newScroodleLabel_3a, true);
                }
                if (!IsEnemyNew(lvlInfo.waves[0].enemies[1].name, false))
                {
                    NGUITools.SetActive(coinBonus_2, true);
                }
                if (!IsEnemyNew(lvlInfo.waves[0].enemies[2].name, false))
                {
                    NGUITools.SetActive(coinBonus_3, true);
                }
            }
        }
        else
        {
            NGUITools.SetActive(Enemy1, false);
        }

        // display stars appropriately
        int nBestScore = SaveGameData.LevelScores[frontEnd.iIntroLevelNumber];
        // A best score of zero or below means the level has no score yet: the best-score row is
        // hidden and all three stars start empty. A positive score is shown with the "n0" format,
        // for example 12345 becomes "12,345" under an English culture, and the stars are left to
        // the button's star count below.
        if (nBestScore <= 0)
        {
            NGUITools.SetActive(BestScoreTransform.gameObject, false);
            NGUITools.SetActive(s_EmptyStar1.gameObject, true);
            NGUITools.SetActive(s_EmptyStar2.gameObject, true);
            NGUITools.SetActive(s_EmptyStar3.gameObject, true);
            NGUITools.SetActive(s_FullStar1.gameObject, false);
            NGUITools.SetActive(s_FullStar2.gameObject, false);
            NGUITools.SetActive(s_FullStar3.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(BestScoreTransform.gameObject, true);
            BestScoreString.text = nBestScore.ToString("n0");
        }

        // The star count is taken from a LevelButton on the pressed object or, failing that, on
        // its direct parent, which covers a press landing on a child of the button.
        LevelButton lb = ButtonObj.gameObject.GetComponent<LevelButton>();

        if (lb == null)
        {
            lb = ButtonObj.transform.parent.gameObject.GetComponent<LevelButton>();
        }
        // Without a LevelButton the method returns here; everything except the stars is already
        // set by this point.
        if (!lb)
        {
            Debug.Log("[High Scores] Couldn't locate level button. Aborting stars.");
            return;
        }
        // A count from 1 to 3 fills that many stars from the left. Any other count, such as 0,
        // changes nothing: after a score of zero the stars stay empty, and after a positive score
        // they keep whatever states an earlier ShowScreen call left.
        if (lb.iStars == 1)
        {
            NGUITools.SetActive(s_EmptyStar1.gameObject, false);
            NGUITools.SetActive(s_EmptyStar2.gameObject, true);
            NGUITools.SetActive(s_EmptyStar3.gameObject, true);
            NGUITools.SetActive(s_FullStar1.gameObject, true);
            NGUITools.SetActive(s_FullStar2.gameObject, false);
            NGUITools.SetActive(s_FullStar3.gameObject, false);
        }
        else if (lb.iStars == 2)
        {
            NGUITools.SetActive(s_EmptyStar1.gameObject, false);
            NGUITools.SetActive(s_EmptyStar2.gameObject, false);
            NGUITools.SetActive(s_EmptyStar3.gameObject, true);
            NGUITools.SetActive(s_FullStar1.gameObject, true);
            NGUITools.SetActive(s_FullStar2.gameObject, true);
            NGUITools.SetActive(s_FullStar3.gameObject, false);
        }
        else if (lb.iStars == 3)
        {
            NGUITools.SetActive(s_EmptyStar1.gameObject, false);
            NGUITools.SetActive(s_EmptyStar2.gameObject, false);
            NGUITools.SetActive(s_EmptyStar3.gameObject, false);
            NGUITools.SetActive(s_FullStar1.gameObject, true);
            NGUITools.SetActive(s_FullStar2.gameObject, true);
            NGUITools.SetActive(s_FullStar3.gameObject, true);
        }
    }

    /// <summary>
    /// Returns false only when an enemy's preview bonus is still open: the current level is above
    /// the highest completed level, the name is one listed below, and its SaveGameData preview flag
    /// is unset. Every other case returns true. With bMakeNoLongerNew true, an open bonus is
    /// claimed by setting the flag, and the call still returns false so the caller knows this call
    /// claimed it. Example: on a new level with bPigPreviewed unset, "pig" with true returns false
    /// and sets the flag; the next call returns true.
    /// </summary>
    public bool IsEnemyNew(string EnemyName, bool bMakeNoLongerNew)
    {
        // Replaying a completed level, for example level 4 when iMaxLevelCompleted is 6, never
        // offers a bonus and never touches the flags.
        if (PersistentData.iCurrentLevel <= SaveGameData.iMaxLevelCompleted)
        {
            return true;
        }


        // Each branch repeats the same pattern on its own flag; names are compared as exact,
        // case-sensitive strings against the enemy names in the level data.
        if (EnemyName == "slug")
        {
            if (SaveGameData.bSlugPreviewed)
            {
                return true;
            }
            else
            {
                // The flag is set only on request, so ShowScreen's checks with false can run any
                // number of times without claiming anything.
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSlugPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "lightningbolt")
        {
            if (SaveGameData.bLightningBoltPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bLightningBoltPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "blob")
        {
            if (SaveGameData.bBlobPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBlobPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "healer")
        {
            if (SaveGameData.bHealerPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bHealerPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "magicmirror")
        {
            if (SaveGameData.bMagicMirrorPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bMagicMirrorPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "bat")
        {
            if (SaveGameData.bBatPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBatPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "octopus")
        {
            if (SaveGameData.bOctopusPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bOctopusPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "basic")
        {
            if (SaveGameData.bBasicPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBasicPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "clock")
        {
            if (SaveGameData.bClockPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bClockPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "multieye")
        {
            if (SaveGameData.bMultieyePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bMultieyePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "tentacle")
        {
            if (SaveGameData.bTentaclePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bTentaclePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "pig")
        {
            if (SaveGameData.bPigPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bPigPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "grimreaper")
        {
            if (SaveGameData.bGrimReaperPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bGrimReaperPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "vampire")
        {
            if (SaveGameData.bVampirePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bVampirePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "spikeyshell")
        {
            if (SaveGameData.bSpikeyShellPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSpikeyShellPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "ghost")
        {
            if (SaveGameData.bGhostPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bGhostPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "ghost_red")
        {
            if (SaveGameData.bGhostRedPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bGhostRedPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "ghost_green")
        {
            if (SaveGameData.bGhostGreenPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bGhostGreenPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "ghost_queen")
        {
            if (SaveGameData.bGhostQueenPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bGhostQueenPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "wolf")
        {
            if (SaveGameData.bWolfPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bWolfPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "strongeraser")
        {
            if (SaveGameData.bStrongEraserPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bStrongEraserPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "smarteraser")
        {
            if (SaveGameData.bSmartEraserPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSmartEraserPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "stapler")
        {
            if (SaveGameData.bStaplerPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bStaplerPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "rolodex")
        {
            if (SaveGameData.bRolodexPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bRolodexPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "frog")
        {
            if (SaveGameData.bFrogPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bFrogPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "jiggler")
        {
            if (SaveGameData.bJigglerPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bJigglerPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "strongcupcake")
        {
            if (SaveGameData.bStrongCupcakePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bStrongCupcakePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "smartcupcake")
        {
            if (SaveGameData.bSmartCupcakePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSmartCupcakePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "baker")
        {
            if (SaveGameData.bBakerPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBakerPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "jigpire")
        {
            if (SaveGameData.bJigpirePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bJigpirePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "superfairy")
        {
            if (SaveGameData.bSuperFairyPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSuperFairyPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "superoctopus")
        {
            if (SaveGameData.bSuperOctopusPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSuperOctopusPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "superblinker")
        {
            if (SaveGameData.bSuperBlinkerPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSuperBlinkerPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "fastreaper")
        {
            if (SaveGameData.bFastReaperPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bFastReaperPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "notecard")
        {
            if (SaveGameData.bNoteCardPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bNoteCardPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "postit_yellow")
        {
            if (SaveGameData.bPostItYellowPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bPostItYellowPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "postit_green")
        {
            if (SaveGameData.bPostItGreenPreviewed)
            {

                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bPostItGreenPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "superclock")
        {
            if (SaveGameData.bSuperClockPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSuperClockPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "letterreaper")
        {
            if (SaveGameData.bLetterReaperPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bLetterReaperPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "gigapinkers")
        {
            if (SaveGameData.bGigaPinkersPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bGigaPinkersPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "atom")
        {
            if (SaveGameData.bAtomPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bAtomPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "hasteclock")
        {
            if (SaveGameData.bHasteClockPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bHasteClockPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "supertentacle")
        {
            if (SaveGameData.bSuperTentaclePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSuperTentaclePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "frankenpig")
        {
            if (SaveGameData.bFrankenpigPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bFrankenpigPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "bat_orange")
        {
            if (SaveGameData.bBatOrangePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBatOrangePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "frankenpigzilla")
        {
            if (SaveGameData.bFrankenpigzillaPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bFrankenpigzillaPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "blob_chef")
        {
            // Here the flag name doesn't follow the enemy name, as with blue_jiggler and
            // bBlueJelloPreviewed further down, so a rename must change the string and its flag
            // together.
            if (SaveGameData.bBlobCookPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBlobCookPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "cupcake_velvet")
        {
            if (SaveGameData.bVelvetCupcakePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bVelvetCupcakePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "bread")
        {
            if (SaveGameData.bBreadPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBreadPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "smallcupcake")
        {
            if (SaveGameData.bSmallCupcakePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bSmallCupcakePreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "blue_jiggler")
        {
            if (SaveGameData.bBlueJelloPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bBlueJelloPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "fat_pig")
        {
            if (SaveGameData.bFatPigPreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bFatPigPreviewed = true;
                }
                return false;
            }
        }
        else if (EnemyName == "vampire_orange")
        {
            if (SaveGameData.bVampireOrangePreviewed)
            {
                return true;
            }
            else
            {
                if (bMakeNoLongerNew)
                {
                    SaveGameData.bVampireOrangePreviewed = true;
                }
                return false;
            }
        }
        else
        {
            // A name with no branch, including any enemy present in level data but absent from
            // this chain, never offers a bonus.
            return true;
        }
    }

    /// <summary>
    /// Maps a level-data enemy name to the sprite name put on the intro sprites; each name matches
    /// at most one branch, so the order of checks has no effect. Sprite names follow no single
    /// pattern (endings _256, _256x256 and _256_256, and some names unlike the enemy name), so each
    /// must match its atlas entry exactly.
    /// </summary>
    public string GetEnemyTexture(string EnemyName)
    {
        if (EnemyName == "slug")
        {
            return "enemy_slug_256x256";
        }
        if (EnemyName == "lightningbolt")
        {
            return "enemy_lightningbolt_256x256";
        }
        if (EnemyName == "superfairy")
        {
            return "enemy_superhealer_256x256";
        }
        if (EnemyName == "blob")
        {
            return "enemy_blob_256x256";
        }
        if (EnemyName == "superoctopus")
        {
            return "enemy_superoctopus_256x256";
        }
        if (EnemyName == "multieye")
        {
            return "enemy_multiey_256x256";
        }
        if (EnemyName == "superblinker")
        {
            return "enemy_supermulti-eye_256x256";
        }
        if (EnemyName == "healer")
        {
            return "enemy_fairy_256x256";
        }
        if (EnemyName == "magicmirror")
        {
            return "enemy_magicmirror_256x256";
        }
        if (EnemyName == "bat")
        {
            return "enemy_bat_256x256";
        }
        if (EnemyName == "octopus")
        {
            return "enemy_octopus_256x256";
        }
        if (EnemyName == "clock")
        {
            return "enemy_clock_256x256";
        }
        if (EnemyName == "superclock")
        {
            return "enemy_superclock_256x256";
        }
        if (EnemyName == "tentacle")
        {
            return "enemy_tentacle_256x256";
        }
        if (EnemyName == "supertentacle")
        {
            return "enemy_tentacleblue_256x256";
        }
        if (EnemyName == "pig")
        {
            return "enemy_pig_256x256";
        }
        if (EnemyName == "grimreaper")
        {
            return "enemy_grimreaper_256x256";
        }
        if (EnemyName == "fastreaper")
        {
            return "enemy_fastreaper_256x256";
        }
        if (EnemyName == "letterreaper")
        {
            return "enemy_letterreaper_256x256";
        }
        if (EnemyName == "vampire")
        {
            return "enemy_vampire_256x256";
        }
        if (EnemyName == "spikeyshell")
        {
            return "enemy_spikeyshell_256x256";
        }
        if (EnemyName == "ghost")
        {
            return "enemy_ghost_256x256";
        }
        if (EnemyName == "ghost_red")
        {
            return "enemy_ghostred_256x256";
        }
        if (EnemyName == "ghost_green")
        {
            return "enemy_ghostgreen_256x256";
        }
        if (EnemyName == "ghost_queen")
        {
            return "enemy_ghostqueen_256x256";
        }
        if (EnemyName == "wolf")
        {
            return "enemy_bigbadwolf_256x256";
        }
        if (EnemyName == "lettereraser")
        {
            return "enemy_eraser_256x256";
        }
        if (EnemyName == "stapler")
        {
            return "enemy_stapler_256x256";
        }
        if (EnemyName == "rolodex")
        {
            return "enemy_rolodex_256x256";
        }
        if (EnemyName == "frog")
        {
            return "enemy_frogprince_256x256";
        }
        if (EnemyName == "jiggler")
        {
            return "enemy_jello_256x256";
        }
        if (EnemyName == "strongcupcake")
        {
            return "enemy_cupcake_blue_256x256";
        }
        if (EnemyName == "smartcupcake")
        {
            return "enemy_cupcake_green_256x256";
        }
        if (EnemyName == "baker")
        {
            return "enemy_chef_256x256";
        }
        if (EnemyName == "jigpire")
        {
            return "enemy_jigpire_256x256";
        }
        if (EnemyName == "postit_green")
        {
            return "enemy_postitgreen_256x256";
        }
        if (EnemyName == "postit_yellow")
        {
            return "enemy_postityellow_256x256";
        }
        if (EnemyName == "notecard")
        {
            return "enemy_notecard_256x256";
        }
        if (EnemyName == "strongeraser")
        {
            return "enemy_profred_256";
        }
        if (EnemyName == "basic")
        {
            return "enemy_purpler_256";
        }
        if (EnemyName == "smarteraser")
        {
            return "enemy_orangie_256";
        }
        if (EnemyName == "atom")
        {
            return "enemy_atom_256";
        }
        if (EnemyName == "gigapinkers")
        {
            return "enemy_gigapinkers_256";
        }
        if (EnemyName == "hasteclock")
        {
            return "enemy_hasteclock_256";
        }
        if (EnemyName == "frankenpig")
        {
            return "Frankenpig_256_256";
        }
        if (EnemyName == "frankenpigzilla")
        {
            return "character_frankenpigzilla_256x256";
        }
        if (EnemyName == "vampire_orange")
        {
            return "enemy_vampire_orange_256_256";
        }
        if (EnemyName == "bat_orange")
        {
            return "enemy_bat_orange_256_256";
        }
        if (EnemyName == "blob_chef")
        {
            return "enemy_blob_chef_256x256";
        }
        if (EnemyName == "cupcake_velvet")
        {
            return "enemy_cupcake_velvet_256x256";
        }
        if (EnemyName == "bread")
        {
            return "Bread";
        }
        if (EnemyName == "smallcupcake")
        {
            return "enemy_cupcake_small_256x256";
        }
        if (EnemyName == "blue_jiggler")
        {
            return "enemy_jello_blue_256x256";
        }
        if (EnemyName == "fat_pig")
        {
            return "enemy_fat_pig_256x256";
        }
        else
        {
            // Every earlier branch returns, so only an unlisted name reaches this empty result.
            return string.Empty;
        }
    }

    /// <summary>
    /// Handler for enemy index 0, which sits in slot 1 with three enemies and in slot 4 with two,
    /// so both coins 1 and 4 are hidden. The preview flag belongs to the enemy name, so later slots
    /// showing the same enemy lose their coins too. Example: for wave [pig, pig, bat], tapping slot
    /// 1 hides coins 1 and 2 but leaves coin 3 for the bat.
    /// </summary>
    public void Enemy1InfoScreenGo()
    {
        // The mode flags move the front end from the intro to the enemy info screen before that
        // screen opens.
        frontEnd.InEnemyInfo = true;
        frontEnd.InLevelIntro = false;

        // Passing true sets the preview flag, so a second tap on the same enemy returns true and
        // grants no second reward.
        if (!IsEnemyNew(lvlInfo.waves[0].enemies[0].name, true))
        {
            NGUITools.SetActive(coinBonus_1, false);
            NGUITools.SetActive(coinBonus_4, false);
            TurnOffScroodleTapMeLabels();

            frontEnd.ActivateCoinRewardCongrats();

            //second enemy could be the same so lets turn off one too
            if (lvlInfo.waves[0].enemies.Count > 1 && lvlInfo.waves[0].enemies[0].name == lvlInfo.waves[0].enemies[1].name)
            {
                NGUITools.SetActive(coinBonus_2, false);
                NGUITools.SetActive(coinBonus_5, false);
            }
            //third enemy could be the same so lets turn off one too
            if (lvlInfo.waves[0].enemies.Count > 2 && lvlInfo.waves[0].enemies[0].name == lvlInfo.waves[0].enemies[2].name)
            {
                NGUITools.SetActive(coinBonus_3, false);

            }
        }
        // Saving comes after the check, so a preview flag set just now is written before the info
        // screen opens.
        SaveSystem.SaveGame();
        // The info screen opens with index 0 and the current level data whether or not a bonus was
        // claimed.
        enemyInfoScreen.MonsterInfoPressed(0, lvlInfo);
    }
    /// <summary>
    /// Handler for the middle position: the second enemy (slot 2 with three enemies, slot 5 with
    /// two) or the only enemy of a single-enemy wave, which also sits in slot 2.
    /// </summary>
    public void Enemy2InfoScreenGo()
    {
        frontEnd.InEnemyInfo = true;
        frontEnd.InLevelIntro = false;

        // With two or more enemies it claims index 1 and hides coins 2 and 5; with one enemy it
        // claims index 0 and hides coin 2, the only coin that layout uses.
        if (lvlInfo.waves[0].enemies.Count > 1)
        {
            if (!IsEnemyNew(lvlInfo.waves[0].enemies[1].name, true))
            {
                NGUITools.SetActive(coinBonus_2, false);
                NGUITools.SetActive(coinBonus_5, false);
                TurnOffScroodleTapMeLabels();

                frontEnd.ActivateCoinRewardCongrats();

                //first enemy could be the same so lets turn off one too
                if (lvlInfo.waves[0].enemies[1].name == lvlInfo.waves[0].enemies[0].name)
                {
                    // An identical enemy at index 0 shares the flag just set, so its coin goes as
                    // well, 1 or 4 depending on the layout.
                    NGUITools.SetActive(coinBonus_1, false);
                    NGUITools.SetActive(coinBonus_4, false);
                }
                //third enemy could be the same so lets turn off one too
                if (lvlInfo.waves[0].enemies.Count > 2 && lvlInfo.waves[0].enemies[1].name == lvlInfo.waves[0].enemies[2].name)
                {
                    NGUITools.SetActive(coinBonus_3, false);

                }
            }
        }
        else
        {
            if (!IsEnemyNew(lvlInfo.waves[0].enemies[0].name, true))
            {
                NGUITools.SetActive(coinBonus_2, false);
                TurnOffScroodleTapMeLabels();

                frontEnd.ActivateCoinRewardCongrats();
            }
        }
        // Opens the info screen with index 1 and the current level data whether or not a bonus was
        // claimed.
        enemyInfoScreen.MonsterInfoPressed(1, lvlInfo);
    }
    /// <summary>
    /// Handler for slot 3, which only the three-enemy layout shows; it reads index 2 with no count
    /// check, so wave 0 must hold at least three enemies when this runs.
    /// </summary>
    public void Enemy3InfoScreenGo()
    {
        frontEnd.InEnemyInfo = true;
        frontEnd.InLevelIntro = false;

        if (!IsEnemyNew(lvlInfo.waves[0].enemies[2].name, true))
        {
            NGUITools.SetActive(coinBonus_3, false);
            TurnOffScroodleTapMeLabels();

            frontEnd.ActivateCoinRewardCongrats();
            // Earlier slots showing the same enemy share its flag, so their coins are hidden too;
            // only coins 1 and 2 are checked because slots 4 and 5 are not part of this layout.
            if (lvlInfo.waves[0].enemies[2].name == lvlInfo.waves[0].enemies[0].name)
            {
                NGUITools.SetActive(coinBonus_1, false);

            }
            if (lvlInfo.waves[0].enemies[2].name == lvlInfo.waves[0].enemies[1].name)
            {
                NGUITools.SetActive(coinBonus_2, false);

            }
        }
        enemyInfoScreen.MonsterInfoPressed(2, lvlInfo);
    }



    /// <summary>
    /// Entry point for the exit button; the work runs as a coroutine so the panel stays up while
    /// the reverse animation plays.
    /// </summary>
    public void ExitLevelIntro()
    {
        StartCoroutine(ExitLevelIntroGo());
    }
    public IEnumerator ExitLevelIntroGo()
    {
        if (sfxPlayer != null)
            sfxPlayer.PlayNamedSound("Exit", 0.8f, false);
        // The mode flags switch back to the map at once, before the animation has finished.
        frontEnd.InLevelIntro = false;
        frontEnd.InMap = true;
        // Speed -1 with time set to the clip length plays the intro from its last frame back
        // toward its first; ShowScreen later restores the speed to 1.
        IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].speed = -1;
        IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].time = IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].length;
        IntroTransform.GetComponent<Animation>().Play("LevelIntroAnimation");

        // The panel is deactivated only after this wait, so the reversed animation stays visible
        // until it ends.
        yield return new WaitForSeconds(IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].time);
        NGUITools.SetActive(pan_LevelIntro.gameObject, false);
    }
    /// <summary>
    /// Hides the tap-me labels of all three layouts; ShowScreen calls it before choosing a layout,
    /// and each info handler calls it once a bonus is claimed.
    /// </summary>
    public void TurnOffScroodleTapMeLabels()
    {
        NGUITools.SetActive(newScroodleLabel_1, false);
        NGUITools.SetActive(newScroodleLabel_2a, false);
        NGUITools.SetActive(newScroodleLabel_3a, false);
    }
}
