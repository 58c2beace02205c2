using System.Collections.Generic;

/// <summary>
/// One enemy of a wave, by its EnemyLibrary name; customSetup holds per-enemy settings such as
/// "immunity_letter".
/// </summary>
public class WaveEnemyInfo
{
	public string name;
	public Dictionary<string, object> customSetup = new Dictionary<string, object>();

	public WaveEnemyInfo(string szName)
	{
		name = szName;
	}
}
