using UnityEngine;

/// <summary>
/// The levels from which the powerups come, and the powerup tutorial: on the first level of each
/// powerup kind the first powerup phase places one of that kind, once.
/// </summary>
public class TutorialController : MonoBehaviour
{
	public int i_Powerup_Slot_2 = 30;
	public int i_Powerup_Slot_3 = 60;
	public int iPowerupIntroLevel_DoubleDamage = 6;
	public int iPowerupIntroLevel_Health = 10;
	public int iPowerupIntroLevel_Poison = 15;
	public int iPowerupIntroLevel_Vampire = 20;
	public int iPowerupIntroLevel_Freeze = 25;

	private static TutorialController s_Instance;

	public static TutorialController getCmp()
	{
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType(typeof(TutorialController)) as TutorialController;
		}
		return s_Instance;
	}

	/// <summary>
	/// 0 for no tutorial; 1..5 for the damage, health, poison, drain and freeze powerup tutorials.
	/// </summary>
	public int iCheckForPowerupTutorial()
	{
		int iLevel = SaveGameData.iLastLevelPlayed;
		if (PersistentData.currentLevelInfo != null && PersistentData.currentLevelInfo.type == LevelType.DUNGEON)
			return 0;

		if (iLevel == iPowerupIntroLevel_DoubleDamage && !SaveGameData.b_Pow_Double_Complete)
		{
			SaveGameData.b_Pow_Double_Complete = true;
			return 1;
		}
		if (iLevel == iPowerupIntroLevel_Health && !SaveGameData.b_Pow_Health_Complete)
		{
			SaveGameData.b_Pow_Health_Complete = true;
			return 2;
		}
		if (iLevel == iPowerupIntroLevel_Poison && !SaveGameData.b_Pow_Poison_Complete)
		{
			SaveGameData.b_Pow_Poison_Complete = true;
			return 3;
		}
		if (iLevel == iPowerupIntroLevel_Vampire && !SaveGameData.b_Pow_Drain_Complete)
		{
			SaveGameData.b_Pow_Drain_Complete = true;
			return 4;
		}
		if (iLevel == iPowerupIntroLevel_Freeze && !SaveGameData.b_Pow_Freeze_Complete)
		{
			SaveGameData.b_Pow_Freeze_Complete = true;
			return 5;
		}
		return 0;
	}
}
