using UnityEngine;

/// <summary>
/// Sits on GameSystemObject beside the InputManager; game-wide helpers for the menus.
/// </summary>
public class GameSystem : MonoBehaviour
{
	public static void LoadLevel(string szLevelName)
	{
		Debug.Log("GameSystem: loading " + szLevelName);
		Application.LoadLevel(szLevelName);
	}

	/// <summary>
	/// Pausing stops the player's input and game time; unpausing restores both.
	/// </summary>
	public static void PauseGame(bool bPause)
	{
		InputManager.gamePaused(bPause);
		Time.timeScale = bPause ? 0f : 1f;
	}
}
