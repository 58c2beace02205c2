/*
 * Coroutines that fill a fixed array of ScoreInfo rows with top scores for either a dungeon name
 * or a level number. Each waits frame by frame until WordGameSocial stops resolving, clears every
 * row, asks for as many results as there are rows and fills the rows in order. They must be run
 * with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HighScoresList : MonoBehaviour
{
	public ScoreInfo[] scores;

	// Use this for initialization
	void Start ()
	{
	}

	public IEnumerator ShowForDungeon(string name)
	{
		// Checks once per frame; if resolving never finishes, the rows are never filled.
		while (WordGameSocial.isBusyResolving)
		{
			yield return null;
		}


		if ((null == scores) || (scores.Length == 0))
		{
			Debug.Log ("High Scores List has no ScoreInfo elements!");
			yield break;
		}

		    
		for (int i = 0; i < scores.Length; i++)
		{
			
			// Clearing first means that when fewer results come back, the later rows end up blank
			// rather than showing old scores.
			scores[i].Clear();
		}


        Debug.Log("[High Scores] Show for level - calling WordGameSocial::GetTopScores");
		List<WordGameSocial.TopScoreInfo> results = WordGameSocial.GetTopDungeonScores(name, scores.Length);

		if (null != results)
		{
			Debug.Log ("WordGameSocial.GetTopScores returned " + results.Count.ToString() + " results.");

            int nCount = 0;
            foreach (WordGameSocial.TopScoreInfo result in results)
            {
                // Extra results are dropped: with 5 rows and 7 results, the last 2 are ignored.
                if (nCount < scores.Length)
                {

					scores[nCount].SetResult(result);
                }
				nCount++;
            }
		
		
		}
		else
		{
			// With a null result, every row stays cleared.
			Debug.LogError ("WordGameSocial.GetTopScores returned NULL!");
		}
	}


    public IEnumerator ShowForLevel(int nLevel)
    {
		while (WordGameSocial.isBusyResolving)
		{
			yield return null;
		}

        if ((null == scores) || (scores.Length == 0))
        {
            Debug.Log("High Scores List has no ScoreInfo elements!");
            yield break;
        }

        for (int i = 0; i < scores.Length; i++)
        {
            scores[i].Clear();
        }

        Debug.Log("[High Scores] Show for level - calling WordGameSocial::GetTopScores");
        List<WordGameSocial.TopScoreInfo> results = WordGameSocial.GetTopScores(nLevel, scores.Length);

        if (null != results)
        {
            Debug.Log("WordGameSocial.GetTopScores returned " + results.Count.ToString() + " results.");

            int nCount = 0;
            foreach (WordGameSocial.TopScoreInfo result in results)
            {
                if (nCount < scores.Length)
                {
                    scores[nCount].SetResult(result);
                }
                nCount++;
            }


        }
        else
        {
            Debug.LogError("WordGameSocial.GetTopScores returned NULL!");
        }
    }


}
