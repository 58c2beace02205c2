using System.Collections.Generic;

/// <summary>
/// What the enemy library knows of a character: its prefab under Prefabs/Enemies/, its title, its
/// health, the length of the words it spells, and extra settings (ability, summon, summonVfx,
/// summonSound).
/// </summary>
public class CharacterBaseInfo
{
	public string name;
	public string prefab;
	public string title;
	public float health;
	public int wordLength;
	public Dictionary<string, string> customData = new Dictionary<string, string>();
}
