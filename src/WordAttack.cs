using System;
using System.Collections.Generic;
using CustomData;
using RPGSystem;
using UnityEngine;

/// <summary>
/// data collected by the BattleController during word entry
/// </summary>
public class WordAttackInfo
{
	/// <summary>
	/// Played tiles in order; WordAttack consumes them from the front, one per step.
	/// </summary>
	public List<Tile>		tiles;
	public string			word;
	public List<CharacterBase>	damageTargets;
	public int 				totalPoints;
	public List<BoardPower> wordSpecials = new List<BoardPower>();
	public Dictionary<Tile, BoardPower> tileSpecials = new Dictionary<Tile, BoardPower>();
	/// <summary>
	/// Not read by WordAttack; the last-tile flag it sets is SaveGameData.b_lastTile.
	/// </summary>
	public bool				m_LastTile;
	
	public WordAttackInfo()
	{
		tiles = new List<Tile>();
		word = string.Empty;
		damageTargets = new List<CharacterBase>();
	}
}

/// <summary>
/// spell/ability used when a human player or AI opponent plays a word
/// </summary>
public class WordAttack : Spell
{
	/// <summary>
	/// Shared with the caller; Update removes tiles from this info as they are played.
	/// </summary>
	protected WordAttackInfo m_WordAttackInfo;
	protected float m_fWaitTimer;
	
	public WordAttack(CharacterBase user, WordAttackInfo attackInfo) : base (user)
	{
		m_WordAttackInfo = attackInfo;
		m_ShowAbility = false;
	}
	
