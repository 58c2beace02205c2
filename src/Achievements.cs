/*
 * Reports achievements to Google Play Games through Unity's Social API. Initialize runs once: it
 * fills a table that maps short names to achievement IDs, activates the Play Games platform, and
 * logs in without a dialog unless the saved auto-login preference is 0. Grant and progress calls
 * are dropped while isLoggedIn is false or the name is not in the table. ShowUI logs in first when
 * needed and queues the achievements UI, which DoLogin's success callback then opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Achievements : MonoBehaviour {

	/// <summary>
	/// Filled only by Initialize; GrantAchievement and UpdateAchievementProgress look names up
	/// here.
	/// </summary>
	public static IDictionary<string, string> ID = new Dictionary<string, string>();
	public static bool isLoggedIn = false;
	public static bool isInitialized = false;
	public static bool queuedShowAchievements = false;
	public static string autoLoginPref = "autoLogin";
	private static bool logs = false;
	
	public static void Initialize()
	{
		// Without this guard, a second call would throw on the duplicate Dictionary.Add keys and
		// activate the platform again.
		if (isInitialized)
		{
			return;
		}
		isInitialized = true;

		ID.Add ("embarked", "ACHIEVEMENT_ID_EMBARKED");
		ID.Add ("knock_out", "ACHIEVEMENT_ID_KNOCK_OUT");
		ID.Add ("lucky_seven", "ACHIEVEMENT_ID_LUCKY_SEVEN");
		ID.Add ("bingo", "ACHIEVEMENT_ID_BINGO");
		ID.Add ("buffer", "ACHIEVEMENT_ID_BUFFER");
		ID.Add ("healer", "ACHIEVEMENT_ID_HEALER");
		ID.Add ("vampire", "ACHIEVEMENT_ID_VAMPIRE");
		ID.Add ("ice_cold", "ACHIEVEMENT_ID_ICE_COLD");
		ID.Add ("conquest", "ACHIEVEMENT_ID_CONQUEST");
		ID.Add ("remover", "ACHIEVEMENT_ID_REMOVER");
		ID.Add ("de_inker", "ACHIEVEMENT_ID_DE_INKER");
		ID.Add ("eraserator", "ACHIEVEMENT_ID_ERASERATOR");
		ID.Add ("collector", "ACHIEVEMENT_ID_COLLECTOR");
		ID.Add ("star_catcher", "ACHIEVEMENT_ID_STAR_CATCHER");
		ID.Add ("perfectionist", "ACHIEVEMENT_ID_PERFECTIONIST");
		
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new
		                GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
			.Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
	
		bool doAutoLogin = true;
		
		// With no saved key (first run) auto-login defaults to on; after that the value is the
		// last DoLogin result, 1 for success and 0 for failure.
		if (PlayerPrefs.HasKey(autoLoginPref)) {
			doAutoLogin = (PlayerPrefs.GetInt(autoLoginPref) == 1);
		}
		
		if (doAutoLogin)
		{
			DoLogin(false);
		}
	}
	
	public static void GrantAchievement(string name)
	{
		if (!isLoggedIn)
		{
			if (logs) Debug.Log("Cannot grant achievement " + name + " when not logged in.");
			return;
		}
		if (!ID.ContainsKey(name))
		{
			if (logs) Debug.Log("Couldn't find ID for achievement " + name);
			return;
		}

		// A progress of 100 marks the achievement as fully unlocked.
		Social.ReportProgress(ID[name], 100.0f, (bool success) =>
		{
			if (success)
			{
				Debug.Log ("Granted achievement: " + name);
			}
			else
			{
				Debug.Log ("Failed to grant achievement: " + name);
			}
		} );
	}

	public static void UpdateAchievementProgress(string name, float progress)
	{
		if (!isLoggedIn)
		{
			if (logs) Debug.Log("Cannot update achievement progress for " + name + " when not logged in.");
			return;
		}
		if (!ID.ContainsKey(name))
		{
			if (logs) Debug.Log("Couldn't find ID for achievement " + name);
			return;
		}
		
		// Progress is passed on unchecked, so 50.0f reports half way.
		Social.ReportProgress(ID[name], progress, (bool success) => {
			if (success)
			{
				Debug.Log ("Progress on achievement: " + name + " - "+progress.ToString());
			}
			else
			{
				Debug.Log ("Failed to progress achievement: " + name);
			}
		} );
	}
	
	static Action<bool> nb;

	public static void ShowUI()
	{
		if (!isLoggedIn)
		{
			// Set before DoLogin so that its success callback calls ShowUI again, which then finds
			// isLoggedIn true.
			queuedShowAchievements = true;
			DoLogin(true);
			return;
		}

		Social.ShowAchievementsUI();
	}

	public static void DoLogin(bool showDialogIfNotConnected) {
		// When offline no callback runs, so a queued show request stays set until a later login
		// succeeds.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		// isLoggedIn becomes true only inside this callback and is never reset anywhere in this
		// class.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				isLoggedIn = true;
				
				PlayerPrefs.SetInt(autoLoginPref, 1);
				
				if (logs) Debug.Log ("Achievements: Local user authenticated.");
				
				if (queuedShowAchievements)
				{
					queuedShowAchievements = false;
					ShowUI();
				}
			} else {
				Debug.LogError ("Achievements: Local user faied to authenticate.");
				PlayerPrefs.SetInt(autoLoginPref, 0);
				
				if (queuedShowAchievements)
				{
					queuedShowAchievements = false;
				}
			}
		});
	}


}
