/*
 * Plain holder for the world and level numbers of a battle.
 */
using UnityEngine;

public class BattleControllerLevelInfo
{
	public int world;
	public int level;
	public BattleControllerLevelInfo()
	{
	}
}
