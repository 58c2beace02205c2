/*
 * Shows the equipped hero's object, hides the other three, and takes the shown hero's Animator so
 * that vDie plays the death animation on that hero.
 */
using UnityEngine;

/// <summary>
/// The player's character: the equipped hero, with health PersistentData.GetMaxHealth().
/// </summary>
public class Player : CharacterBase
{
	public GameObject basicHero;
	public GameObject strongHero;
	public GameObject smartHero;
	public GameObject scaryHero;

	public override bool IsPlayer()
	{
		return true;
	}

	public void vSetup(float fMaxHealth)
	{
		// The flags are checked in the order strong, smart, scary, so if several are set the first
		// one wins; if none are set, the basic hero is used.
		GameObject hero = basicHero;
		if (SaveGameData.bStrongPlayerEquipped)
		{
			hero = strongHero;
		}
		else if (SaveGameData.bSmartPlayerEquipped)
		{
			hero = smartHero;
		}
		else if (SaveGameData.bScaryPlayerEquipped)
		{
			hero = scaryHero;
		}

		foreach (GameObject other in new GameObject[] { basicHero, strongHero, smartHero, scaryHero })
		{
			NGUITools.SetActive(other, other == hero);
		}

		// If the chosen hero field is null, m_Animator keeps its earlier value.
		if (hero != null)
		{
			m_Animator = hero.GetComponent<Animator>();
		}

		vSetHealth(fMaxHealth, fMaxHealth);
	}

	protected override void vDie()
	{
		base.vDie();
		if (m_Animator)
		{
			m_Animator.SetBool("Dead", true);
		}
	}
}
