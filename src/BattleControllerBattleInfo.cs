/*
 * Holds per-battle state: wave number, character roster, board, winner and word-play flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleControllerBattleInfo
{
	public int					currentWave;
	public List<CharacterBase>			m_Characters = new List<CharacterBase>();
	public Board				board;
	public CharacterBase		winner;
	public bool readyForNextWave = true;
	public string lastHumanWord = string.Empty;
	public string lastPlayedWord = string.Empty;
	public bool wordTimerEnabled = true;
	
	public BattleControllerBattleInfo()
	{
	}
	
	public List<CharacterBase> Characters 
	{ 
		get { return m_Characters; }
	}
	
	public CharacterBase Player
	{
		// Takes index 0 as the player; an empty roster throws.
		get { return m_Characters[0]; }
	}
	
	public List<CharacterBase> Enemies
	{
		get
		{
			// Built anew on each read, skipping nulls and player characters, so adding to it
			// leaves m_Characters unchanged.
			List<CharacterBase> enemies = new List<CharacterBase>();
			foreach (CharacterBase character in m_Characters)
			{
				if (character != null && !character.IsPlayer())
				{
					enemies.Add(character);
				}	
			}
			
			return enemies;
		}
	}
}
