/*
 * Builds and holds the game's level data in static state. Initialize fills one world with a long
 * fixed run of levels, each made from one to three enemy names plus optional board-power slots,
 * per-enemy immunity letters and, after the first, three star-score cutoffs. The world list and
 * the loaded flag are shared by every member: Initialize returns at once while the flag is set,
 * and Cleanup empties the list and clears the flag so the next Initialize rebuilds from scratch.
 * GetWorldInfo and NumWorlds only read that list. The two dungeon methods never touch it; each
 * rolls a fresh seven-wave level from random tables, passes it to BattleController.QueueLevel and
 * returns it.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;


//-----------------------------------------------------------------
// A level library which holds the game's worlds.
// It builds its levels from this script

public static class LevelLibrary
{
    //vars
    static List<WorldInfo> m_Worlds = new List<WorldInfo>();    //a collection of all worlds

	/// <summary>
	/// Static flag read by Initialize and IsLoaded and cleared by Cleanup. It starts false and
	/// becomes true only on the last statement of Initialize, so it marks a fully built world list
	/// rather than one still being filled.
	/// </summary>
	static bool m_bLoaded;

    //-----------------------------------------
    //Initialize the library
	public static void Initialize()
	{
		// Makes Initialize a no-op after a completed build, so repeat calls do not append a second
		// copy of every level. Because the flag is set only at the very end, a build that throws
		// partway leaves it false, and the next call appends another world after the partly filled
		// one.
		if( m_bLoaded == true )      //don't load twice
			return;

        //create a world

		WorldInfo world = new WorldInfo();

        // The world goes into m_Worlds before any level is built, so every level added below lands
        // in m_Worlds[0]. This is the only world created, which makes NumWorlds 1 after one
        // completed Initialize.
        m_Worlds.Add(world);		//add it to the system
        
		// One local serves every block: each block points it at a new LevelInfo, sets it up and
		// adds it. Everything for a level must therefore be set before the next reassignment, or
		// it lands on the following level instead.
		LevelInfo level;
		
		// Opening level: slot 4 gets DoubleLetter and slot 0 gets ZeroLetter. It is the only block
		// that writes no scoreForStars entries, so its cutoffs are whatever LevelInfo starts with.
		level = new LevelInfo("lightningbolt");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
    	// Levels enter world.levels in the order of these calls, so a level's position in the list
    	// is its place in this method. Inserting, deleting or moving a block shifts the index of
    	// every level after it.
    	world.levels.Add(level);

		// Here the level is added before its cutoffs are written, while other blocks add it last.
		// Both orders occur throughout, and both rely on the list entry and level being the same
		// object when the later writes happen.
		level = new LevelInfo("tentacle");
    	world.levels.Add(level);
		// scoreForStars is indexed 0 to 2, lowest cutoff first. This block climbs in even steps of
		// 1000: 1000, 2000, 3000.
		level.scoreForStars[0] = 1000;
		level.scoreForStars[1] = 2000;
		level.scoreForStars[2] = 3000;

		level = new LevelInfo("blob");
    	world.levels.Add(level);
		// The cutoffs here are 2000, 2500 and 3000, steps of 500. Each later block sets its own
		// three values rather than deriving them from any earlier level.
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 2500;
		level.scoreForStars[2] = 3000;

		// Two names make a two-enemy level, and a name may repeat. Nothing in this method checks
		// the names, so a misspelt one passes through here unnoticed.
		level = new LevelInfo("slug", "slug");
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("multieye");
		// A single DoubleLetter on slot 2. Slot numbers used as boardPowers keys in this method
		// run from 0 to 7.
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		level = new LevelInfo("octopus");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		// Reuses the opening enemy and its slot-4 DoubleLetter, adds a second enemy and, unlike
		// the opening level, sets real cutoffs: 3000, 3400 and 3900.
		level = new LevelInfo("lightningbolt", "tentacle");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3400;
		level.scoreForStars[2] = 3900;

		// Three names give three enemies, with lightningbolt at both ends. Three is the largest
		// number of names any block here passes.
		level = new LevelInfo("lightningbolt", "slug", "lightningbolt");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("lightningbolt", "blob");
    	world.levels.Add(level);
		level.scoreForStars[0] = 2700;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4100;

		// Four consecutive slots, 3 to 6, each get DoubleLetter. No slot is added twice within
		// this block.
		level = new LevelInfo("lightningbolt", "multieye", "blob");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("octopus", "blob");
		// Slots 1, 4 and 5 get DoubleLetter. The cutoffs, 2500, 3000 and 3500, are lower than
		// several earlier levels', so difficulty is not a rising sequence by list position.
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3500;

		// Three enemies with only one power, a DoubleLetter on slot 1.
		level = new LevelInfo("blob", "slug", "lightningbolt");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		// Same single name as the second level, but a separate list entry with DoubleWord on slot
		// 3 and higher cutoffs. Repeated enemy lists are allowed and simply become more levels.
		level = new LevelInfo("tentacle");
		level.boardPowers.Add(3, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("multieye", "blob");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3500;

		// DoubleWord on slot 3 and DoubleLetter on 5, 6 and 7. Slot 7 is the highest key used in
		// this method.
		level = new LevelInfo("tentacle", "tentacle");
		level.boardPowers.Add(3, BoardPower.DoubleWord);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("spikeyshell");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2300;
		level.scoreForStars[1] = 2700;
		level.scoreForStars[2] = 3500;

		level = new LevelInfo("blob", "blob", "blob");
		// First AttackAll slot, on slot 3 of a level of three identical enemies.
		level.boardPowers.Add(3, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3250;
		level.scoreForStars[1] = 3900;
		level.scoreForStars[2] = 4600;

		level = new LevelInfo("slug", "multieye", "tentacle");
		level.boardPowers.Add(4, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2800;
		level.scoreForStars[1] = 3200;
		level.scoreForStars[2] = 3700;
		
		// Three enemies and no board powers at all; the block only sets cutoffs of 2300, 2700 and
		// 3100.
		level = new LevelInfo("octopus", "spikeyshell", "lightningbolt");
    	world.levels.Add(level);
		level.scoreForStars[0] = 2300;
		level.scoreForStars[1] = 2700;
		level.scoreForStars[2] = 3100;
	
		// DoubleWord on 4 and AttackAll on 5, with cutoffs stepping by exactly 1000: 3000, 4000
		// and 5000.
		level = new LevelInfo("octopus", "octopus");
		level.boardPowers.Add(4, BoardPower.DoubleWord);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		// First block to mix three power kinds, on slots 3, 5 and 6. Its cutoffs, 4000, 5000 and
		// 5500, are the highest so far at all three levels.
		level = new LevelInfo("blob", "superoctopus", "tentacle");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 4000;
		level.scoreForStars[1] = 5000;
		level.scoreForStars[2] = 5500;

		// DoubleLetter on slots 4, 5 and 6, shared by two enemies of the same name.
		level = new LevelInfo("magicmirror", "magicmirror");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3500;

		level = new LevelInfo("pig", "healer");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		// DoubleLetter on slot 1 and DoubleWord on slot 4. The cutoffs are 3600, 4100 and 4700,
		// steps of 500 then 600.
		level = new LevelInfo("magicmirror", "healer", "magicmirror");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3600;
		level.scoreForStars[1] = 4100;
		level.scoreForStars[2] = 4700;

		level = new LevelInfo("pig", "magicmirror", "blob");
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3750;

		level = new LevelInfo("magicmirror", "octopus", "magicmirror");
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3300;

		// Slots are added in the order 5, 4, 7, not numerically; the slot number is passed with
		// each power rather than taken from call order.
		level = new LevelInfo("magicmirror", "healer", "tentacle");
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3550;

		// A single enemy with no powers and round cutoffs of 3000, 4000 and 5000.
		level = new LevelInfo("clock");
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("tentacle", "clock");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3350;
		level.scoreForStars[2] = 4400;

		// Three identical enemies with DoubleLetter on 2 and 3 and DoubleWord on 6. The top two
		// cutoffs, 4100 and 4350, are only 250 apart.
		level = new LevelInfo("frog", "frog", "frog");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3400;
		level.scoreForStars[1] = 4100;
		level.scoreForStars[2] = 4350;

		level = new LevelInfo("clock", "magicmirror", "healer");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3400;
		level.scoreForStars[2] = 3900;

		// Three identical enemies and no powers; the cutoffs are 2500, 3000 and 3550.
		level = new LevelInfo("pig", "pig", "pig");
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3550;

		level = new LevelInfo("frog", "tentacle", "frog");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2800;
		level.scoreForStars[1] = 3200;
		level.scoreForStars[2] = 3600;

		level = new LevelInfo("magicmirror", "multieye", "clock");
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.boardPowers.Add(7, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3100;
		level.scoreForStars[2] = 3600;

		// Only an AttackAll on slot 5. The cutoffs, 2100, 2600 and 3100, step evenly by 500.
		level = new LevelInfo("clock", "frog", "pig");
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2100;
		level.scoreForStars[1] = 2600;
		level.scoreForStars[2] = 3100;

		level = new LevelInfo("wolf");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("wolf", "spikeyshell");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3400;
		level.scoreForStars[1] = 3900;
		level.scoreForStars[2] = 4400;

		level = new LevelInfo("octopus", "clock", "slug");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		// DoubleLetter on slot 0 and DoubleWord on slot 5. Slot 0, the lowest key, is used by
		// several blocks.
		level = new LevelInfo("wolf", "wolf");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 3800;
		level.scoreForStars[2] = 4300;

		// DoubleLetter on 1 and DoubleWord on 6, with a wide spread of cutoffs: 3200, 4000 and
		// 5500.
		level = new LevelInfo("healer", "wolf", "healer");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5500;

		level = new LevelInfo("pig", "wolf", "pig");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3500;

		// A two-enemy level with no powers. The same pair returns much later as a separate entry
		// with different settings.
		level = new LevelInfo("ghost","ghost");
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4200;

		// Names with suffixes, such as ghost_green, are passed like any other name string.
		level = new LevelInfo("ghost","clock","ghost_green");
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2200;
		level.scoreForStars[1] = 2800;
		level.scoreForStars[2] = 3100;

		level = new LevelInfo("bat","bat");
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 2950;
		level.scoreForStars[2] = 3300;

		level = new LevelInfo("bat","ghost","frog");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4500;

		// One enemy, no powers, cutoffs of 3000, 4000 and 5000.
		level = new LevelInfo("grimreaper");
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("clock", "grimreaper");
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		level = new LevelInfo("bat","ghost","healer");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		// AttackAll on 6 and DoubleWord on 7, the top two slots.
		level = new LevelInfo("wolf", "grimreaper", "ghost_red");
		level.boardPowers.Add(6, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2900;
		level.scoreForStars[1] = 3300;
		level.scoreForStars[2] = 3700;

		level = new LevelInfo("multieye", "ghost", "pig");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3300;
		level.scoreForStars[1] = 3800;
		level.scoreForStars[2] = 4350;

		level = new LevelInfo("vampire");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3050;
		level.scoreForStars[1] = 3400;
		level.scoreForStars[2] = 3700;

		// AttackAll on 5 and DoubleWord on 4, added in descending slot order. The cutoffs are
		// 3000, 4000 and 5500.
		level = new LevelInfo("grimreaper", "clock", "grimreaper");
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.boardPowers.Add(4, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5500;

		level = new LevelInfo("vampire", "vampire");
		level.boardPowers.Add(4, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3600;
		level.scoreForStars[2] = 4200;

		level = new LevelInfo("wolf","ghost","healer");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3400;

		// Three kinds of power over slots 7, 2 and 6, added in that order.
		level = new LevelInfo("ghost","ghost_red","ghost_green");
		level.boardPowers.Add(7, BoardPower.DoubleWord);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2850;
		level.scoreForStars[1] = 3350;
		level.scoreForStars[2] = 3650;

		level = new LevelInfo("ghost_queen");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2850;
		level.scoreForStars[1] = 3250;
		level.scoreForStars[2] = 3550;

		level = new LevelInfo("grimreaper","superoctopus");
		level.boardPowers.Add(4, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4900;

		// DoubleLetter fills five consecutive slots, 1 to 5, the longest single-kind run so far.
		level = new LevelInfo("bat","magicmirror","slug");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3400;
		level.scoreForStars[1] = 3900;
		level.scoreForStars[2] = 5000;

		// Five DoubleLetters on slots 3 to 7, with cutoffs of 2850, 3550 and 3800.
		level = new LevelInfo("ghost_green","ghost_green","ghost_green");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2850;
		level.scoreForStars[1] = 3550;
		level.scoreForStars[2] = 3800;

		// Two enemies of one name with a DoubleWord, DoubleLetter and AttackAll. The cutoffs of
		// 4000, 5000 and 6500 are the highest set in this method.
		level = new LevelInfo("ghost_queen","ghost_queen");
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 4000;
		level.scoreForStars[1] = 5000;
		level.scoreForStars[2] = 6500;

		level = new LevelInfo("grimreaper","grimreaper","grimreaper");
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2700;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3500;

		// First per-enemy tweak: the key immunity_letter with the char 'S' goes into customSetup
		// of waves[0].enemies[0]. The name-based constructor must already have built wave 0 with
		// its enemy list, since it is read straight after construction.
		level = new LevelInfo("notecard");
		// Index 0 is the only slot a one-name level can offer. Across this method every
		// immunity_letter index stays below the number of names passed for its level.
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'S');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 3800;
		level.scoreForStars[2] = 4200;

		level = new LevelInfo("postit_yellow","postit_green");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		// Two letters on one level, one each for enemy indexes 0 and 1. The DoubleLetter on slot 3
		// is independent of these per-enemy settings.
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'R');
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'T');
    	world.levels.Add(level);
		level.scoreForStars[0] = 2750;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4200;

		level = new LevelInfo("stapler","stapler","stapler");
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2700;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3600;

		level = new LevelInfo("stapler","postit_yellow","stapler");
		// The letter goes on index 1, the middle of three names. The powers are added after the
		// customSetup call; both only change this level before its Add.
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'N');
		level.boardPowers.Add(6, BoardPower.DoubleWord);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2800;
		level.scoreForStars[1] = 3200;
		level.scoreForStars[2] = 3900;

		level = new LevelInfo("postit_green","multieye");
		level.boardPowers.Add(4, BoardPower.DoubleWord);
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'A');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4550;

		level = new LevelInfo("postit_yellow","frog","postit_green");
		level.boardPowers.Add(4, BoardPower.AttackAll);
		// Indexes 0 and 2 each get a letter, and the middle enemy gets none.
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'P');
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'L');
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3175;
		level.scoreForStars[2] = 3850;

		level = new LevelInfo("postit_yellow","vampire","blob");
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'V');
		level.boardPowers.Add(3, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("clock","ghost","notecard");
		// The letter goes on index 2, the last of three names, next to four powers on slots 0, 2,
		// 4 and 6.
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'G');
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4400;

		level = new LevelInfo("wolf","postit_green");
		// First TripleLetter, on slot 0, alongside a letter on enemy index 1.
		level.boardPowers.Add(0, BoardPower.TripleLetter);
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'W');
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3530;

		level = new LevelInfo("spikeyshell", "notecard", "healer");
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'H');
		level.boardPowers.Add(1, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 3900;
		level.scoreForStars[2] = 4500;

		// A single enemy with letter 'R' and no board powers. The cutoffs are 2000, 2500 and 3200.
		level = new LevelInfo("rolodex");
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'R');
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 2500;
		level.scoreForStars[2] = 3200;

		level = new LevelInfo("bat","rolodex","magicmirror");
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'D');
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3350;
		level.scoreForStars[2] = 3900;

		// All three enemies get letters, one each for indexes 0, 1 and 2, plus DoubleWord on 5 and
		// AttackAll on 6.
		level = new LevelInfo("postit_yellow","rolodex","postit_green");
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'H');
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'C');
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'S');
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4300;

		level = new LevelInfo("clock","rolodex","clock");
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'F');
		level.boardPowers.Add(4, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 5500;

		level = new LevelInfo("superblinker","rolodex","superblinker");
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'P');
		level.boardPowers.Add(4, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4200;
		level.scoreForStars[2] = 5300;

		level = new LevelInfo("octopus","notecard");
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'G');
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 4300;
		level.scoreForStars[2] = 5300;

		// TripleLetter on three odd slots, 3, 5 and 7, and DoubleLetter on 1, beside one immunity
		// letter on index 1.
		level = new LevelInfo("ghost_queen","postit_yellow");
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'M');
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(7, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("clock","stapler","octopus");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2800;
		level.scoreForStars[1] = 3300;
		level.scoreForStars[2] = 3800;

		// Two letters, on indexes 1 and 2, and TripleLetter on the top three slots, 5 to 7.
		level = new LevelInfo("grimreaper","rolodex","postit_yellow");
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'W');
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'L');
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.TripleLetter);
		level.boardPowers.Add(7, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2800;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3450;

		// Three identical enemies each get a different letter, 'A', 'B' and 'C'. Four powers fill
		// slots 4 to 7, added out of numeric order.
		level = new LevelInfo("rolodex","rolodex","rolodex");
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'A');
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'B');
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'C');
		level.boardPowers.Add(4, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.TripleLetter);
		level.boardPowers.Add(7, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4500;

		// TripleLetter on slots 0 and 2 of a one-enemy level, with cutoffs of 3500, 4500 and 5400.
		level = new LevelInfo("strongcupcake");
		level.boardPowers.Add(0, BoardPower.TripleLetter);
		level.boardPowers.Add(2, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 5400;

		level = new LevelInfo("magicmirror","strongcupcake","healer");
		level.boardPowers.Add(0, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3575;
		level.scoreForStars[2] = 4200;

		level = new LevelInfo("smartcupcake","smartcupcake");
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3700;
		level.scoreForStars[1] = 4250;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("jiggler","healer");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3700;
		level.scoreForStars[1] = 4200;
		level.scoreForStars[2] = 4600;

		// No powers and a narrow spread of cutoffs: 3300, 3500 and 3700, steps of only 200.
		level = new LevelInfo("slug","jiggler","slug");
    	world.levels.Add(level);
		level.scoreForStars[0] = 3300;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 3700;

		// Four powers on slots 4 to 7: one TripleLetter, two DoubleLetters and an AttackAll.
		level = new LevelInfo("smartcupcake","strongcupcake");
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 4000;
		level.scoreForStars[1] = 4600;
		level.scoreForStars[2] = 5250;

		level = new LevelInfo("ghost","jiggler","healer");
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3900;
		level.scoreForStars[2] = 4300;

		level = new LevelInfo("jiggler","grimreaper");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3400;
		level.scoreForStars[1] = 3900;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("clock","strongcupcake","grimreaper");
		level.boardPowers.Add(1, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 3800;
		level.scoreForStars[2] = 4200;

		level = new LevelInfo("smartcupcake","vampire");
		level.boardPowers.Add(1, BoardPower.TripleLetter);
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4350;

		// Three identical enemies; DoubleLetter, TripleLetter and AttackAll fill slots 5, 6 and 7.
		level = new LevelInfo("clock","clock","clock");
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.TripleLetter);
		level.boardPowers.Add(7, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3200;

		level = new LevelInfo("jiggler","jiggler","jiggler");
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3200;

		// A one-enemy baker level with TripleLetter on slot 2. A second single-baker level appears
		// later with different powers and cutoffs, so the names alone do not identify a level.
		level = new LevelInfo("baker");
		level.boardPowers.Add(2, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3700;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("baker", "healer");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(0, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("slug","baker","slug");
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(4, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4300;

		// Letter 'N' goes on index 0, the first name, while the powers sit on slots 0 and 5.
		level = new LevelInfo("rolodex","baker");
		level.boardPowers.Add(0, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'N');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3300;
		level.scoreForStars[1] = 3700;
		level.scoreForStars[2] = 4000;

		// Five powers over slots 2 and 4 to 7, including two TripleLetters.
		level = new LevelInfo("superoctopus","jiggler");
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5500;

		level = new LevelInfo("lightningbolt","baker","lightningbolt");
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
		world.levels.Add(level);
		level.scoreForStars[0] = 3600;
		level.scoreForStars[1] = 4200;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("lightningbolt","lightningbolt","jiggler");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		// Same five slots and powers as the other five-power baker levels here, each set written
		// out in full in its own block.
		level = new LevelInfo("baker", "grimreaper", "jiggler");
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleWord);
		world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4150;

		// First TripleWord, on slot 4 of a one-enemy level.
		level = new LevelInfo("superclock");
		level.boardPowers.Add(4, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4700;
		level.scoreForStars[2] = 5800;

		level = new LevelInfo("superclock","supertentacle");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("bat","supertentacle","superfairy");
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		// Two DoubleLetters on slots 1 and 2 and no word power.
		level = new LevelInfo("superclock","superoctopus");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3600;
		level.scoreForStars[2] = 4100;

		level = new LevelInfo("superblinker","supertentacle");
		level.boardPowers.Add(5, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4430;

		level = new LevelInfo("superblinker","vampire","superfairy");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3300;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4700;

		level = new LevelInfo("frog","superoctopus","pig");
		level.boardPowers.Add(1, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		// Letter 'N' on index 0, AttackAll on 5 and DoubleWord on 4. Cutoffs of 4000, 5000 and
		// 6000 step evenly by 1000.
		level = new LevelInfo("notecard","superfairy","superblinker");
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'N');
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.boardPowers.Add(4, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 4000;
		level.scoreForStars[1] = 5000;
		level.scoreForStars[2] = 6000;

		level = new LevelInfo("superoctopus","superclock","superblinker");
		level.boardPowers.Add(4, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("superclock","superclock");
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(3, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		// The Add comes before the board power here; the block still sets AttackAll on slot 5 and
		// three cutoffs.
		level = new LevelInfo("jigpire");
		world.levels.Add(level);
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4600;

		level = new LevelInfo("ghost_queen","jigpire","blob");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("vampire","jigpire","bat");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		// No powers and the tightest cutoffs in this stretch: 4500, 4700 and 4900, only 200 apart.
		level = new LevelInfo("fastreaper");
		world.levels.Add(level);
		level.scoreForStars[0] = 4500;
		level.scoreForStars[1] = 4700;
		level.scoreForStars[2] = 4900;

		level = new LevelInfo("superblinker","fastreaper","superoctopus");
		level.boardPowers.Add(1, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		// A letter on the only enemy, index 0, and no board powers.
		level = new LevelInfo("letterreaper");
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'T');
		world.levels.Add(level);
		level.scoreForStars[0] = 4000;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("lightningbolt","letterreaper","jigpire");
		level.boardPowers.Add(5, BoardPower.TripleWord);
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'P');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4700;

		// Four powers on slots 2, 3, 5 and 6, plus a letter on index 2, the last name.
		level = new LevelInfo("fastreaper", "superfairy", "letterreaper");
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'D');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		// Powers are added in descending slot order, 7 down to 4, with a letter on index 0.
		level = new LevelInfo("letterreaper","grimreaper","fastreaper");
		level.boardPowers.Add(7, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.AttackAll);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'R');
		world.levels.Add(level);
		level.scoreForStars[0] = 4000;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 4700;

		// TripleWord on 7 and AttackAll on 5, plus letter 'G' on index 1.
		level = new LevelInfo("baker","rolodex","blob");
		level.boardPowers.Add(7, BoardPower.TripleWord);
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'G');
		world.levels.Add(level);
		level.scoreForStars[0] = 2700;
		level.scoreForStars[1] = 3100;
		level.scoreForStars[2] = 3600;

		level = new LevelInfo("basic");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3400;

		// DoubleLetter and TripleLetter, with a wide spread of cutoffs: 2000, 3000 and 4500.
		level = new LevelInfo("strongeraser","smarteraser");
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 4500;

		// The letter goes on index 0, the first of the three names.
		level = new LevelInfo("frog","multieye","stapler");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'N');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		// Two TripleLetters and an AttackAll on slots 3 to 5. The cutoffs jump from 2600 to 4000,
		// a step of 1400.
		level = new LevelInfo("smarteraser","basic","strongeraser");
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2600;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("atom","healer");
		level.boardPowers.Add(0, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4300;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("atom","atom");
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4600;

		level = new LevelInfo("superoctopus","smarteraser","ghost");
		level.boardPowers.Add(6, BoardPower.DoubleWord);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 3500;

		level = new LevelInfo("clock","strongeraser","bat");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4200;

		level = new LevelInfo("stapler","superfairy","pig");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 3800;
		level.scoreForStars[2] = 4200;

		// TripleWord on 6, AttackAll on 4 and a letter on index 1.
		level = new LevelInfo("smarteraser","rolodex","multieye");
		level.boardPowers.Add(6, BoardPower.TripleWord);
		level.boardPowers.Add(4, BoardPower.AttackAll);
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'G');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("basic","wolf");
		level.boardPowers.Add(3, BoardPower.DoubleWord);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		// Letter 'F' on index 2, DoubleLetter on 3 and TripleWord on 7.
		level = new LevelInfo("superfairy","strongeraser","postit_yellow");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.TripleWord);
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'F');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4300;

		// The same name at indexes 0 and 2 around a different one, with DoubleLetter on 0 and
		// TripleWord on 6.
		level = new LevelInfo("hasteclock", "blob", "hasteclock");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		// Two enemies, no powers; the block only sets cutoffs of 3500, 4000 and 4500.
		level = new LevelInfo("hasteclock","grimreaper");
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("hasteclock","spikeyshell","clock");
		level.boardPowers.Add(1, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 3700;
		level.scoreForStars[2] = 4100;

		level = new LevelInfo("superfairy","octopus","atom");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 3600;
		level.scoreForStars[2] = 4000;

		level = new LevelInfo("letterreaper","hasteclock","stapler");
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'P');
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("fastreaper","basic","hasteclock");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3400;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4550;

		level = new LevelInfo("strongeraser","superfairy","smarteraser");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
		world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4400;
		level.scoreForStars[2] = 4900;

		// A single enemy with DoubleLetter on 0 and 2 and DoubleWord on 5.
		level = new LevelInfo("gigapinkers");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		level = new LevelInfo("bat_orange","bat_orange");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2400;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 4500;

		// Same enemy pair as an earlier level but a separate entry, with ZeroLetter on slot 0 and
		// cutoffs of 2000, 3200 and 3800.
		level = new LevelInfo("ghost","ghost");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 3200;
		level.scoreForStars[2] = 3800;

		level = new LevelInfo("lightningbolt","ghost","lightningbolt");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(1, BoardPower.ZeroLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 2600;
		level.scoreForStars[2] = 3100;

		// Slots 1 to 6 alternate ZeroLetter on 1, 3 and 5 with TripleLetter on 2 and 4, ending
		// with DoubleWord on 6.
		level = new LevelInfo("ghost_queen","ghost_green");
		level.boardPowers.Add(1, BoardPower.ZeroLetter);
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(3, BoardPower.ZeroLetter);
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.ZeroLetter);
		level.boardPowers.Add(6, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2600;
		level.scoreForStars[1] = 3700;
		level.scoreForStars[2] = 4900;

		level = new LevelInfo("ghost","frankenpig");
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 2500;
		level.scoreForStars[2] = 3500;

		level = new LevelInfo("fastreaper","healer");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.ZeroLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2900;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("clock","frankenpig","bat_orange");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(1, BoardPower.ZeroLetter);
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2200;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 4000;

		// Five powers, ZeroLetter on 3 and 4, then TripleWord, TripleLetter and AttackAll on 5 to
		// 7. The cutoffs run from 2000 to 3750 to 4400.
		level = new LevelInfo("fastreaper","grimreaper","frankenpig");
		level.boardPowers.Add(3, BoardPower.ZeroLetter);
		level.boardPowers.Add(4, BoardPower.ZeroLetter);
		level.boardPowers.Add(5, BoardPower.TripleWord);
		level.boardPowers.Add(6, BoardPower.TripleLetter);
		level.boardPowers.Add(7, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 3750;
		level.scoreForStars[2] = 4400;

		// Combines a ZeroLetter on slot 1 with a letter on enemy index 1; the board slot and the
		// enemy index are separate numbers.
		level = new LevelInfo("ghost_red","postit_yellow","hasteclock");
		level.boardPowers.Add(1, BoardPower.ZeroLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.waves[0].enemies[1].customSetup.Add("immunity_letter", 'H');
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("octopus","ghost_queen","blob");
		level.boardPowers.Add(1, BoardPower.TripleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 4400;
		level.scoreForStars[2] = 5100;

		level = new LevelInfo("vampire_orange");
		level.boardPowers.Add(3, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("bat_orange","vampire_orange","bat_orange");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("vampire_orange","baker");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		// DoubleLetter on slots 4 to 7, added from 7 down to 4.
		level = new LevelInfo("bat","ghost_queen");
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4750;

		level = new LevelInfo("grimreaper","hasteclock","grimreaper");
		level.boardPowers.Add(2, BoardPower.ZeroLetter);
		level.boardPowers.Add(3, BoardPower.ZeroLetter);
		level.boardPowers.Add(4, BoardPower.TripleWord);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3200;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 5800;

		// Slots 0 to 3 are added in the order 1, 0, 3, 2, giving ZeroLetter on 0 and 2,
		// DoubleLetter on 1 and TripleLetter on 3.
		level = new LevelInfo("ghost","ghost","ghost");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(2, BoardPower.ZeroLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("frankenpig","frankenpig");
		level.boardPowers.Add(4, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 5500;

		// A one-enemy level with no board powers; its only setup is the three cutoffs.
		level = new LevelInfo("frankenpigzilla");
		world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4600;

		level = new LevelInfo("hasteclock","frankenpigzilla","clock");
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;


		// Five powers on slots 0 and 4 to 7, added as 0, 5, 4, 7, 6.
		level = new LevelInfo("atom","vampire_orange","ghost_queen");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.boardPowers.Add(4, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4800;

		level = new LevelInfo("cupcake_velvet");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.ZeroLetter);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("blob_chef");
		level.boardPowers.Add(4, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("smartcupcake","bread");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		level = new LevelInfo("blob_chef","superfairy");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3300;
		level.scoreForStars[2] = 3700;

		level = new LevelInfo("clock","jiggler","blob_chef");
		level.boardPowers.Add(4, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		// Second single-baker level, with ZeroLetter on 0, DoubleLetter on 1 to 3 and AttackAll on
		// 7, and lower cutoffs than the first.
		level = new LevelInfo("baker");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4000;

		level = new LevelInfo("pig","bread","ghost");
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("smartcupcake","strongcupcake","smallcupcake");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 3000;
		level.scoreForStars[2] = 4000;

		level = new LevelInfo("blob_chef","lightningbolt","lightningbolt");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4500;

		level = new LevelInfo("octopus","blob_chef");
		level.boardPowers.Add(5, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 5000;

		level = new LevelInfo("blue_jiggler","blue_jiggler");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(1, BoardPower.ZeroLetter);
		level.boardPowers.Add(2, BoardPower.TripleLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 4000;
		level.scoreForStars[1] = 5000;
		level.scoreForStars[2] = 5500;

		// Five powers on slots 1 and 3 to 6, one of each kind used here besides TripleWord.
		level = new LevelInfo("frankenpig","fat_pig","pig");
		level.boardPowers.Add(1, BoardPower.ZeroLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.AttackAll);
		level.boardPowers.Add(5, BoardPower.DoubleWord);
		level.boardPowers.Add(6, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4200;
		level.scoreForStars[2] = 4700;

		level = new LevelInfo("fat_pig","octopus");
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4000;
		level.scoreForStars[2] = 4600;

		// Indexes 0 and 2 share a name but get different letters, 'F' and 'P'. customSetup is set
		// per enemy entry, not per name.
		level = new LevelInfo("postit_yellow","blue_jiggler", "postit_yellow");
		level.boardPowers.Add(4, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.DoubleLetter);
		level.boardPowers.Add(6, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
		level.waves[0].enemies[0].customSetup.Add("immunity_letter", 'F');
		level.waves[0].enemies[2].customSetup.Add("immunity_letter", 'P');
    	world.levels.Add(level);
		level.scoreForStars[0] = 2500;
		level.scoreForStars[1] = 3500;
		level.scoreForStars[2] = 4300;

		// Cutoffs of 1900, 2400 and 2900, steps of 500, with DoubleLetter on the end slots 0 and
		// 7.
		level = new LevelInfo("magicmirror","strongcupcake","superblinker");
		level.boardPowers.Add(0, BoardPower.DoubleLetter);
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 1900;
		level.scoreForStars[1] = 2400;
		level.scoreForStars[2] = 2900;

		// ZeroLetter covers three consecutive slots, 1 to 3, between a TripleLetter on 0 and a
		// DoubleWord on 4.
		level = new LevelInfo("blue_jiggler","wolf","blue_jiggler");
		level.boardPowers.Add(0, BoardPower.TripleLetter);
		level.boardPowers.Add(1, BoardPower.ZeroLetter);
		level.boardPowers.Add(2, BoardPower.ZeroLetter);
		level.boardPowers.Add(3, BoardPower.ZeroLetter);
		level.boardPowers.Add(4, BoardPower.DoubleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 5100;
		level.scoreForStars[2] = 5700;

		level = new LevelInfo("superoctopus","bread","jigpire");
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.TripleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4300;
		level.scoreForStars[2] = 4600;

		level = new LevelInfo("smartcupcake","cupcake_velvet","strongcupcake");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(2, BoardPower.DoubleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.TripleWord);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3500;
		level.scoreForStars[1] = 4500;
		level.scoreForStars[2] = 5000;

		// Five powers with ZeroLetter on slot 0; the cutoffs step 3000, 4050, 4500.
		level = new LevelInfo("blob_chef","fat_pig","cupcake_velvet");
		level.boardPowers.Add(0, BoardPower.ZeroLetter);
		level.boardPowers.Add(3, BoardPower.DoubleLetter);
		level.boardPowers.Add(4, BoardPower.DoubleWord);
		level.boardPowers.Add(5, BoardPower.AttackAll);
		level.boardPowers.Add(7, BoardPower.DoubleLetter);
    	world.levels.Add(level);
		level.scoreForStars[0] = 3000;
		level.scoreForStars[1] = 4050;
		level.scoreForStars[2] = 4500;

		// Last level in the list; a new level added after it must still come before the flag
		// assignment to be part of the loaded world.
		level = new LevelInfo("blob_chef","baker");
		level.boardPowers.Add(1, BoardPower.DoubleLetter);
		level.boardPowers.Add(2, BoardPower.ZeroLetter);
		level.boardPowers.Add(3, BoardPower.TripleLetter);
		level.boardPowers.Add(5, BoardPower.AttackAll);
    	world.levels.Add(level);
		level.scoreForStars[0] = 2000;
		level.scoreForStars[1] = 2300;
		level.scoreForStars[2] = 2700;

		// Reached only when every block above has run without throwing. From here IsLoaded returns
		// true and later Initialize calls return at once.
		m_bLoaded = true;
	}


	//-----------------------------------------
	//Set up a one-level test dungeon, add it to
	//the battle controller's list, and return it
	public static LevelInfo SetupTestDungeon()
	{
		// Setup the dungeon for the rotation event
		LevelInfo dungeon = new LevelInfo();
		// Built with the parameterless constructor, so no waves come from enemy names and all
		// seven are appended below. No scoreForStars are set, and the level never enters m_Worlds,
		// so GetWorldInfo cannot return it.
		dungeon.name="halloween2015";
		// The levels made in Initialize never set type; only these dungeon methods assign
		// LevelType.DUNGEON.
		dungeon.type = LevelType.DUNGEON;
		
		//randomize wave 1
		WaveInfo wave1 = new WaveInfo();		
		// Random.Range with int arguments excludes the upper bound, so this yields 0 to 4 and each
		// branch below has a 1 in 5 chance; the final else is the case for 4.
		int random = UnityEngine.Random.Range(0, 5);
		if(random == 0)
		{
			wave1.enemies.Add(new WaveEnemyInfo("ghost_green"));
		}
		else if(random == 1)
		{
			wave1.enemies.Add(new WaveEnemyInfo("ghost_red"));
			wave1.enemies.Add(new WaveEnemyInfo("bat_orange"));
		}
		else if(random == 2)
		{
			wave1.enemies.Add(new WaveEnemyInfo("bat"));
		}
		else if(random == 3)
		{
			wave1.enemies.Add(new WaveEnemyInfo("ghost"));
		}
		else
		{
			// Branches 3 and 4 both add a lone ghost, so that outcome comes up 2 times in 5, while
			// each other enemy set comes up 1 time in 5.
			wave1.enemies.Add(new WaveEnemyInfo("ghost"));
		}
		
		// overridesBoardPowers is set on every wave in this method, the fixed last wave included.
		// The dungeon level itself gets no boardPowers here.
		wave1.overridesBoardPowers = true;
		// A second, independent roll picks the powers, so up to 5 × 5 = 25 variants of this wave
		// exist. Branches 0 and 2 both put DoubleLetter on slot 3, and 2 adds slot 4.
		int bpr = UnityEngine.Random.Range(0, 5);
		if(bpr == 0)
		{
			wave1.boardPowers.Add(3, BoardPower.DoubleLetter);
		}
		else if(bpr == 1)
		{
			wave1.boardPowers.Add(5, BoardPower.TripleLetter);
		}
		else if(bpr == 2)
		{
			wave1.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave1.boardPowers.Add(4, BoardPower.DoubleLetter);
		}
		else if(bpr == 3)
		{
			wave1.boardPowers.Add(4, BoardPower.DoubleWord);
		}
		else
		{
			wave1.boardPowers.Add(1, BoardPower.TripleLetter);
		}
		
		//randomize wave 2
		WaveInfo wave2 = new WaveInfo();
		// Each rolled wave repeats this pattern: an enemy roll, then a power roll. That is 12
		// draws in a fixed order, so the same Unity Random state rebuilds the same dungeon, and up
		// to 25^6 = 244,140,625 combinations exist across waves 1 to 6.
		int random2 = UnityEngine.Random.Range(0, 5);
		if(random2 == 0)
		{
			wave2.enemies.Add(new WaveEnemyInfo("bat"));
			wave2.enemies.Add(new WaveEnemyInfo("ghost"));
		}
		else if(random2 == 1)
		{
			wave2.enemies.Add(new WaveEnemyInfo("fastreaper"));
		}
		else if(random2 == 2)
		{
			wave2.enemies.Add(new WaveEnemyInfo("vampire"));
			// Branches 2 and 4 both pair an enemy with bat_orange, so bat_orange is in this wave 2
			// times in 5.
			wave2.enemies.Add(new WaveEnemyInfo("bat_orange"));
		}
		else if(random2 == 3)
		{
			wave2.enemies.Add(new WaveEnemyInfo("ghost_queen"));
		}
		else
		{
			wave2.enemies.Add(new WaveEnemyInfo("ghost_red"));
			wave2.enemies.Add(new WaveEnemyInfo("bat_orange"));
		}
		
		wave2.overridesBoardPowers = true;
		int bpr2 = UnityEngine.Random.Range(0, 5);
		// Wave 2 has its own power table. Branch 2 here fills four slots, 1, 3, 5 and 6, the most
		// of its five options.
		if(bpr2 == 0)
		{
			wave2.boardPowers.Add(0, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(1, BoardPower.DoubleLetter);
		}
		else if(bpr2 == 1)
		{
			wave2.boardPowers.Add(2, BoardPower.TripleLetter);
			wave2.boardPowers.Add(6, BoardPower.AttackAll);
		}
		else if(bpr2 == 2)
		{
			wave2.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(5, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(6, BoardPower.AttackAll);
		}
		else if(bpr2 == 3)
		{
			wave2.boardPowers.Add(5, BoardPower.DoubleWord);
		}
		else
		{
			wave2.boardPowers.Add(2, BoardPower.TripleLetter);
			wave2.boardPowers.Add(5, BoardPower.TripleLetter);
		}
		
		//randomize wave 3
		WaveInfo wave3 = new WaveInfo();
		// Wave 3 outcomes hold one or two enemies.
		int random3 = UnityEngine.Random.Range(0, 5);
		if(random3 == 0)
		{
			wave3.enemies.Add(new WaveEnemyInfo("ghost_queen"));
		}
		else if(random3 == 1)
		{
			wave3.enemies.Add(new WaveEnemyInfo("fastreaper"));
			wave3.enemies.Add(new WaveEnemyInfo("ghost"));
		}
		else if(random3 == 2)
		{
			wave3.enemies.Add(new WaveEnemyInfo("frankenpig"));
			wave3.enemies.Add(new WaveEnemyInfo("bat"));
		}
		else if(random3 == 3)
		{
			wave3.enemies.Add(new WaveEnemyInfo("vampire_orange"));
		}
		else
		{
			wave3.enemies.Add(new WaveEnemyInfo("bat"));
			wave3.enemies.Add(new WaveEnemyInfo("bat_orange"));
		}
		
		wave3.overridesBoardPowers = true;
		// Wave 3 powers: branch 1 adds slot 5 before slot 3; the slot number travels with each
		// power, not the call order.
		int bpr3 = UnityEngine.Random.Range(0, 5);
		if(bpr3 == 0)
		{
			wave3.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave3.boardPowers.Add(4, BoardPower.AttackAll);
		}
		else if(bpr3 == 1)
		{
			wave3.boardPowers.Add(5, BoardPower.TripleLetter);
			wave3.boardPowers.Add(3, BoardPower.DoubleLetter);
		}
		else if(bpr3 == 2)
		{
			wave3.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave3.boardPowers.Add(4, BoardPower.DoubleLetter);
		}
		else if(bpr3 == 3)
		{
			wave3.boardPowers.Add(4, BoardPower.DoubleWord);
		}
		else
		{
			wave3.boardPowers.Add(1, BoardPower.TripleLetter);
		}
		
		//randomize wave 4
		WaveInfo wave4 = new WaveInfo();
		// Wave 4 outcomes hold two or three enemies.
		int random4 = UnityEngine.Random.Range(0, 5);
		if(random4 == 0)
		{
			wave4.enemies.Add(new WaveEnemyInfo("ghost"));
			wave4.enemies.Add(new WaveEnemyInfo("fastreaper"));
		}
		else if(random4 == 1)
		{
			wave4.enemies.Add(new WaveEnemyInfo("bat_orange"));
			wave4.enemies.Add(new WaveEnemyInfo("ghost_red"));
			wave4.enemies.Add(new WaveEnemyInfo("ghost"));
		}
		else if(random4 == 2)
		{
			wave4.enemies.Add(new WaveEnemyInfo("vampire_orange"));
			wave4.enemies.Add(new WaveEnemyInfo("ghost_red"));
		}
		else if(random4 == 3)
		{
			// Branch 3 adds the same name three times; each call creates its own WaveEnemyInfo
			// entry.
			wave4.enemies.Add(new WaveEnemyInfo("grimreaper"));
			wave4.enemies.Add(new WaveEnemyInfo("grimreaper"));
			wave4.enemies.Add(new WaveEnemyInfo("grimreaper"));
		}
		else
		{
			wave4.enemies.Add(new WaveEnemyInfo("ghost"));
			wave4.enemies.Add(new WaveEnemyInfo("ghost_red"));
			wave4.enemies.Add(new WaveEnemyInfo("ghost_green"));
		}
		
		wave4.overridesBoardPowers = true;
		// Branch 1 puts TripleLetter on 5 and 6 and AttackAll on 4, added in the order 5, 6, 4.
		int bpr4 = UnityEngine.Random.Range(0, 5);
		if(bpr4 == 0)
		{
			wave4.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(6, BoardPower.TripleWord);
		}
		else if(bpr4 == 1)
		{
			wave4.boardPowers.Add(5, BoardPower.TripleLetter);
			wave4.boardPowers.Add(6, BoardPower.TripleLetter);
			wave4.boardPowers.Add(4, BoardPower.AttackAll);
		}
		else if(bpr4 == 2)
		{
			wave4.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(4, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(5, BoardPower.DoubleWord);
		}
		else if(bpr4 == 3)
		{
			wave4.boardPowers.Add(4, BoardPower.DoubleWord);
		}
		else
		{
			wave4.boardPowers.Add(1, BoardPower.TripleLetter);
			wave4.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(5, BoardPower.TripleLetter);
		}
		
		//randomize wave 5
		WaveInfo wave5 = new WaveInfo();
		int random5 = UnityEngine.Random.Range(0, 5);
		if(random5 == 0)
		{
			wave5.enemies.Add(new WaveEnemyInfo("vampire_orange"));
		}
		else if(random5 == 1)
		{
			wave5.enemies.Add(new WaveEnemyInfo("ghost_queen"));
		}
		else if(random5 == 2)
		{
			wave5.enemies.Add(new WaveEnemyInfo("bat"));
			wave5.enemies.Add(new WaveEnemyInfo("ghost"));
		}
		else if(random5 == 3)
		{
			wave5.enemies.Add(new WaveEnemyInfo("frankenpig"));
			wave5.enemies.Add(new WaveEnemyInfo("vampire"));
		}
		else
		{
			wave5.enemies.Add(new WaveEnemyInfo("frankenpig"));
			wave5.enemies.Add(new WaveEnemyInfo("bat"));
			wave5.enemies.Add(new WaveEnemyInfo("ghost_red"));
		}
		
		wave5.overridesBoardPowers = true;
		// Branch 1 covers the top four slots, 4 to 7, with TripleLetter; branch 2 covers the
		// bottom three, 0 to 2, with DoubleLetter.
		int bpr5 = UnityEngine.Random.Range(0, 5);
		if(bpr5 == 0)
		{
			wave5.boardPowers.Add(3, BoardPower.DoubleLetter);
		}
		else if(bpr5 == 1)
		{
			wave5.boardPowers.Add(4, BoardPower.TripleLetter);
			wave5.boardPowers.Add(5, BoardPower.TripleLetter);
			wave5.boardPowers.Add(6, BoardPower.TripleLetter);
			wave5.boardPowers.Add(7, BoardPower.TripleLetter);
		}
		else if(bpr5 == 2)
		{
			wave5.boardPowers.Add(0, BoardPower.DoubleLetter);
			wave5.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave5.boardPowers.Add(2, BoardPower.DoubleLetter);
		}
		else if(bpr5 == 3)
		{
			wave5.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave5.boardPowers.Add(6, BoardPower.DoubleWord);
		}
		else
		{
			wave5.boardPowers.Add(1, BoardPower.TripleLetter);
			wave5.boardPowers.Add(5, BoardPower.AttackAll);
		}
		
		//randomize wave 6
		WaveInfo wave6 = new WaveInfo();
		// Wave 6 outcomes again hold two or three enemies.
		int random6 = UnityEngine.Random.Range(0, 5);
		if(random6 == 0)
		{
			wave6.enemies.Add(new WaveEnemyInfo("ghost_queen"));
			wave6.enemies.Add(new WaveEnemyInfo("ghost"));
		}
		else if(random6 == 1)
		{
			wave6.enemies.Add(new WaveEnemyInfo("vampire_orange"));
			wave6.enemies.Add(new WaveEnemyInfo("vampire"));
		}
		else if(random6 == 2)
		{
			wave6.enemies.Add(new WaveEnemyInfo("bat_orange"));
			wave6.enemies.Add(new WaveEnemyInfo("ghost_red"));
			wave6.enemies.Add(new WaveEnemyInfo("bat_orange"));
		}
		else if(random6 == 3)
		{
			wave6.enemies.Add(new WaveEnemyInfo("ghost"));
			wave6.enemies.Add(new WaveEnemyInfo("frankenpig"));
		}
		else
		{
			wave6.enemies.Add(new WaveEnemyInfo("fastreaper"));
			wave6.enemies.Add(new WaveEnemyInfo("ghost_green"));
			wave6.enemies.Add(new WaveEnemyInfo("bat_orange"));
		}
		
		wave6.overridesBoardPowers = true;
		int bpr6 = UnityEngine.Random.Range(0, 5);
		if(bpr6 == 0)
		{
			wave6.boardPowers.Add(5, BoardPower.DoubleWord);
			wave6.boardPowers.Add(6, BoardPower.AttackAll);
		}
		else if(bpr6 == 1)
		{
			wave6.boardPowers.Add(5, BoardPower.DoubleWord);
			wave6.boardPowers.Add(0, BoardPower.TripleLetter);
		}
		else if(bpr6 == 2)
		{
			wave6.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave6.boardPowers.Add(2, BoardPower.TripleLetter);
			wave6.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave6.boardPowers.Add(4, BoardPower.TripleLetter);
			wave6.boardPowers.Add(5, BoardPower.DoubleLetter);
			wave6.boardPowers.Add(6, BoardPower.TripleLetter);
			// Branch 2 is the largest table in this method: seven entries on slots 1 to 7,
			// alternating DoubleLetter and TripleLetter, then AttackAll on 7.
			wave6.boardPowers.Add(7, BoardPower.AttackAll);
		}
		else if(bpr6 == 3)
		{
			wave6.boardPowers.Add(5, BoardPower.DoubleWord);
		}
		else
		{
			wave6.boardPowers.Add(6, BoardPower.TripleWord);
		}
		
		//slap on a boss
		WaveInfo wave7 = new WaveInfo();
		// This wave makes no rolls: the same three enemies, with frankenpigzilla in the middle,
		// and the same three powers every time.
		wave7.enemies.Add(new WaveEnemyInfo("bat_orange"));
		wave7.enemies.Add(new WaveEnemyInfo("frankenpigzilla"));
		wave7.enemies.Add(new WaveEnemyInfo("bat"));
		
		wave7.overridesBoardPowers = true;
		wave7.boardPowers.Add(4, BoardPower.DoubleLetter);
		wave7.boardPowers.Add(5, BoardPower.TripleLetter);
		wave7.boardPowers.Add(6, BoardPower.DoubleWord);
		
		
		// Waves are appended in build order, so the fixed wave is the last one added. Every roll
		// already happened above, so this order does not change which variants were picked.
		dungeon.waves.Add(wave1);
		dungeon.waves.Add(wave2);
		dungeon.waves.Add(wave3);
		dungeon.waves.Add(wave4);
		dungeon.waves.Add(wave5);
		dungeon.waves.Add(wave6);
		dungeon.waves.Add(wave7);
		
		
		//Load and run it!
		BattleController.QueueLevel( dungeon );
        // Returns the dungeon just passed to QueueLevel. Each call builds and rolls a new one, so
        // two calls pass two separately rolled dungeons.
        return dungeon;
	}

	//-----------------------------------------
	//Set up a one-level event dungeon, add it to
	//the battle controller's list, and return it
	public static LevelInfo SetupStuffedDungeon()
	{
		// Setup the dungeon for the rotation event
		LevelInfo dungeon = new LevelInfo();
		// Same layout as SetupTestDungeon: parameterless constructor, DUNGEON type, six rolled
		// waves and one fixed wave. It differs in the name, the enemy tables and the final enemy.
		dungeon.name="stuffed2016";
		dungeon.type = LevelType.DUNGEON;
		
		//randomize wave 1
		WaveInfo wave1 = new WaveInfo();		
		// The same 0-to-4 roll, but here branches 3 and 4 differ, bread alone against bread with
		// smallcupcake, so each of the five enemy sets has a 1 in 5 chance.
		int random = UnityEngine.Random.Range(0, 5);
		if(random == 0)
		{
			wave1.enemies.Add(new WaveEnemyInfo("strongcupcake"));
		}
		else if(random == 1)
		{
			wave1.enemies.Add(new WaveEnemyInfo("smallcupcake"));
			wave1.enemies.Add(new WaveEnemyInfo("smallcupcake"));
		}
		else if(random == 2)
		{
			wave1.enemies.Add(new WaveEnemyInfo("smartcupcake"));
		}
		else if(random == 3)
		{
			wave1.enemies.Add(new WaveEnemyInfo("bread"));
		}
		else
		{
			wave1.enemies.Add(new WaveEnemyInfo("bread"));
			wave1.enemies.Add(new WaveEnemyInfo("smallcupcake"));
		}
		
		wave1.overridesBoardPowers = true;
		// The power branches of waves 1 to 6, and the fixed powers of wave 7, match
		// SetupTestDungeon slot for slot. They are separate copies, so editing one method's table
		// leaves the other unchanged.
		int bpr = UnityEngine.Random.Range(0, 5);
		if(bpr == 0)
		{
			wave1.boardPowers.Add(3, BoardPower.DoubleLetter);
		}
		else if(bpr == 1)
		{
			wave1.boardPowers.Add(5, BoardPower.TripleLetter);
		}
		else if(bpr == 2)
		{
			wave1.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave1.boardPowers.Add(4, BoardPower.DoubleLetter);
		}
		else if(bpr == 3)
		{
			wave1.boardPowers.Add(4, BoardPower.DoubleWord);
		}
		else
		{
			wave1.boardPowers.Add(1, BoardPower.TripleLetter);
		}
		
		//randomize wave 2
		WaveInfo wave2 = new WaveInfo();
		int random2 = UnityEngine.Random.Range(0, 5);
		if(random2 == 0)
		{
			wave2.enemies.Add(new WaveEnemyInfo("cupcake_velvet"));
			wave2.enemies.Add(new WaveEnemyInfo("blue_jiggler"));
		}
		else if(random2 == 1)
		{
			wave2.enemies.Add(new WaveEnemyInfo("smartcupcake"));
		}
		else if(random2 == 2)
		{
			wave2.enemies.Add(new WaveEnemyInfo("blob_chef"));
			wave2.enemies.Add(new WaveEnemyInfo("bread"));
		}
		else if(random2 == 3)
		{
			wave2.enemies.Add(new WaveEnemyInfo("fat_pig"));
		}
		else
		{
			// bread is added twice, giving a two-enemy wave from one name.
			wave2.enemies.Add(new WaveEnemyInfo("bread"));
			wave2.enemies.Add(new WaveEnemyInfo("bread"));
		}
		
		wave2.overridesBoardPowers = true;
		int bpr2 = UnityEngine.Random.Range(0, 5);
		if(bpr2 == 0)
		{
			wave2.boardPowers.Add(0, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(1, BoardPower.DoubleLetter);
		}
		else if(bpr2 == 1)
		{
			wave2.boardPowers.Add(2, BoardPower.TripleLetter);
			wave2.boardPowers.Add(6, BoardPower.AttackAll);
		}
		else if(bpr2 == 2)
		{
			wave2.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(5, BoardPower.DoubleLetter);
			wave2.boardPowers.Add(6, BoardPower.AttackAll);
		}
		else if(bpr2 == 3)
		{
			wave2.boardPowers.Add(5, BoardPower.DoubleWord);
		}
		else
		{
			wave2.boardPowers.Add(2, BoardPower.TripleLetter);
			wave2.boardPowers.Add(5, BoardPower.TripleLetter);
		}
		
		//randomize wave 3
		WaveInfo wave3 = new WaveInfo();
		// Wave 3 outcomes hold one or two enemies; only branches 2 and 4 give two.
		int random3 = UnityEngine.Random.Range(0, 5);
		if(random3 == 0)
		{
			wave3.enemies.Add(new WaveEnemyInfo("smartcupcake"));
		}
		else if(random3 == 1)
		{
			wave3.enemies.Add(new WaveEnemyInfo("blob_chef"));
		}
		else if(random3 == 2)
		{
			wave3.enemies.Add(new WaveEnemyInfo("blue_jiggler"));
			wave3.enemies.Add(new WaveEnemyInfo("smallcupcake"));
		}
		else if(random3 == 3)
		{
			wave3.enemies.Add(new WaveEnemyInfo("strongcupcake"));
		}
		else
		{
			wave3.enemies.Add(new WaveEnemyInfo("bread"));
			wave3.enemies.Add(new WaveEnemyInfo("smallcupcake"));
		}
		
		wave3.overridesBoardPowers = true;
		int bpr3 = UnityEngine.Random.Range(0, 5);
		if(bpr3 == 0)
		{
			wave3.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave3.boardPowers.Add(4, BoardPower.AttackAll);
		}
		else if(bpr3 == 1)
		{
			wave3.boardPowers.Add(5, BoardPower.TripleLetter);
			wave3.boardPowers.Add(3, BoardPower.DoubleLetter);
		}
		else if(bpr3 == 2)
		{
			wave3.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave3.boardPowers.Add(4, BoardPower.DoubleLetter);
		}
		else if(bpr3 == 3)
		{
			wave3.boardPowers.Add(4, BoardPower.DoubleWord);
		}
		else
		{
			wave3.boardPowers.Add(1, BoardPower.TripleLetter);
		}
		
		//randomize wave 4
		WaveInfo wave4 = new WaveInfo();
		int random4 = UnityEngine.Random.Range(0, 5);
		if(random4 == 0)
		{
			wave4.enemies.Add(new WaveEnemyInfo("strongcupcake"));
			wave4.enemies.Add(new WaveEnemyInfo("smallcupcake"));
		}
		else if(random4 == 1)
		{
			wave4.enemies.Add(new WaveEnemyInfo("bread"));
			wave4.enemies.Add(new WaveEnemyInfo("bread"));
		}
		else if(random4 == 2)
		{
			wave4.enemies.Add(new WaveEnemyInfo("cupcake_velvet"));
		}
		else if(random4 == 3)
		{
			// Two blue_jiggler entries; the wave 5 table below also has a branch with the same
			// pair.
			wave4.enemies.Add(new WaveEnemyInfo("blue_jiggler"));
			wave4.enemies.Add(new WaveEnemyInfo("blue_jiggler"));
		}
		else
		{
			wave4.enemies.Add(new WaveEnemyInfo("smallcupcake"));
			wave4.enemies.Add(new WaveEnemyInfo("blue_jiggler"));
			wave4.enemies.Add(new WaveEnemyInfo("smallcupcake"));
		}
		
		wave4.overridesBoardPowers = true;
		int bpr4 = UnityEngine.Random.Range(0, 5);
		if(bpr4 == 0)
		{
			wave4.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(6, BoardPower.TripleWord);
		}
		else if(bpr4 == 1)
		{
			wave4.boardPowers.Add(5, BoardPower.TripleLetter);
			wave4.boardPowers.Add(6, BoardPower.TripleLetter);
			wave4.boardPowers.Add(4, BoardPower.AttackAll);
		}
		else if(bpr4 == 2)
		{
			wave4.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(4, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(5, BoardPower.DoubleWord);
		}
		else if(bpr4 == 3)
		{
			wave4.boardPowers.Add(4, BoardPower.DoubleWord);
		}
		else
		{
			wave4.boardPowers.Add(1, BoardPower.TripleLetter);
			wave4.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave4.boardPowers.Add(5, BoardPower.TripleLetter);
		}
		
		//randomize wave 5
		WaveInfo wave5 = new WaveInfo();
		// Wave 5 outcomes hold one to three enemies, with bread in 2 of the 5 branches.
		int random5 = UnityEngine.Random.Range(0, 5);
		if(random5 == 0)
		{
			wave5.enemies.Add(new WaveEnemyInfo("jigpire"));
		}
		else if(random5 == 1)
		{
			wave5.enemies.Add(new WaveEnemyInfo("jiggler"));
		}
		else if(random5 == 2)
		{
			wave5.enemies.Add(new WaveEnemyInfo("blue_jiggler"));
			wave5.enemies.Add(new WaveEnemyInfo("blue_jiggler"));
		}
		else if(random5 == 3)
		{
			wave5.enemies.Add(new WaveEnemyInfo("jiggler"));
			wave5.enemies.Add(new WaveEnemyInfo("bread"));
		}
		else
		{
			wave5.enemies.Add(new WaveEnemyInfo("bread"));
			wave5.enemies.Add(new WaveEnemyInfo("blob_chef"));
			wave5.enemies.Add(new WaveEnemyInfo("bread"));
		}
		
		wave5.overridesBoardPowers = true;
		// Same wave 5 power table as the other dungeon: branch 1 fills slots 4 to 7 with
		// TripleLetter.
		int bpr5 = UnityEngine.Random.Range(0, 5);
		if(bpr5 == 0)
		{
			wave5.boardPowers.Add(3, BoardPower.DoubleLetter);
		}
		else if(bpr5 == 1)
		{
			wave5.boardPowers.Add(4, BoardPower.TripleLetter);
			wave5.boardPowers.Add(5, BoardPower.TripleLetter);
			wave5.boardPowers.Add(6, BoardPower.TripleLetter);
			wave5.boardPowers.Add(7, BoardPower.TripleLetter);
		}
		else if(bpr5 == 2)
		{
			wave5.boardPowers.Add(0, BoardPower.DoubleLetter);
			wave5.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave5.boardPowers.Add(2, BoardPower.DoubleLetter);
		}
		else if(bpr5 == 3)
		{
			wave5.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave5.boardPowers.Add(6, BoardPower.DoubleWord);
		}
		else
		{
			wave5.boardPowers.Add(1, BoardPower.TripleLetter);
			wave5.boardPowers.Add(5, BoardPower.AttackAll);
		}
		
		//randomize wave 6
		WaveInfo wave6 = new WaveInfo();
		// Wave 6: smallcupcake appears in 3 of the 5 branches, and three times in branch 4.
		int random6 = UnityEngine.Random.Range(0, 5);
		if(random6 == 0)
		{
			wave6.enemies.Add(new WaveEnemyInfo("cupcake_velvet"));
			wave6.enemies.Add(new WaveEnemyInfo("strongcupcake"));
		}
		else if(random6 == 1)
		{
			wave6.enemies.Add(new WaveEnemyInfo("smallcupcake"));
			wave6.enemies.Add(new WaveEnemyInfo("blob_chef"));
		}
		else if(random6 == 2)
		{
			wave6.enemies.Add(new WaveEnemyInfo("smallcupcake"));
			wave6.enemies.Add(new WaveEnemyInfo("bread"));
		}
		else if(random6 == 3)
		{
			wave6.enemies.Add(new WaveEnemyInfo("blob_chef"));
		}
		else
		{
			wave6.enemies.Add(new WaveEnemyInfo("smallcupcake"));
			wave6.enemies.Add(new WaveEnemyInfo("smallcupcake"));
			wave6.enemies.Add(new WaveEnemyInfo("smallcupcake"));
		}
		
		wave6.overridesBoardPowers = true;
		// Branch 2 again fills seven slots, 1 to 7, the largest power set in this method.
		int bpr6 = UnityEngine.Random.Range(0, 5);
		if(bpr6 == 0)
		{
			wave6.boardPowers.Add(5, BoardPower.DoubleWord);
			wave6.boardPowers.Add(6, BoardPower.AttackAll);
		}
		else if(bpr6 == 1)
		{
			wave6.boardPowers.Add(5, BoardPower.DoubleWord);
			wave6.boardPowers.Add(0, BoardPower.TripleLetter);
		}
		else if(bpr6 == 2)
		{
			wave6.boardPowers.Add(1, BoardPower.DoubleLetter);
			wave6.boardPowers.Add(2, BoardPower.TripleLetter);
			wave6.boardPowers.Add(3, BoardPower.DoubleLetter);
			wave6.boardPowers.Add(4, BoardPower.TripleLetter);
			wave6.boardPowers.Add(5, BoardPower.DoubleLetter);
			wave6.boardPowers.Add(6, BoardPower.TripleLetter);
			wave6.boardPowers.Add(7, BoardPower.AttackAll);
		}
		else if(bpr6 == 3)
		{
			wave6.boardPowers.Add(5, BoardPower.DoubleWord);
		}
		else
		{
			wave6.boardPowers.Add(6, BoardPower.TripleWord);
		}
		
		//slap on a boss
		WaveInfo wave7 = new WaveInfo();
		// The fixed wave holds a single baker, against three enemies in the other dungeon's final
		// wave, while its three powers match that wave's.
		wave7.enemies.Add(new WaveEnemyInfo("baker"));
		
		wave7.overridesBoardPowers = true;
		wave7.boardPowers.Add(4, BoardPower.DoubleLetter);
		wave7.boardPowers.Add(5, BoardPower.TripleLetter);
		wave7.boardPowers.Add(6, BoardPower.DoubleWord);
		
		
		// Appended in build order, so the fixed baker wave is the last one added.
		dungeon.waves.Add(wave1);
		dungeon.waves.Add(wave2);
		dungeon.waves.Add(wave3);
		dungeon.waves.Add(wave4);
		dungeon.waves.Add(wave5);
		dungeon.waves.Add(wave6);
		dungeon.waves.Add(wave7);
		
		
		//Load and run it!
		BattleController.QueueLevel( dungeon );
        // Returns the same dungeon given to QueueLevel; a fresh one is rolled and passed on each
        // call.
        return dungeon;
	}

	//-----------------------------------------
	//delete and clean up the world list
	public static void Cleanup()
	{
		// Empties the existing list rather than replacing it. WorldInfo objects a caller already
		// got from GetWorldInfo are dropped from the library but not changed by this call.
		m_Worlds.Clear();
		// Resetting the flag lets the next Initialize rebuild the single world from the start
		// instead of returning at its guard.
		m_bLoaded = false;
	}

	//-----------------------------------------
	//Look up a world info object from its index
	public static WorldInfo GetWorldInfo( int nIndex )
	{
        // Only the upper bound is tested: an index at or past Count gives null (with one world,
        // index 1 gives null), while a negative index passes the test and List indexing throws
        // ArgumentOutOfRangeException.
        if (m_Worlds.Count > nIndex)
            return m_Worlds[nIndex];
        // Also the result for every index before Initialize has run or after Cleanup, since the
        // list is then empty.
        return null;
	}

	//-----------------------------------------
	//how many worlds do we have?
	public static int NumWorlds
    {
        // Reads the live list count: 0 before Initialize and after Cleanup, 1 after one completed
        // Initialize.
        get { return m_Worlds.Count; }
    }

	//-----------------------------------------
	// Is the library loaded?
	public static bool IsLoaded()
	{
		// True only between a completed Initialize and the next Cleanup. The dungeon methods do
		// not check it; they build their levels whether or not the library is loaded.
		return m_bLoaded;
	}
}
