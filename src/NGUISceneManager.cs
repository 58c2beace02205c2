using UnityEngine;

/// <summary>
/// Marks the battle scene's NGUI root (BattleControllerUIInfo.guiManager).
/// </summary>
public class NGUISceneManager : MonoBehaviour
{
}
