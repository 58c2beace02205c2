using System;
using RPGSystem;
using UnityEngine;

/// <summary>
/// Spell that spawns the enemy named by SummonCharacter into a free enemy slot, or into a dead
/// enemy's slot when all three are taken.
/// </summary>
public class Summon : Spell
{
	public string SummonCharacter {get;set;}
	
	public Summon(CharacterBase parent) : base (parent)
	{
		m_DisplayName = "Bake!";
		m_ShowAbility = false;
	}
	
	/// <summary>
	/// Allowed only while a battle exists and either fewer than three enemies are present or one of
	/// them is dead.
	/// </summary>
	public override bool CanExecute()
	{
        if (!base.CanExecute()) return false;
        
        // Otherwise, check to see if there is an enemy slot available
        BattleController battle_controller = UnityEngine.Object.FindObjectOfType(typeof(BattleController)) as BattleController;
        if (battle_controller == null) return false;
        
        // Select from up to 3 enemies available at a time
        if (battle_controller.Enemies.Count < 3) return true;
        
        // Otherwise, check for any dead enemies
        foreach (CharacterBase enemy in battle_controller.Enemies)
        {
        	if (!enemy.IsAlive) return true;
        }
        
		return false;		
	}
	
	/// <summary>
	/// The spawn is only useful when CanExecute held; with three living enemies the new enemy is
	/// set up but never added to the battle.
	/// </summary>
	protected override void OnCast()
	{
		base.OnCast();
		
		// Spawn the enemy
		CharacterBaseInfo enemy_info = EnemyLibrary.GetEnemyInfo(SummonCharacter);
		// An unknown SummonCharacter aborts the cast after the base cast has already run.
		if (enemy_info == null)
		{
			Debug.LogWarning("Summon failed! Enemy Info for " + SummonCharacter + " not found!");
			return;
		}
		
		// Get the battle controller
		BattleController battle_controller = UnityEngine.Object.FindObjectOfType(typeof(BattleController)) as BattleController;
		
		// Spawn in the enemy and reset the position
		UnityEngine.Object spawner = Resources.Load("Prefabs/Enemies/" + enemy_info.prefab);
		// Instantiate returns null when the prefab path fails to load, so later steps check
		// spawner_parent.
		GameObject spawner_parent = UnityEngine.Object.Instantiate(spawner, Vector3.zero, Quaternion.identity) as GameObject;
		
        EnemySpawned enemy = null;

		if(spawner_parent != null)
		{
        	spawner_parent.name = enemy_info.title;
        	enemy = spawner_parent.GetComponent<EnemySpawned>();
		}
		if(enemy != null)
		{
        	enemy.Setup(enemy_info, null);
		}
		else
		{
			Debug.Log("Duplicate Spell failed to spawn enemy of type: " + enemy_info.title);
			return;
		}
		
		// Add the enemy into the battle
		if (battle_controller.Enemies.Count < 3)
		{
			// If there aren't enough
			battle_controller.AddEnemyDuringBattle(enemy);
		}
		else
		{
			// Put new enemy in last dead enemies spot
	        foreach (CharacterBase cur_enemy in battle_controller.Enemies)
	        {
	        	if (!cur_enemy.IsAlive)
	        	{
					// Replace the enemy
					if (spawner_parent != null)
					{
						// The new enemy inherits the dead enemy's parent and scale so it sits in
						// the same slot; local position zero centres it there.
						spawner_parent.transform.parent = cur_enemy.gameObject.transform.parent;
						spawner_parent.transform.localScale = cur_enemy.gameObject.transform.localScale;
						spawner_parent.transform.localPosition = Vector3.zero;
	
						battle_controller.ReplaceEnemy(cur_enemy, enemy);
					}
					// Only the first dead enemy found is replaced.
					break;
	        	}
	        }
		}
		
		enemy.BecomeDrawn();
		enemy.ComeAlive();
	}
	
	/// <summary>
	/// Queues a three-second casting action, using the user's custom VFX and sound when its data
	/// provides them.
	/// </summary>
	protected override void OnBegin()
	{
		base.OnBegin();
		
		ActionInfo action_info = new ActionInfo();
		action_info.actionTime = 3.0f;
		
		// Check if custom data has cast vfx
		if (m_User.Info.customData.ContainsKey("summonVfx"))
		{
			action_info.vfxTarget = m_User.gameObject;
			action_info.vfx = m_User.Info.customData["summonVfx"];
		}
		
		// Check if custom data has cast sound
		if (m_User.Info.customData.ContainsKey("summonSound"))
		{
			action_info.sound = m_User.Info.customData["summonSound"];
		}
		else
		{
			// Default sound when the caster defines none.
			action_info.sound = "Summon";
		}
		
		AddAction("Casting", action_info);
	}
}
