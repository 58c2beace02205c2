using UnityEngine;

/// <summary>
/// Damage defaults to melee; only melee exists.
/// </summary>
public class SDamageInfo
{
	public enum EDamageType
	{
		eDamage_Melee,		
	}
	
	public EDamageType 	damageType;
	public float 	fDamage;
	
	public SDamageInfo()
	{
		damageType = EDamageType.eDamage_Melee;
	}
}


//This is for a single tile that is being attacked.
public class SingleTileAttackInfo
{
	public CharacterBase					attacker;
	/// <summary>
	/// A tile attack can hit an empty tile, so code using this must check for null.
	/// </summary>
	public CharacterBase					target;			//Note* This may be null.
	public Tile								theTile;
	/// <summary>
	/// Set by the code that builds the attack.
	/// </summary>
	public int								damageAmount;
		
	public SingleTileAttackInfo()
	{

	}
}
