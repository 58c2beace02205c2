/*
 * Holds round state: round number, current turn owner and a list of queued turn owners.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleControllerRoundInfo
{
	public int					nRoundNumber;
	public CharacterBase		turnOwner;
	public List<CharacterBase>	queuedTurnOwners = new List<CharacterBase>();
	
	public BattleControllerRoundInfo()
	{
	}
}
