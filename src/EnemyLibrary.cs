/*
 * Turns a table of pipe-separated enemy rows into CharacterBaseInfo records and lists the enemy
 * names. Each call to GetEnemyInfo or GetEnemyNames rebuilds the table through aszGetEnemies and
 * splits each row as it goes, so no state is kept between calls. GetEnemyInfo stops at the first
 * row whose name field matches, and GetEnemyNames returns every name field in table order.
 */
using System.Collections.Generic;

/// <summary>
/// Every enemy that the levels and dungeons name: "name|title|health|word length|ability". An enemy
/// with an ability uses it on every other turn of its own (ink, confuse, speedup, enrage, summon,
/// doubledamage); its other turns are word attacks.
/// </summary>
public static class EnemyLibrary
{
	/// <summary>
	/// Rows without an ability still end in a bar, so Split gives five fields and field 4 is an
	/// empty string; GetEnemyInfo reads field 4 on every matching row.
	/// </summary>
	static string[] aszGetEnemies()
	{
		return new string[]
		{
			"slug|Slug|6|3|",
			"lightningbolt|Lightning Bolt|5|3|",
			"blob|Blob|6|3|",
			"tentacle|Tentacle|6|3|",
			"healer|Healer|7|3|",
			"bat|Bat|6|3|",
			"basic|Scroodle|6|3|",
			"pig|Pig|7|3|",
			"ghost|Ghost|7|3|",
			"notecard|Note Card|7|3|",
			"postit_yellow|Yellow Post-It|6|3|",
			"postit_green|Green Post-It|6|3|",
			"stapler|Stapler|6|3|",
			"smallcupcake|Small Cupcake|4|3|",
			"magicmirror|Magic Mirror|8|3|confuse",
			"octopus|Octopus|8|3|ink",
			"clock|Clock|8|3|speedup",
			"multieye|Multi-Eye|9|4|",
			"grimreaper|Grim Reaper|8|3|",
			"vampire|Vampire|9|3|",
			"spikeyshell|Spikey Shell|10|3|",
			"ghost_red|Red Ghost|8|3|",
			"ghost_green|Green Ghost|8|3|",
			"ghost_queen|Ghost Queen|10|4|",
			"wolf|Wolf|10|4|enrage",
			"strongeraser|Strong Eraser|12|4|",
			"smarteraser|Smart Eraser|9|4|",
			"rolodex|Rolodex|9|4|",
			"frog|Frog|9|4|",
			"jiggler|Jiggler|9|4|",
			"blue_jiggler|Blue Jello|10|4|",
			"strongcupcake|Strong Cupcake|12|4|",
			"smartcupcake|Smart Cupcake|9|4|",
			"cupcake_velvet|Velvet Cupcake|10|4|",
			"bread|Bread|8|3|",
			"blob_chef|Blob Cook|10|4|",
			"jigpire|Jigpire|10|4|",
			"fastreaper|Fast Reaper|9|4|",
			"letterreaper|Letter Reaper|10|4|",
			"atom|Atom|10|4|",
			"hasteclock|Haste Clock|10|4|speedup",
			"frankenpig|Frankenpig|12|4|",
			"fat_pig|Fat Pig|12|4|",
			"bat_orange|Orange Bat|8|3|",
			"vampire_orange|Orange Vampire|10|4|",
			"superfairy|Super Fairy|14|5|",
			"superoctopus|Super Octopus|14|5|ink",
			"superblinker|Super Blinker|14|5|",
			"superclock|Super Clock|14|5|speedup",
			"supertentacle|Super Tentacle|14|5|",
			"gigapinkers|Giga Pinkers|18|5|",
			"baker|Baker|20|4|summon",
			"frankenpigzilla|Frankenpigzilla|25|5|doubledamage",
		};
	}

	/// <summary>
	/// A new record for the named enemy, or null when the name is unknown.
	/// </summary>
	public static CharacterBaseInfo GetEnemyInfo(string name)
	{
		foreach (string szEnemy in aszGetEnemies())
		{
			string[] aszFields = szEnemy.Split('|');
			// The comparison is exact and case-sensitive, and with duplicate names the first row
			// wins.
			if (aszFields[0] != name)
				continue;

			CharacterBaseInfo info = new CharacterBaseInfo();
			info.name = name;
			info.prefab = name;
			info.title = aszFields[1];
			// For example, "baker|Baker|20|4|summon" gives health 20, wordLength 4 and the ability
			// "summon".
			info.health = float.Parse(aszFields[2]);
			info.wordLength = int.Parse(aszFields[3]);
			// An empty ability field adds no "ability" key, so EnemySpawned.GetTurnSpell, which
			// checks ContainsKey, treats the enemy as having no ability.
			if (aszFields[4].Length > 0)
			{
				info.customData["ability"] = aszFields[4];
			}
			// These keys are added only for the summon ability; the summoned name, "smallcupcake",
			// also has its own row in the table.
			if (aszFields[4] == "summon")
			{
				info.customData["summon"] = "smallcupcake";
				info.customData["summonVfx"] = "Summon";
				info.customData["summonSound"] = "Summon";
			}
			return info;
		}
		// Reached for an unknown or null name, because a null name never equals a split field.
		return null;
	}

	/// <summary>
	/// Returns a new list on each call, in the same order as the table.
	/// </summary>
	public static List<string> GetEnemyNames()
	{
		List<string> names = new List<string>();
		foreach (string szEnemy in aszGetEnemies())
		{
			names.Add(szEnemy.Split('|')[0]);
		}
		return names;
	}
}
