// Stand-in for the Unity engine's Social API, into which a platform such as Google Play Games plugs itself
// (Social.Active). Until one does, the local user cannot sign in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new NoPlatform();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }

			public void Authenticate(Action<bool> callback)
			{
				callback(false);
			}

			public void ReportProgress(string achievementID, double progress, Action<bool> callback)
			{
				callback(false);
			}

			public void ShowAchievementsUI()
			{
			}
		}
	}
}
