/*
 * Prepares a battle: it makes sure the level library is loaded, queues level nLevelNumber of world
 * 0 with the battle controller, and records the tile type that eGetTileType later reports.
 */
using System;
using UnityEngine;
using Random = System.Random;

public static class LevelSetup
{
    public enum LevelType
    {
        ladder,
        challange,
        boss
    }
    static TileSpawner.TileType m_eTileType;

    public static void vSetupForPlayerLevel(LevelType levelType, int nLevelNumber, int nPlayerLevel)
    {
        if (!LevelLibrary.IsLoaded())
        {
            LevelLibrary.Initialize();
        }

        // Seeds Unity's random generator from the millisecond part of the clock, a value from 0 to
        // 999, so later Random.Range rolls differ between runs.
        UnityEngine.Random.seed = System.DateTime.Now.Millisecond;

        LevelInfo levelInfo;

        levelInfo = LevelLibrary.GetWorldInfo(0).levels[nLevelNumber];

        BattleController.QueueLevel(levelInfo);
        m_eTileType = TileSpawner.TileType.wood;
    }

    public static TileSpawner.TileType eGetTileType()
    {
        return m_eTileType;
    }
}
