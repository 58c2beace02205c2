using System.Collections.Generic;

/// <summary>
/// One level or dungeon. The names given to the constructor make up its first wave; with none it
/// starts without waves. scoreForStars holds the scores for one, two and three stars.
/// </summary>
public class LevelInfo
{
	public string name;
	public LevelType type = LevelType.DEFAULT;
	public List<WaveInfo> waves = new List<WaveInfo>();
	public int[] scoreForStars = new int[3];
	public Dictionary<int, BoardPower> boardPowers = new Dictionary<int, BoardPower>();

	public LevelInfo(params string[] enemyNames)
	{
		if (enemyNames.Length > 0)
		{
			WaveInfo wave = new WaveInfo();
			foreach (string szEnemy in enemyNames)
			{
				wave.enemies.Add(new WaveEnemyInfo(szEnemy));
			}
			waves.Add(wave);
		}
	}
}
