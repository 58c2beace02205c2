using UnityEngine;

/// <summary>
/// Counts the stars on the map: those of each level's best score.
/// </summary>
public class StarCounter : MonoBehaviour
{
	/// <summary>
	/// Counted when the map starts, so the stars pop-up (FrontEndUI.StarsInfo) reads the current total.
	/// </summary>
	void Start()
	{
		CountStars();
	}

	/// <summary>
	/// Levels without a score (0) earn nothing. The total is also kept in
	/// SaveGameData.m_nStarsEarned.
	/// </summary>
	public int CountStars()
	{
		if (!LevelLibrary.IsLoaded())
			LevelLibrary.Initialize();

		int nStars = 0;
		// Index 0 is no level.
		for (int i = 1; i < SaveGameData.LevelScores.Count; i++)
		{
			if (SaveGameData.LevelScores[i] > 0)
				nStars += AARManager.StarsForScore(SaveGameData.LevelScores[i], i);
		}
		SaveGameData.m_nStarsEarned = nStars;
		return nStars;
	}
}
