// Stand-in for UniRate, the outside review-prompt library: there is no store to rate the game in, so showing
// the prompt logs it and counts it (iPromptsShown, for tests), and nothing ever rates this version.
using UnityEngine;

public class UniRate
{
	public static UniRate Instance { get; } = new UniRate();

	public int iPromptsShown;

	public bool ratedThisVersion { get { return false; } }

	public void ShowPrompt()
	{
		iPromptsShown++;
		Debug.Log("UniRate: review prompt shown");
	}
}
