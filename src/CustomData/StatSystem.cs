using UnityEngine;

namespace CustomData
{
	/// <summary>
	/// Applies one tile of a word attack. A tile without a powerup, or with one that acts on the
	/// target, damages the target (a letter the target is immune to does nothing): drain heals the
	/// attacker by the damage done, freeze makes the target miss its next turn, and the double damage
	/// tile already carries its doubled score. A powerup that applies to the attacker (no target)
	/// heals the attacker or poisons every living opponent.
	/// </summary>
	public class StatSystem : MonoBehaviour
	{
		public float fHealthPowerupAmount = 5f;
		public int iPoisonDamage = 2;
		public int nPoisonTurns = 3;

		public void vDoAttack(SingleTileAttackInfo attackInfo)
		{
			Tile tile = attackInfo.theTile;
			CharacterBase attacker = attackInfo.attacker;
			RPGSystem.SPowerUpInfo powerUp = tile.powerUpInfo;
			bool bCount = attacker != null && attacker.IsPlayer();

			if (attackInfo.target == null)
			{
				if (powerUp == null)
					return;

				if (powerUp.eType == RPGSystem.ETilePowerUpType.health)
				{
					attacker.vAddHealth(fHealthPowerupAmount);
					if (bCount)
						SaveGameData.m_nPowerHealUsed++;
				}
				else if (powerUp.eType == RPGSystem.ETilePowerUpType.poison)
				{
					foreach (CharacterBase opponent in attacker.GetOpponents())
					{
						opponent.m_nPoisonTurns = nPoisonTurns;
						opponent.m_iPoisonDamage = iPoisonDamage;
					}
				}
				return;
			}

			if (attackInfo.target.bIsImmuneTo(tile.letter))
			{
				attackInfo.damageAmount = 0;
			}

			attackInfo.target.vTakeDamage(attackInfo.damageAmount);

			if (powerUp == null)
				return;

			if (powerUp.eType == RPGSystem.ETilePowerUpType.drain)
			{
				attacker.vAddHealth(attackInfo.damageAmount);
				if (bCount)
					SaveGameData.m_nPowerDrainUsed++;
			}
			else if (powerUp.eType == RPGSystem.ETilePowerUpType.freeze)
			{
				attackInfo.target.m_nFrozenTurns = 1;
				if (bCount)
					SaveGameData.m_nPowerFreezeUsed++;
			}
			else if (powerUp.eType == RPGSystem.ETilePowerUpType.multiplier_2x)
			{
				if (bCount)
					SaveGameData.m_nPowerDoubleUsed++;
			}
		}
	}
}
