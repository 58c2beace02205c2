/*
 * Drives the end-of-battle screens. On a loss it shows the fail, lives and coin panels. On a win
 * it scores the battle, stores best scores and reveals the report card in timed steps.
 * vShowAARScreen is the entry point: it records the level and starts the AARGo coroutine, whose
 * final score is the sum of best-word, health and turn parts, turned into a 0–3 fractional star
 * value by StarsForScorePartial. Scene changes go through TurnOnLoadScreen and
 * ShouldShowAdThisTime, which can route through an "Ad" scene first. The health-purchase, congrats
 * and out-of-lives methods switch battleController state flags and share BoughtHealth and
 * bOutofLives so that TurnOffCongratsScreen knows what to restore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

// AAR Manager
// Presents an AAR (After Action Report) screen
// If victory it shows stars, Best Word, turns played and Health
// If defeated it shows the fail panel
// bool member is used to check for victory or defeat (true for Victory, false for defeat)
// Give the Manager references to anything you want turned on/off/changed in the Inspector

[AddComponentMenu("WGB Example Project/AARManager")]
// The manager class itself
// Can change variables like health
// Can show AAR
public class AARManager : MonoBehaviour {

    // Some variables to hold panel, UI and object references
    public UIPanel pan_BuyCoins;
    public UIPanel pan_coinbar;
    public UIPanel pan_Fail;
    public UIPanel pan_Lives;
    public UIPanel pan_Gameplay;
    public UIPanel pan_ReportCard;
    public UIPanel pan_Congrats;
    public GameObject pan_Congrats_Button;
    public UILabel BestWordLabel;
    public UILabel TurnNumberLabel;
    public UILabel HealthLabel;
    public UILabel OverallLabel;
    public UILabel winText;
    public UILabel RoundsWavesLabel;
    public Transform Buttons;
    public SFXPlayer sfxPlayer;
    public BattleController battleController;
    public GameObject Stars;
    public Player player;
    public Coins coinScript;
    public UIPanel Pan_GetLives; // the panel which shows the get lives screen
    public GameObject Pausebutton;
    public GameObject LoadScreen;
    public UILabel HintText;
    public UILabel CongratsTitleText;
	public UILabel CongratsBodyText;
	public UILabel CongratsButtonText;
    public UISprite CongratsSprite;
    public FacebookRemote m_facebookRemote;

    /// <summary>
    /// Set by CalculateFinalScore inside AARGo on a win and read by DoScoreCounting and
    /// DoStarsCounting, so those must run only after it has been computed.
    /// </summary>
    private int iFinalScore;
    private int iAARstep;

    public TextDatabase textDatabase;

    // tells us if we've dinged the stars
    private bool StarDingedA, StarDingedB, StarDingedC;

    public Animator m_NormalAnimator;
    public Animator m_SmartAnimator;
    public Animator m_StrongAnimator;
    public Animator m_ScaryAnimator;

    public UITexture Wizard;

    private int iDisplayScore = -1000;

    /// <summary>
    /// Filled by DoStarsCounting from the children of Stars; it must hold exactly three entries for
    /// the count-up to run.
    /// </summary>
    private StarFill[] starFills;

    // are we out of lives?
    private bool m_bPlayerWon;
    /// <summary>
    /// Copied from SaveGameData.iLastLevelPlayed when the AAR opens; used as the index into
    /// LevelScores and for the star thresholds.
    /// </summary>
    private int iLevel;
    /// <summary>
    /// Set by OutOfLives and consumed by TurnOffCongratsScreen, which then opens the get-lives
    /// panel and clears it.
    /// </summary>
    private bool bOutofLives;
    /// <summary>
    /// Set by CongratsHealth so that closing the congrats panel returns to gameplay instead of
    /// hiding the Wizard; cleared on every close.
    /// </summary>
    private bool BoughtHealth;
    /// <summary>
    /// When true, TurnOffCongratsScreen unpauses the battle and resets it to false.
    /// </summary>
    public bool bBoughtShuffles;

    // calculate the stars you earned based on your final score

    public static int StarsForScore(int score, int nLevel)
    {
        // Floors the fractional value, so 2.7 stars counts as 2.
        float scorePartial = StarsForScorePartial(score, nLevel);

        return (int)Mathf.Floor(scorePartial);
    }

    /// <summary>
    /// Maps a score onto a continuous 0–3 star value using three thresholds. The defaults are
    /// 80000/90000/100000, replaced by the level's scoreForStars from world 0 when that level
    /// exists. Example with the defaults: 95000 gives 2 + 5000/10000 = 2.5, and 85000 gives 1.5.
    /// </summary>
    public static float StarsForScorePartial(int score, int nLevel)
    {
        // Negative scores are clamped to 0, so the result is never negative.
        if(score < 0) {
            score = 0;
        }
        float starScore = 100000;
        float starScoreTwo = 90000;
        float starScoreOne = 80000;

        // Only world 0 is consulted; if the library isn't loaded or nLevel is past its level
        // count, the defaults stay in effect.
        if(LevelLibrary.IsLoaded())
        {
            WorldInfo world = LevelLibrary.GetWorldInfo(0);

            if(world.levels.Count > nLevel) {
                // scoreForStars is read in order as the one-, two- and three-star thresholds.
                starScoreOne = world.levels[nLevel].scoreForStars[0];
                starScoreTwo = world.levels[nLevel].scoreForStars[1];
                starScore = world.levels[nLevel].scoreForStars[2];
            }
        }

        // Checked from the highest threshold down, so anything at or above the three-star mark
        // returns exactly 3.
        if(score >= starScore) {
            return 3f;
        } else if (score >= starScoreTwo) {
            return 2f + ((score - starScoreTwo) / (starScore - starScoreTwo));
        }else if (score >= starScoreOne) {
            return 1f + ((score - starScoreOne) / (starScoreTwo - starScoreOne));
        } else if (starScoreOne == 0) {
            return 0f;
        }

        // Below the one-star threshold the result is a plain fraction of it, e.g. 40000 against
        // 80000 gives 0.5.
        return ((score / starScoreOne));
    }

    // light up the stars for a given score
    private void ApplyStars(int score, int nLevel)
    {	
		if(Stars) {
            float scorePartial = StarsForScorePartial(score, nLevel);
			StarFill[] _stars = Stars.GetComponentsInChildren<StarFill>();

			// Does nothing unless exactly three StarFill children are found.
			if(_stars.Length == 3) {
				if (scorePartial > 0) {
					if (scorePartial < 1) {
						_stars[0].SetFill(scorePartial);
					} else {
						_stars[0].SetFill(1f);
						if (!StarDingedA) {
							StarDingedA = true;
						}
					}
				} else {
					_stars[0].SetFill(0f);
				}
				
				if (scorePartial > 1) {
					if (scorePartial < 2) {
						_stars[1].SetFill(scorePartial - 1);
					} else {
						_stars[1].SetFill(1f);
						if (!StarDingedB) {
							StarDingedB = true;
						}
					}
				} else {
					_stars[1].SetFill(0f);
				}
				
				if (scorePartial > 2) {
					if (scorePartial < 3) {
						_stars[2].SetFill(scorePartial - 2);
					} else {
						_stars[2].SetFill(1f);
						if (!StarDingedC) {
							StarDingedC = true;
						}
					}
				} else {
					_stars[2].SetFill(0f);
				}
			}
		}
    }

    /// <summary>
    /// Entry point for the report. A win first gives one life back through LivesController, then
    /// both outcomes hand off to the AARGo coroutine.
    /// </summary>
    public void vShowAARScreen(bool bPlayerWon)
    {
        iLevel = SaveGameData.iLastLevelPlayed;
        m_bPlayerWon = bPlayerWon;

        NGUITools.SetActive(Pausebutton, false);

        if(bPlayerWon == true)
        {
            LivesController.AddOneLifeBack();
            StartCoroutine(AARGo(true));
        }
        else
        {
            StartCoroutine(AARGo(false));
        }
    }

    // Calculate bonuses for your score
    // Amount of Victory bonuses
    // Mostly the Best Word Bonus
    private int GetBestWordScore()
    {
        // Turns the best-word value into bonus points with a stepped table, then multiplies by
        // 100. Values of 4 or less, including 0, give 100; 5 gives 300; 17 gives 1500; 18 jumps to
        // 2000; 21 or more caps at 2300.
        int score = 0;
        if (SaveGameData.m_iBestWordScore <= 4)
        {
            score += 1;
        }
        else if (SaveGameData.m_iBestWordScore == 5)
        {
            score += 3;
        }
        else if (SaveGameData.m_iBestWordScore == 6)
        {
            score += 4;
        }
        else if (SaveGameData.m_iBestWordScore == 7)
        {
            score += 5;
        }
        else if (SaveGameData.m_iBestWordScore == 8)
        {
            score += 6;
        }
        else if (SaveGameData.m_iBestWordScore == 9)
        {
            score += 7;
        }
        else if (SaveGameData.m_iBestWordScore == 10)
        {
            score += 8;
        }
        else if (SaveGameData.m_iBestWordScore == 11)
        {
            score += 9;
        }
        else if (SaveGameData.m_iBestWordScore == 12)
        {
            score += 10;
        }
        else if (SaveGameData.m_iBestWordScore == 13)
        {
            score += 11;
        }
        else if (SaveGameData.m_iBestWordScore == 14)
        {
            score += 12;
        }
        else if (SaveGameData.m_iBestWordScore == 15)
        {
            score += 13;
        }
        else if (SaveGameData.m_iBestWordScore == 16)
        {
            score += 14;
        }
        else if (SaveGameData.m_iBestWordScore == 17)
        {
            score += 15;
        }
        else if (SaveGameData.m_iBestWordScore == 18)
        {
            score += 20;
        }
        else if (SaveGameData.m_iBestWordScore == 19)
        {
            score += 21;
        }
        else if (SaveGameData.m_iBestWordScore == 20)
        {
            score += 22;
        }
        else if (SaveGameData.m_iBestWordScore >= 21)
        {
            score += 23;
        }     
        
        return score * 100;
    }

    /// <summary>
    /// Returns end health as a fraction of max health. The strong character subtracts 5 from both
    /// values and the smart character adds 5 to both. Example with max 100 and end 50: strong gives
    /// 45/95 ≈ 0.47, smart gives 55/105 ≈ 0.52, and the others give 0.5.
    /// </summary>
    private float GetHealthLeft() {
        Debug.Log("Health Remaining = " + SaveGameData.m_fPlayerEndHealth);
        Debug.Log("Max Health = " + PersistentData.GetMaxHealth());

        if (SaveGameData.bStrongPlayerEquipped)
        {
            return ((SaveGameData.m_fPlayerEndHealth - 5f) / (PersistentData.GetMaxHealth() - 5f));
        }
        else if (SaveGameData.bSmartPlayerEquipped)
        {
            return ((SaveGameData.m_fPlayerEndHealth + 5f) / (PersistentData.GetMaxHealth() + 5f));
        }

        return (SaveGameData.m_fPlayerEndHealth / PersistentData.GetMaxHealth());
    }

    private int GetHealthScore() {
        int score = 0;
        // Truncates to a whole percent before multiplying by 10, so 0.476 becomes 47 and then 470.
        score = (int)(GetHealthLeft() * 100) * 10;

        // An exact-equality check; full health adds 500, so a full-health finish scores 1500.
        if (SaveGameData.m_fPlayerEndHealth == PersistentData.GetMaxHealth()) {
            score += 500;
        }

        Debug.Log("Health Score Calculation = " + score);

        return score;
    }

    private int GetTurnScore() {
        // The base is twice (1000 + rounds under par), e.g. 3 under par gives 2006. Finishing in
        // 1, 2 or 3 rounds adds 1000, 800 or 600; any other round count adds nothing.
        int score = (1000 + SaveGameData.m_iNumRoundsUnderPar) * 2;

        if (SaveGameData.m_nRoundsPlayed == 3) {
            score += 600;
        } else if (SaveGameData.m_nRoundsPlayed == 2) {
            score += 800;
        } else if (SaveGameData.m_nRoundsPlayed == 1) {
            score += 1000;
        }

        if (battleController != null && battleController.isDungeon()) {
            // currentWave is treated as the wave in progress, so reaching wave 4 counts 3
            // completed waves, worth 6000.
            int wavesCompleted = battleController.m_BattleInfo.currentWave - 1;
            int dungeonScore = wavesCompleted * 2000;
            score += dungeonScore;
        }

        return score;
    }

    /// <summary>
    /// Sums the three parts. Example: best word 7 gives 500, 80% health gives 800, and 2 rounds
    /// with none under par gives 2800, for a total of 4100.
    /// </summary>
    private int CalculateFinalScore() {
        int score = 0;
        score += GetBestWordScore();
        score += GetHealthScore();
        score += GetTurnScore();
        return score;
    }

    /// <summary>
    /// Counts the score label up from 0 to iFinalScore over 2 seconds when a LerpScoreCount is
    /// attached, otherwise writes the number directly. The counting sound plays for the same 2
    /// seconds and then fades out.
    /// </summary>
    private IEnumerator DoScoreCounting() {
        NGUITools.SetActive(OverallLabel.gameObject, true);

        LerpScoreCount scoreCounter = OverallLabel.gameObject.GetComponent<LerpScoreCount>();
        if(scoreCounter) {
            scoreCounter.SetImmediate(0);
            scoreCounter.Set(iFinalScore, 2f);
        }else {
            OverallLabel.text = iFinalScore.ToString();
        }

        sfxPlayer.StartScoreCount();
        yield return new WaitForSeconds(2f);
        sfxPlayer.StartFade("ScoreCount", SFXPlayer.Fade.Out, 0.01f, 0.5f);
    }

    /// <summary>
    /// Empties all three stars, then calls GradualFill on them in order, so the stars fill one
    /// after another without skipping or overfilling.
    /// </summary>
    private void DoStarsCounting() {
        if(Stars) {
            starFills = Stars.GetComponentsInChildren<StarFill>();
        }else {
            Debug.LogError("Stars object not present when counting stars!");
            return;
        }

        float maxStar = AARManager.StarsForScorePartial(iFinalScore, iLevel);
        // One full star's step, 1.5/2.25 ≈ 0.667. The second GradualFill argument scales it by the
        // partial amount, and the third steps through 0, _gap and 2·_gap for stars one to three.
        float _gap = 1.5f / 2.25f;

        if(starFills.Length != 3) {
            Debug.LogError("Number of stars is incorrect during stars counting! Current count is: "+starFills.Length);
            return;
        }

        foreach (StarFill _star in starFills) {
            _star.SetFill(0f);
        }

        // Don't overfill! And don't skip stars!
        if (maxStar <= 1) {
            // This branch also covers a value of 0, which gives the first star a zero target.
            starFills[0].GradualFill(maxStar, _gap, 0f, "StarFill_1", sfxPlayer);
        } else if (maxStar > 1 && maxStar <= 2) {
            starFills[0].GradualFill(1f, _gap, 0f, "StarFill_1", sfxPlayer);
            starFills[1].GradualFill(maxStar - 1f, _gap * (maxStar - 1), _gap, "StarFill_2", sfxPlayer);
        } else {
            starFills[0].GradualFill(1f, _gap, 0f, "StarFill_1", sfxPlayer);
            starFills[1].GradualFill(1f, _gap, _gap, "StarFill_2", sfxPlayer);
            // Example for 2.5: the third star gets target 0.5, second argument ≈ 0.333 and third
            // argument ≈ 1.333.
            starFills[2].GradualFill(maxStar - 2f, _gap * (maxStar - 2), _gap * 2, "StarFill_3", sfxPlayer);
        }
    }

    /// <summary>
    /// Runs both outcomes. A loss only switches panels and state flags. A win computes and stores
    /// the score, saves, then reveals the score and stars, best word, health and rounds, with a 0.5
    /// s wait before each step.
    /// </summary>
    private IEnumerator AARGo(bool bPlayerWon)
    {
        if(bPlayerWon == false)
        {
            // These flags tell battleController the player is in the out-of-health state rather
            // than gameplay or the report.
            battleController.inOutOfHealth = true;
            battleController.inGameplay = false;
            battleController.inAAR = false;

            NGUITools.SetActive(pan_Lives.gameObject, true);
            
            if(pan_Gameplay) {
                NGUITools.SetActive(pan_Gameplay.gameObject, false);
            }
            NGUITools.SetActive(pan_Fail.gameObject, true);
            NGUITools.SetActive(pan_coinbar.gameObject, true);

            // Plays the "SlideOn" state on the fail panel's Animator, which must be present on
            // pan_Fail.
            pan_Fail.GetComponent<Animator>().Play("SlideOn");

            if(coinScript != null)
            {
                coinScript.RefreshCoinsDisplay();
            }
            else
            {
                Debug.LogError("Can't refresh coin display. CoinScript not set.");
            }
        }
        else
        {
            // In AAR
            battleController.inOutOfHealth = false;
            battleController.inGameplay = false;
            battleController.inAAR = true;

            // Turn on AAR report card, turn off gameplay
            if(pan_ReportCard) {
                NGUITools.SetActiveSelf(pan_ReportCard.gameObject, true);

                if(pan_Gameplay) {
                    NGUITools.SetActive(pan_Gameplay.gameObject, false);
                }

                m_facebookRemote.SetupFacebookAAR();
            }
            NGUITools.SetActive(Buttons.gameObject, true);

            // Calculate the score to display
            iFinalScore = CalculateFinalScore();

            // Tell the save game class to update the score for the level you just played
            bool bOnlineSaveNeeded = false;

            if (PersistentData.currentLevelInfo.type == LevelType.DEFAULT) {
                // Normal levels store the score by level index and overwrite on ties, so an equal
                // score still triggers an online save. Dungeons are keyed by name and update only
                // when the name is new or the score is strictly higher.
                if(SaveGameData.LevelScores[iLevel] <= iFinalScore) {
                    SaveGameData.LevelScores[iLevel] = iFinalScore;
                    bOnlineSaveNeeded = true;
                }
            } else if (PersistentData.currentLevelInfo.type == LevelType.DUNGEON) {
                string dungeonName = PersistentData.currentLevelInfo.name;
                if(!SaveGameData.DungeonScores.ContainsKey(dungeonName) || SaveGameData.DungeonScores[dungeonName] < iFinalScore) {
                    SaveGameData.DungeonScores[dungeonName] = iFinalScore;
                    bOnlineSaveNeeded = true;
                }
            }

            // The high-score list is shown only when Facebook is logged in and the profile id is
            // non-empty; this check is repeated before the online save.
            if(FB.IsLoggedIn && WordGameSocial.myProfile.id != null && WordGameSocial.myProfile.id != String.Empty) {
                HighScoresList list = FindObjectOfType<HighScoresList>();
                if(list) {
                    Debug.Log("Level Info attempting to show high scores list.");
                    if(PersistentData.currentLevelInfo.type == LevelType.DEFAULT) {
                        StartCoroutine(list.ShowForLevel(SaveGameData.iLastLevelPlayed));
                    }else if (PersistentData.currentLevelInfo.type == LevelType.DUNGEON) {
                        StartCoroutine(list.ShowForDungeon(PersistentData.currentLevelInfo.name));
                    }
                }
            }

            if(bOnlineSaveNeeded) {
                if(FB.IsLoggedIn && WordGameSocial.myProfile.id != null && WordGameSocial.myProfile.id != String.Empty) {
                    WordGameSocial.SaveGameOnline();
                }
            }

            // Runs after every win, whether or not a new best was recorded.
            SaveSystem.SaveGame();

            yield return new WaitForSeconds(0.5f);
        
            StartCoroutine(DoScoreCounting());

            // Dungeon battles show the score count but no star fill.
            if ( false == battleController.isDungeon() ) {
                DoStarsCounting();
            }

            yield return new WaitForSeconds(0.5f);

            // Show the Best Word
            BestWordLabel.text = string.Empty;

            if (SaveGameData.m_szBestWord != null)
            {
                // Wraps the best word in single quotes; a null word leaves the label empty.
                BestWordLabel.text = "'" + SaveGameData.m_szBestWord + "'";
            }
            NGUITools.SetActive(BestWordLabel.gameObject, true);	

            yield return new WaitForSeconds(0.5f);	

            // Show the Health
            int iHealthPercent = (int)(GetHealthLeft() * 100);
            // Uses the same ratio as GetHealthScore, truncated to a whole percent, e.g. 0.476
            // shows as 47%.
            HealthLabel.text = iHealthPercent + "%";

            yield return new WaitForSeconds(0.5f);	

            // Show the number of turns played
            TurnNumberLabel.text = SaveGameData.m_nRoundsPlayed.ToString();
        }
    }

    /// <summary>
    /// Has a side effect: when the play-count rule fires, it resets nLevelPlayCount to 0, so each
    /// call can change the next result. From level 5 on, it also returns true while bPlayAdOnce is
    /// false, without touching the count. Below level 5 it always returns false. Example:
    /// nPlaysPerAd 3, count 3, level 6 gives true and the count becomes 0.
    /// </summary>
    public bool ShouldShowAdThisTime() {
        bool bShowAd = false;
        if(PersistentData.iCurrentLevel >= 5 && PersistentData.nLevelPlayCount >= PersistentData.nPlaysPerAd) {
            bShowAd = true;
            PersistentData.nLevelPlayCount = 0;
        }

        Debug.Log("nLevelPlayCount = " + PersistentData.nLevelPlayCount);
        Debug.Log("bShowAd = " + bShowAd);

        if ((PersistentData.iCurrentLevel >= 5) && (false == SaveGameData.bPlayAdOnce))
        {
            bShowAd = true;
        }

        return bShowAd;
    }

    /// <summary>
    /// Shows the load screen and stops music, then goes to the front end, through the Ad scene when
    /// an ad is due.
    /// </summary>
    public void LoadMap()
    {
        TurnOnLoadScreen();
        sfxPlayer.StopMusic();

        if(ShouldShowAdThisTime()) {
            // The Ad scene reads this to know which scene to load afterwards.
            PersistentData.szPostAdLevel = "NewFrontEnd";
            Application.LoadLevel ("Ad");
        } else {
            Application.LoadLevel ("NewFrontEnd");
        }
    }

    /// <summary>
    /// Same routing as LoadMap, but music keeps playing.
    /// </summary>
    public void LoadMapLost()
    {
        TurnOnLoadScreen();

        if(ShouldShowAdThisTime()) {
            PersistentData.szPostAdLevel = "NewFrontEnd";
            Application.LoadLevel ("Ad");
        } else {
			Application.LoadLevel ("NewFrontEnd");
        }
    }

    /// <summary>
    /// A replay after a win does not check lives. The load screen is shown both here and again
    /// after the 0.1 s wait in the coroutine.
    /// </summary>
    public void ReplayLevelWon()
    {
        TurnOnLoadScreen();
        StartCoroutine(WaitThenReloadLevel());
    }

    private IEnumerator WaitThenReloadLevel() {
        yield return new WaitForSeconds(0.1f); 
        TurnOnLoadScreen();

        if(ShouldShowAdThisTime()) {
            PersistentData.szPostAdLevel = "Level_Dynamic";
            Application.LoadLevel ("Ad");
        } else {
			Application.LoadLevel ("Level_Dynamic");
        }
    }

    /// <summary>
    /// With lives left, reloads the battle scene, through an ad if one is due; with none left, it
    /// opens the out-of-lives flow instead of loading.
    /// </summary>
    public void ReplayLevelLost()
    {
        NGUITools.SetActive(pan_Lives.gameObject, true);

        if (SaveGameData.iLives > 0)
        {
            TurnOnLoadScreen();

            if(ShouldShowAdThisTime()) {
                PersistentData.szPostAdLevel = "Level_Dynamic";
                Application.LoadLevel ("Ad");
            } else {
                Application.LoadLevel("Level_Dynamic");
            }
        }
        else
        {
            OutOfLives();
        }
    }
    /// <summary>
    /// Replay from the pause menu; the lives check happens in WaitThenLoadLevel.
    /// </summary>
    public void ReplayLevelPause()
    {
        NGUITools.SetActive(pan_Lives.gameObject, true);
        StartCoroutine(WaitThenLoadLevel());
    }

    /// <summary>
    /// With no lives, it sets bTriedToReplay and goes straight to the front end without an ad
    /// check.
    /// </summary>
    private IEnumerator WaitThenLoadLevel() 
    {
        if(SaveGameData.iLives > 0) {
            yield return new WaitForSeconds(0.01f); 
            TurnOnLoadScreen();

            if(ShouldShowAdThisTime()) {
                PersistentData.szPostAdLevel = "Level_Dynamic";
                Application.LoadLevel ("Ad");
            } else {
                Application.LoadLevel ("Level_Dynamic");
            }
        } else {
            TurnOnLoadScreen();

            PersistentData.bTriedToReplay = true;

            Application.LoadLevel ("NewFrontEnd");
        }
    }

    public void LoadMapPause()
    {
        TurnOnLoadScreen();

        if(ShouldShowAdThisTime()) {
            PersistentData.szPostAdLevel = "NewFrontEnd";
            Application.LoadLevel ("Ad");
        } else {
            Application.LoadLevel ("NewFrontEnd");
        }
    }

    /// <summary>
    /// Goes to the front end rather than loading another battle, through the same ad routing as
    /// LoadMapLost.
    /// </summary>
    private void LoadNextLevel()
    {	
        TurnOnLoadScreen();

        if(ShouldShowAdThisTime()) {
            PersistentData.szPostAdLevel = "NewFrontEnd";
            Application.LoadLevel ("Ad");
        } else {
			Application.LoadLevel ("NewFrontEnd");
        }
    }

    private void ReloadLevel()
    {
        TurnOnLoadScreen();
        StartCoroutine(WaitThenLoadLevel());
    }

    /// <summary>
    /// Shows the loading overlay with a random hint. Random.Range with int arguments excludes the
    /// upper bound, so the keys run from Hint1 to Hint12.
    /// </summary>
    void TurnOnLoadScreen()
    {
        NGUITools.SetActive(LoadScreen, true);

        int hint = UnityEngine.Random.Range(1, 13);
        HintText.text = textDatabase.GetText("Hint" + hint);
    }

    /// <summary>
    /// If the coin balance covers iBuyHealthPrice, it debits the coins, hides the fail UI, restores
    /// half of max health, revives the character's animator and resumes the player's turn, then
    /// shows the health congrats panel. Otherwise it opens the buy-coins prompt.
    /// </summary>
    void BuyMoreHealth()
    {
        decimal iCoins = Unibiller.GetCurrencyBalance("coins");

        if(iCoins >= PersistentData.iBuyHealthPrice)
        {
            Unibiller.DebitBalance("coins", PersistentData.iBuyHealthPrice);

            if(coinScript != null)
            {
                coinScript.RefreshCoinsDisplay();
            }
            else
            {
                Debug.LogError("Can't refresh coin display. CoinScript not set.");
            }

            // Turn off the Pan_Fail, back to gameplay
            NGUITools.SetActive(pan_Gameplay.gameObject, true);
            NGUITools.SetActive(pan_Fail.gameObject, false);
            NGUITools.SetActive(pan_coinbar.gameObject, false);
            NGUITools.SetActive(pan_Lives.gameObject, false);

            // Add 50% health
            player.vAddHealth(0.5f * player.MaxHealth);

            // Only the first equipped flag, checked in the order basic, smart, strong, scary, has
            // its Dead flag cleared.
            if (SaveGameData.bBasicPlayerEquipped)
            {
                m_NormalAnimator.SetBool("Dead", false);
            }
            else if (SaveGameData.bSmartPlayerEquipped)
            {
                m_SmartAnimator.SetBool("Dead", false);
            }
            else if (SaveGameData.bStrongPlayerEquipped)
            {
                m_StrongAnimator.SetBool("Dead", false);
            }
            else if (SaveGameData.bScaryPlayerEquipped)
            {
                m_ScaryAnimator.SetBool("Dead", false);
            }
            sfxPlayer.StartMusic();
            // Tell the battleController not to think player dies
            battleController.m_BattleInfo.winner = null;

            // Stop music being reset to player's interaction
            battleController.bPlayOnce = false;

            // Hands control back to the player's turn after the state flags above are reset.
            battleController.RequestGameplayState(BattleController.GamePlayState.PlayerTurn);
            NGUITools.SetActive(Pausebutton, true);
            CongratsHealth();
        }
        else
        {
            // Turn on the coins prompt screen
            // inAAR = false to make sure turns aren't progressed along by clicking pause through, etc.
            battleController.inGetCoins = true;
            battleController.inAAR = false;
            battleController.inOutOfHealth = false;


            NGUITools.SetActive(pan_BuyCoins.gameObject, true);
            NGUITools.SetActive(pan_coinbar.gameObject, true);

            if(sfxPlayer != null) {
                sfxPlayer.PlayNamedSound("Popup", 0.8f, false);
            }
        }
    }    

    public void TurnOnDark () {
    }

    /// <summary>
    /// Opens the buy-coins prompt and coin bar and plays the popup sound when sfxPlayer is set;
    /// inOutOfHealth is left as it was.
    /// </summary>
    public void TurnOnBuyCoinsScreen()
    {
        // Turn on the coins prompt screen
        // inAAR = false to make sure turns aren't progressed along by clicking pause through, etc.
        battleController.inGetCoins = true;
        battleController.inAAR = false;

        NGUITools.SetActive(pan_BuyCoins.gameObject, true);
        NGUITools.SetActive(pan_coinbar.gameObject, true);

        if(sfxPlayer != null) {
            sfxPlayer.PlayNamedSound("Popup", 0.8f, false);
        }
    }

    /// <summary>
    /// Closes the shared congrats panel and restores state from the flags. After a health purchase
    /// it returns to gameplay; otherwise it hides the Wizard. If OutOfLives opened the panel, it
    /// then opens the get-lives panel.
    /// </summary>
    public void TurnOffCongratsScreen()
    {
        if(bBoughtShuffles == true)
        {
            battleController.vPause(false);
            bBoughtShuffles = false;
        }

        if (BoughtHealth == false)
        {
            NGUITools.SetActive(Wizard.gameObject, false);
        }
        else
        {
            battleController.inHealthCongrats = false;
            battleController.inGameplay = true;
        }

        NGUITools.SetActive(pan_Congrats.gameObject, false);

        // Reset on every close so that a later out-of-lives popup hides the Wizard on dismissal.
        BoughtHealth = false;

        if(bOutofLives == true)
        {
            battleController.inLivesPrompt = false;
            battleController.inAAR = false;
            battleController.inGetLives = true;

            NGUITools.SetActive(Pan_GetLives.gameObject, true);

            if(sfxPlayer != null) {
                sfxPlayer.PlayNamedSound("Popup", 0.8f, false);
            }

            bOutofLives = false;
        }
    }

    /// <summary>
    /// Puts battleController into the health-congrats state and fills the shared congrats panel
    /// with the revive message. Setting BoughtHealth tells TurnOffCongratsScreen to resume
    /// gameplay.
    /// </summary>
    public void CongratsHealth()
    {
        battleController.inGetCoins = false;
        battleController.inGetLives = false;
        battleController.inOutOfHealth = false;
        battleController.inHealthCongrats = true;

        sfxPlayer.PlayNamedSound("Heal", 1f, false);

        NGUITools.SetActive(pan_Congrats.gameObject, true);

        if (pan_Congrats_Button != null)
            NGUITools.SetActive(pan_Congrats_Button, true);
        CongratsTitleText.text = "YOU'RE BACK IN THE GAME!";
        CongratsBodyText.text = "You regained half of your health back! NICE! Good luck!";
        CongratsButtonText.text = "OK!";
        CongratsSprite.spriteName = "tile_powerup_health_icon";

        BoughtHealth = true;
    }

    /// <summary>
    /// Fills the shared congrats panel with the out-of-lives message and shows the Wizard. It sets
    /// bOutofLives so that dismissing the panel leads to the get-lives screen.
    /// </summary>
    public void OutOfLives()
    {
        // Start 'Out of Lives' Screens
        battleController.inLivesPrompt = true;
        battleController.inAAR = false;
        bOutofLives = true;

        sfxPlayer.PlayNamedSound("Wizard", 1f, false);
        
        NGUITools.SetActive(pan_Lives.gameObject, true);
        NGUITools.SetActive(pan_coinbar.gameObject, true);
        NGUITools.SetActive(Wizard.gameObject, true);
        NGUITools.SetActive(pan_Congrats.gameObject, true);

        if (pan_Congrats_Button != null)
            NGUITools.SetActive(pan_Congrats_Button, true);

        CongratsTitleText.text = "OUT OF LIVES!";
        CongratsBodyText.text = "Oh, no, it seems you are out of lives and can't play levels for a while. I feel SO bad. Really, I do. This is my 'I'm feeling bad face'.";
        CongratsButtonText.text = "OK";
        // Hides the congrats icon for this message; CongratsHealth does not switch it back on.
        NGUITools.SetActive(CongratsSprite.gameObject, false);
    }
}
