using UnityEngine;

/// <summary>
/// Sits on a level button's parent: the level's number (1-based) and its world. A world gate is
/// the first level of a world, playable only once that world is unlocked.
/// </summary>
public class NumberedInfo : MonoBehaviour
{
	public int info;
	public int myWorldNumber = 1;
	public bool isWorldGate = false;
	public bool promptReviewIfUnlocked = false;
}
