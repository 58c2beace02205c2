using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A combatant: the player or an enemy. It holds its health (shown on its HealthBar), its status
/// effects, and the poison and freeze that the powerups put on it.
/// </summary>
public class CharacterBase : MonoBehaviour
{
	public HealthBar healthBar;
	public Animator m_Animator;

	public int m_nFrozenTurns;
	public int m_nPoisonTurns;
	public int m_iPoisonDamage;

	protected CharacterBaseInfo m_Info;
	protected float m_fHealth;
	protected float m_fMaxHealth;
	protected List<StatusEffect> m_StatusEffects = new List<StatusEffect>();

	public CharacterBaseInfo Info
	{
		get { return m_Info; }
	}

	public Animator Animator
	{
		get { return m_Animator; }
	}

	public bool IsAlive
	{
		get { return m_fHealth > 0f; }
	}

	public float Health
	{
		get { return m_fHealth; }
	}

	public float MaxHealth
	{
		get { return m_fMaxHealth; }
	}

	public List<StatusEffect> StatusEffects
	{
		get { return m_StatusEffects; }
	}

	public virtual bool IsPlayer()
	{
		return false;
	}

	/// <summary>
	/// The living characters on the other side: the enemies for the player, the player for an enemy.
	/// </summary>
	public List<CharacterBase> GetOpponents()
	{
		List<CharacterBase> opponents = new List<CharacterBase>();
		BattleController battleController = FindObjectOfType(typeof(BattleController)) as BattleController;
		if (battleController == null)
			return opponents;

		foreach (CharacterBase character in battleController.m_BattleInfo.Characters)
		{
			if (character != null && character.IsPlayer() != IsPlayer() && character.IsAlive)
			{
				opponents.Add(character);
			}
		}
		return opponents;
	}

	public bool AnyTargetsAvailable()
	{
		return GetOpponents().Count > 0;
	}

	public void vPlayAttackAnim()
	{
		if (m_Animator)
		{
			m_Animator.Play("Attack");
		}
	}

	public void vSetHealth(float fHealth, float fMaxHealth)
	{
		m_fMaxHealth = fMaxHealth;
		m_fHealth = fHealth;
		if (healthBar)
		{
			healthBar.vSnapPercent(m_fHealth / m_fMaxHealth);
		}
		vShowHealth();
	}

	public void vTakeDamage(float fDamage)
	{
		if (!IsAlive)
			return;

		m_fHealth = Mathf.Max(0f, m_fHealth - fDamage);
		vShowHealth();

		if (!IsAlive)
		{
			vDie();
		}
	}

	public void vAddHealth(float fAmount)
	{
		m_fHealth = Mathf.Min(m_fMaxHealth, m_fHealth + fAmount);
		vShowHealth();
	}

	protected void vShowHealth()
	{
		if (!healthBar)
			return;

		healthBar.vSetPercent(m_fHealth / m_fMaxHealth);
		healthBar.vStartUpdate();
		if (healthBar.label_health)
		{
			healthBar.label_health.text = Mathf.CeilToInt(m_fHealth) + "/" + Mathf.CeilToInt(m_fMaxHealth);
		}
	}

	protected virtual void vDie()
	{
		Debug.Log(name + " is defeated.");
	}

	public void vAddStatusEffect(StatusEffect effect, CharacterBase caster)
	{
		m_StatusEffects.Add(effect);
		effect.Begin(caster, this);
	}

	public bool bHasStatusEffect<T>() where T : StatusEffect
	{
		foreach (StatusEffect effect in m_StatusEffects)
		{
			if (effect is T && !effect.isDone)
				return true;
		}
		return false;
	}

	/// <summary>
	/// A letter that a LetterImmunityEffect on this character names does it no damage.
	/// </summary>
	public bool bIsImmuneTo(char letter)
	{
		foreach (StatusEffect effect in m_StatusEffects)
		{
			LetterImmunityEffect immunity = effect as LetterImmunityEffect;
			if (immunity != null && !immunity.isDone && char.ToUpper(immunity.immunityLetter) == char.ToUpper(letter))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Timed effects, every frame.
	/// </summary>
	public void vUpdateStatusEffects()
	{
		foreach (StatusEffect effect in m_StatusEffects.ToArray())
		{
			effect.Update();
		}
		m_StatusEffects.RemoveAll(effect => effect.isDone);
	}

	/// <summary>
	/// Turn effects and poison, once at the end of every round.
	/// </summary>
	public void vUpdateStatusEffectsOnTurn()
	{
		foreach (StatusEffect effect in m_StatusEffects.ToArray())
		{
			effect.UpdateOnTurn();
		}
		m_StatusEffects.RemoveAll(effect => effect.isDone);

		if (m_nPoisonTurns > 0)
		{
			m_nPoisonTurns--;
			vTakeDamage(m_iPoisonDamage);
		}
	}

	public void vStopStatusEffects()
	{
		foreach (StatusEffect effect in m_StatusEffects)
		{
			if (!effect.isDone)
			{
				effect.isDone = true;
				effect.OnStop();
			}
		}
		m_StatusEffects.Clear();
	}
}
