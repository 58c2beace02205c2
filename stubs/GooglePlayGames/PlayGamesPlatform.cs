// Stand-in for Google Play Games, the outside sign-in and achievement service: activating it makes it Unity's
// Social platform. Signing in always succeeds (there is no account to choose); reported progress is recorded
// per achievement id, and the achievements UI prints what is recorded.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static bool DebugLogEnabled { get; set; }

		readonly Dictionary<string, double> m_Progress = new Dictionary<string, double>();
		bool m_bAuthenticated;

		/// <summary>The last progress reported for each achievement id.</summary>
		public IReadOnlyDictionary<string, double> Progress { get { return m_Progress; } }

		public ILocalUser localUser { get { return this; } }

		/// <summary>The configuration holds nothing that the stand-in needs.</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			m_bAuthenticated = true;
			if (DebugLogEnabled)
				Debug.Log("PlayGamesPlatform: signed in");
			callback(true);
		}

		/// <summary>Fails until the user has signed in.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!m_bAuthenticated)
			{
				callback(false);
				return;
			}
			m_Progress[achievementID] = progress;
			if (DebugLogEnabled)
				Debug.Log("PlayGamesPlatform: " + achievementID + " progress " + progress);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGamesPlatform: achievements (" + m_Progress.Count + ")");
			foreach (KeyValuePair<string, double> entry in m_Progress)
				Debug.Log("  " + entry.Key + ": " + entry.Value);
		}
	}
}
