using System.Collections.Generic;

/// <summary>
/// One wave of enemies. When overridesBoardPowers is set, its boardPowers replace the level's.
/// </summary>
public class WaveInfo
{
	public List<WaveEnemyInfo> enemies = new List<WaveEnemyInfo>();
	public Dictionary<int, BoardPower> boardPowers = new Dictionary<int, BoardPower>();
	public bool overridesBoardPowers = false;
}