	/// <summary>
	/// Plays one tile per call, then waits 0.6 s before the next; when no tiles remain it snaps
	/// selected tiles back and finishes.
	/// </summary>
	public override void Update()
	{
		if(m_fWaitTimer>0.0f)
		{
			m_fWaitTimer -= Time.deltaTime;
			return;
		}
		
		BattleController battle_controller = UnityEngine.Object.FindObjectOfType(typeof(BattleController)) as BattleController;
		// With no living targets the spell ends at once, leaving any remaining tiles unplayed.
		if(!m_User.AnyTargetsAvailable())
		{
			m_Phase = SpellPhase.Done;
			return;
		}
		//check for all enemies dead, if all dead then player spell autocomlpetes
		//this should apparently only apply to the players wordattack
		if (m_User.IsPlayer() && m_WordAttackInfo.damageTargets.Count == 1 && m_WordAttackInfo.damageTargets[0].Health <= 0)
		{
			m_WordAttackInfo.damageTargets.Clear();
			foreach (CharacterBase target in battle_controller.Enemies)
			{
				if (target.IsAlive)
				{
					m_WordAttackInfo.damageTargets.Add(target);
					break;
				}
			}
		}
		if (m_WordAttackInfo.tiles.Count > 0)
		{
			//wait for attack to be done to deselect the tiles
			SaveGameData.m_bAttackComplete = false;
			
			// Tell the user to play the attack animation
			m_User.vPlayAttackAnim();
			// Both branches set the same delay.
			if (battle_controller.m_RoundInfo.turnOwner.IsPlayer())
			{
				m_fWaitTimer = 0.6f;
			}	
			else
			{
				m_fWaitTimer = 0.6f;
			}
			
			Tile theTile = m_WordAttackInfo.tiles[0];
			
			StatSystem Stats = UnityEngine.Object.FindObjectOfType<StatSystem>();
			//Check if tile is a powerup 
			if(theTile.powerUpInfo!=null && theTile.powerUpInfo.applyToAttacker)
			{ 
				// Create the attack info for powerup
				SingleTileAttackInfo attackInfo = new SingleTileAttackInfo();
				attackInfo.theTile = theTile;
				attackInfo.damageAmount = 0;
				attackInfo.attacker = m_User;
				attackInfo.target = null;
				// Execute the attack
				Stats.vDoAttack(attackInfo);			
			}
			else
			{
				// Calculate how much damage to do to each target
				foreach (CharacterBase target in m_WordAttackInfo.damageTargets)
				{
					if (!target.IsAlive)
						continue;

					// Create the attack info
					SingleTileAttackInfo attackInfo = new SingleTileAttackInfo();
					attackInfo.theTile = theTile;
					
					// Check for double letter or double word (double check for final double word tile
					// only if the player has not run out of health
					attackInfo.damageAmount = theTile.score;
					if(m_WordAttackInfo.tileSpecials.ContainsKey(theTile))
					{
						if(m_WordAttackInfo.tileSpecials[theTile] == BoardPower.DoubleLetter)
						{
							attackInfo.damageAmount *= 2;
						}
						else if(m_WordAttackInfo.tileSpecials[theTile] == BoardPower.TripleLetter)
						{
							attackInfo.damageAmount *= 3;
						}
						else if(m_WordAttackInfo.tileSpecials[theTile] == BoardPower.ZeroLetter)
						{
							attackInfo.damageAmount = 0;
						}
					}
					
					// Double word takes precedence, so a word holding both double and triple
					// applies only ×2.
					if(m_WordAttackInfo.wordSpecials.Contains(BoardPower.DoubleWord))
					{
						attackInfo.damageAmount *= 2;
					}	
					else if(m_WordAttackInfo.wordSpecials.Contains(BoardPower.TripleWord))
					{
						attackInfo.damageAmount *= 3;
					}		
						
					attackInfo.attacker = m_User;
					attackInfo.target = target;
	
					// Execute the attack
					Stats.vDoAttack(attackInfo);
					
					// Show damage 
					if(!m_User.IsPlayer())
					{
						// Any non-player user is assumed to be an EnemySpawned; another type would
						// throw here.
						EnemySpawned enemy = (EnemySpawned)m_User;
						enemy.StartCoroutine(enemy.ShowLetterBubble(theTile.letter, attackInfo.damageAmount));
					}
				}
			}
			
			// Marks the tile now being played as the word's last one.
			if(m_WordAttackInfo.tiles.Count == 1)
			{
				SaveGameData.b_lastTile = true;
			}
			else
			{
				SaveGameData.b_lastTile = false;
			}
				
			//check that there is a powerup and play unique powerup sfx
			if(theTile.powerUpInfo !=null && theTile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.drain)
			{
				battle_controller.sfxPlayer.PlayNamedSound("Drain");
			}
			else if(theTile.powerUpInfo !=null && theTile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.health)
			{
				battle_controller.sfxPlayer.PlayNamedSound("Heal");
			}
			else if(theTile.powerUpInfo !=null && theTile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.poison)
			{
				battle_controller.sfxPlayer.PlayNamedSound("Poison");
			}
			else if(theTile.powerUpInfo !=null && theTile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.multiplier_2x)
			{
				battle_controller.sfxPlayer.PlayNamedSound("Double_Damage");
			}
			else if(theTile.powerUpInfo !=null && theTile.powerUpInfo.eType == RPGSystem.ETilePowerUpType.freeze)
			{
				battle_controller.sfxPlayer.PlayNamedSound("Freeze");
			}
			else
			{
				battle_controller.sfxPlayer.PlayNamedSound("Explosion");
			}
			
				// Powerup and bonus visuals are cleared after this tile's attack so they apply
				// once.
				theTile.vDeletePowerup();
				// Delete word specials
				if (theTile.BonusSprite != null)
				{
					NGUITools.SetActive(theTile.BonusSprite.gameObject, false);
				}
				
				Animation tile_animation = theTile.GetComponentInChildren<Animation>();
				if(tile_animation)
				{
					tile_animation.Play("Bounce");
				}
				
				
				theTile.vSetTileColor("tile_standard");
				NGUITools.SetActive(theTile.sparkleBack, false);
				NGUITools.SetActive(theTile.sparkleFront, false);
			
				// Removing the played tile is what advances the word; skipping it would replay the
				// same tile forever.
				m_WordAttackInfo.tiles.RemoveAt(0);	
		}
		else
		{
			//snap tiles back to board
			foreach (Tile tile in battle_controller.m_selectedTiles)
			{
				battle_controller.SnapTileToBoard(tile);
			}
			//allow deselection of tiles
			SaveGameData.m_bAttackComplete = true;
			m_Phase = SpellPhase.Done;	
		}
	}
}
public class doubledamage : WordAttack
{
	public doubledamage(CharacterBase user, WordAttackInfo attackInfo): base(user, attackInfo)
	{
		m_DisplayName = "doubledamage!";
		m_ShowAbility = false;
	}
	
	/// <summary>
	/// Converts every tile of the word into a damage powerup, reapplies board powers, then holds
	/// for 2 s before the first tile plays.
	/// </summary>
	public override void Execute()
	{
		base.Execute();
		BattleController battle_controller = UnityEngine.Object.FindObjectOfType(typeof(BattleController)) as BattleController;
		battle_controller.vfxPlayer.PlayNamedEffect("Drain", m_User.transform.position);
	
		foreach (Tile tile in m_WordAttackInfo.tiles)
		{
			tile.vDeletePowerup();
			
			// Setup the damage powerup
			battle_controller.PowerupController.SetupDamagePowerup(tile);									
		}
		
		battle_controller.Board.ApplyPowers(m_WordAttackInfo);
		m_fWaitTimer = 2.0f;
		
	}
}
