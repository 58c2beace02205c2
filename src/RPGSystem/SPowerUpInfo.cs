/*
 * Holds a tile power-up's type, an applyToAttacker flag and an icon.
 */
using UnityEngine;

namespace RPGSystem
{
	public class SPowerUpInfo {
		
		public ETilePowerUpType	eType;
		public bool				applyToAttacker;		
		public GameObject		icon;
		
		public SPowerUpInfo() {
			
			eType 				= ETilePowerUpType.none;
			applyToAttacker 	= false;
		}
	};
}
