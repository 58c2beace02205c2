using UnityEngine;
using System.Collections;

/// <summary>
/// The ad break that AARManager loads between levels, with PersistentData.szPostAdLevel naming the
/// scene that follows. The break is shown for fBreakTime seconds; then the ad counts as played, the
/// profile is saved and the next scene loads.
/// </summary>
public class AdBreak : MonoBehaviour
{
	public float fBreakTime = 3f;

	IEnumerator Start()
	{
		Debug.Log("AdBreak: showing the break, then " + PersistentData.szPostAdLevel);
		yield return new WaitForSeconds(fBreakTime);
		SaveGameData.bPlayAdOnce = true;
		SaveSystem.SaveGame();
		Application.LoadLevel(PersistentData.szPostAdLevel);
	}
}
