using UnityEngine;
using Parse;

public static class PushNotifications
{
	/// <summary>
	/// Ties this device's push installation to the signed-in Parse user and saves it; without a
	/// user there is nothing to tie it to.
	/// </summary>
	public static void UpdateInstallation()
	{
		if (ParseUser.CurrentUser == null)
		{
			Debug.Log("PushNotifications: no current user, installation left alone.");
			return;
		}

		ParseInstallation installation = ParseInstallation.CurrentInstallation;
		installation["user"] = ParseUser.CurrentUser.ObjectId;
		installation.SaveAsync();
		Debug.Log("PushNotifications: installation tied to user " + ParseUser.CurrentUser.ObjectId);
	}
}
