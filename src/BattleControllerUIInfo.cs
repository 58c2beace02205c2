/*
 * Holds battle UI references and fixed tile layout constants: unit tile size, zero offset.
 */
using UnityEngine;

public class BattleControllerUIInfo
{
	public const int kTileWidth = 1;
	public const int kTileHeight = 1;
	public const int kOffsetX = 0;
	public const int kOffsetY = 0;
	
	public WordWick wordWick;
	public NGUISceneManager guiManager;
	public BattleControllerUIInfo()
	{
	}
}
