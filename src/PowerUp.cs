/*
 * Places random power-ups on the board before gameplay starts. vStartGeneratingPowerups runs the
 * GeneratePowerUps coroutine. That coroutine picks how many power-ups to place and clears old ones
 * from every pooled tile. For each power-up it then picks a distinct tile and a type, and calls
 * the matching Setup method. Each Setup method fills an SPowerUpInfo, retextures the tile,
 * instantiates its icon prefab and hands off to SetTilePowerup; when all are placed the coroutine
 * marks the phase complete on the battle controller and starts gameplay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUp : MonoBehaviour
{
    public GameObject iconPoisonPrefab;
    public GameObject iconHealthPrefab;
    public GameObject iconDamagePrefab;
    public GameObject iconFreezePrefab;
    public GameObject iconDrainPrefab;

    public VFXPlayer vfxPlayer;

    public BattleController m_battleController;

    public void vStartGeneratingPowerups()
    {
        StartCoroutine(GeneratePowerUps());
    }

    public IEnumerator GeneratePowerUps()
    {
        // The tutorial step is read before the one-second wait; a positive value forces a single
        // power-up on tile 5 with a fixed roll, and 0 leaves everything random.
        TutorialController tutorialController = TutorialController.getCmp();
        int iPowerupTutorial = tutorialController.iCheckForPowerupTutorial();

        yield return new WaitForSeconds(1);

        int nPowerUpCount = 0;

        // Count ranges grow with progress: dungeons and levels at or past slot 3 roll 0 to 3,
        // levels at or past slot 2 roll 0 to 2, level 6 or later rolls 0 or 1, and earlier levels
        // or a missing controller keep 0.
        if (m_battleController != null)
        {
            if (m_battleController.isDungeon())
            {
                nPowerUpCount = Random.Range(0, 4); // min is inclusive, max is exclusive.  This gets 0,1,2,3
            }
            else if(PersistentData.iCurrentLevel >= tutorialController.i_Powerup_Slot_3)
            {
                nPowerUpCount = Random.Range(0, 4); // min is inclusive, max is exclusive.  This gets 0,1,2,3
            }
            else if( PersistentData.iCurrentLevel >= tutorialController.i_Powerup_Slot_2 )
            {
                nPowerUpCount = Random.Range(0, 3); // min is inclusive, max is exclusive.  This gets 0,1,2
            }
            else if (PersistentData.iCurrentLevel >= 6)
            {
                nPowerUpCount = Random.Range(0, 2); // min is inclusive, max is exclusive.  This gets 0,1
            }
        }

        // No power-ups before the first round has been played; the tutorial check after this one
        // still wins, so a tutorial step always gets exactly one.
        if (SaveGameData.m_nRoundsPlayed < 1)
        {
            nPowerUpCount = 0;
        }

        if( iPowerupTutorial > 0 )
            nPowerUpCount = 1;

        /////////////////
        // Get tiles and remove powerups

        List<Tile> gamePlayTiles = new List<Tile>();
        // Every pooled tile loses any power-up left from an earlier pass and is copied into a list
        // from which chosen tiles are removed, so no tile receives two power-ups in one pass.
        List<Tile> tilePool = TileSpawner.getCmp().getTilePool();
        foreach (Tile tile in tilePool)
        {
            gamePlayTiles.Add(tile);
            tile.vDeletePowerup();
        }

        /////////////////
        // Set powerups
        Debug.Log("Powerup Count = " + nPowerUpCount);

        for (int i = 0; i < nPowerUpCount; i++)
        {
            int nTileIndex = Random.Range(0, gamePlayTiles.Count);
            if (iPowerupTutorial > 0)
                nTileIndex = 5;

            // The roll's upper bound widens as power-up types are introduced, each step unlocking
            // one more band of the tables below. With the standard table, Range(0, 25) yields 0 to
            // 24, so only double damage; Range(0, 75) reaches 74, adding health and poison; only
            // Range(0, 100) reaches 90 and freeze. A dungeon gets at least the poison range, and a
            // player before every intro level keeps 0, which means double damage.
            int nPowerupChance = 0;
            if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Freeze)
                nPowerupChance = Random.Range(0, 100);
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Vampire)
                nPowerupChance = Random.Range(0, 90);
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Poison || m_battleController.isDungeon())
                nPowerupChance = Random.Range(0, 75);
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Health)
                nPowerupChance = Random.Range(0, 50);
            else if (SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_DoubleDamage)
                nPowerupChance = Random.Range(0, 25);

            Debug.Log("Powerup Chance = " + nPowerupChance);

            // Tutorial steps force a roll that lands in the same band in either table: 1 double
            // damage, 26 health, 51 poison, 76 drain, 99 freeze.
            if( iPowerupTutorial == 0 )
            {
            }
            else if (iPowerupTutorial == 1)
            nPowerupChance = 1;
            else if (iPowerupTutorial == 2)
                nPowerupChance = 26;
            else if (iPowerupTutorial == 3)
                nPowerupChance = 51;
            else if (iPowerupTutorial == 4)
                nPowerupChance = 76;
            else if (iPowerupTutorial == 5)
                nPowerupChance = 99;

            // With the scary player equipped and vampire unlocked the bands shift lower: 0 to 19
            // damage, 20 to 39 health, 40 to 59 poison, 60 to 89 drain, 90 and up freeze, so drain
            // covers 30 values instead of the standard 15.
            if (SaveGameData.bScaryPlayerEquipped && SaveGameData.iLastLevelPlayed >= tutorialController.iPowerupIntroLevel_Vampire)
            {
                if (nPowerupChance >= 90)
                {
                    SetupFreezePowerup(gamePlayTiles[nTileIndex]);
                }
                else if (nPowerupChance >= 60)
                {
                    SetupDrainPowerup(gamePlayTiles[nTileIndex]);
                }
                else if (nPowerupChance >= 40)
                {
                    SetupPoisonPowerup(gamePlayTiles[nTileIndex]);
                }
                else if (nPowerupChance >= 20)
                {
                    SetupHealthPowerup(gamePlayTiles[nTileIndex]);
                }
                else
                {
                    SetupDamagePowerup(gamePlayTiles[nTileIndex]);
                }
            }
            else
            {
                if (nPowerupChance >= 90)
                {
                    SetupFreezePowerup(gamePlayTiles[nTileIndex]);
                }
                else if (nPowerupChance >= 75)
                {
                    SetupDrainPowerup(gamePlayTiles[nTileIndex]);
                }
                else if (nPowerupChance >= 50)
                {
                    SetupPoisonPowerup(gamePlayTiles[nTileIndex]);
                }
                else if (nPowerupChance >= 25)
                {
                    SetupHealthPowerup(gamePlayTiles[nTileIndex]);
                }
                else
                {
                    SetupDamagePowerup(gamePlayTiles[nTileIndex]);
                }
            }

            // Removing the used tile keeps later random indices inside the shrinking list.
            gamePlayTiles.RemoveAt(nTileIndex);

            // The half-second pause spaces the placements out one by one.
            yield return new WaitForSeconds(0.5f);

            Debug.Log("Powerup Count = " + nPowerUpCount);
        }

        Debug.Log("Generate Powerups Complete");

        m_battleController.m_PowerUpPhaseComplete = true;
        m_battleController.StartGameplay();
    }

    /// <summary>
    /// Parenting the icon under the tile with zero local position and unit local scale centers it
    /// on the tile at the tile's scale; storing the info on the tile is what lets vDeletePowerup
    /// and vReset later find and destroy the icon.
    /// </summary>
    public void SetTilePowerup(Tile tile, RPGSystem.SPowerUpInfo powerUp)
    {
        powerUp.icon.transform.parent = tile.gameObject.transform;
        powerUp.icon.transform.localPosition = new Vector3(0, 0, 0);
        powerUp.icon.transform.localScale = new Vector3(1, 1, 1);

        tile.powerUpInfo = powerUp;
    }

    /// <summary>
    /// Drain keeps the score label visible and forces it to opaque white; Tile restores the cached
    /// default color when the power-up is removed.
    /// </summary>
    public void SetupDrainPowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo powerUp = new RPGSystem.SPowerUpInfo();
        powerUp.eType = RPGSystem.ETilePowerUpType.drain;
        tile.vSetTileColor("tile_powerup_drain");
        tile.scoreLabel.color = new Color(1f, 1f, 1f, 1f);
        powerUp.applyToAttacker = false;
        powerUp.icon = Instantiate(iconDrainPrefab) as GameObject;

        vfxPlayer.vBatCloud(tile.gameObject.transform.position, tile.gameObject);
        SetTilePowerup(tile, powerUp);
    }

    /// <summary>
    /// Freeze, poison and health hide the score label, while drain and double damage leave it
    /// shown.
    /// </summary>
    public void SetupFreezePowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo powerUp = new RPGSystem.SPowerUpInfo();
        powerUp.eType = RPGSystem.ETilePowerUpType.freeze;

        tile.vSetTileColor("tile_powerup_stun");
        powerUp.applyToAttacker = false;
        powerUp.icon = Instantiate(iconFreezePrefab) as GameObject;
        tile.scoreLabel.enabled = false;
        vfxPlayer.vDiamondPickup(tile.gameObject.transform.position, tile.gameObject);
        SetTilePowerup(tile, powerUp);
    }

    /// <summary>
    /// Poison and health are the only types here that set applyToAttacker to true.
    /// </summary>
    public void SetupPoisonPowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo powerUp = new RPGSystem.SPowerUpInfo();
        powerUp.eType = RPGSystem.ETilePowerUpType.poison;

        tile.vSetTileColor("tile_powerup_poison");
        tile.scoreLabel.enabled = false;

        powerUp.applyToAttacker = true;
        powerUp.icon = Instantiate(iconPoisonPrefab) as GameObject;
        vfxPlayer.vPickupSkull1(tile.gameObject.transform.position, tile.gameObject);
        SetTilePowerup(tile, powerUp);
    }

    public void SetupHealthPowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo powerUp = new RPGSystem.SPowerUpInfo();
        powerUp.eType = RPGSystem.ETilePowerUpType.health;

        tile.vSetTileColor("tile_powerup_health");
        tile.scoreLabel.enabled = false;

        powerUp.applyToAttacker = true;
        powerUp.icon = Instantiate(iconHealthPrefab) as GameObject;
        vfxPlayer.vPickupHeart1(tile.gameObject.transform.position, tile.gameObject);
        SetTilePowerup(tile, powerUp);
    }

    /// <summary>
    /// Stores twice the label's number as the tile score but puts the original back on the label.
    /// Example: label "3" parses to 3, score becomes 6, and the label shows 6 / 2 = 3. A label that
    /// fails to parse gives a score of 0.
    /// </summary>
    public void SetupDamagePowerup(Tile tile)
    {
        RPGSystem.SPowerUpInfo powerUp = new RPGSystem.SPowerUpInfo();
        powerUp.eType = RPGSystem.ETilePowerUpType.multiplier_2x;

        tile.vSetTileColor("tile_powerup_doubledamage");
        powerUp.applyToAttacker = false;
        powerUp.icon = Instantiate(iconDamagePrefab) as GameObject;
        int score;
        int.TryParse(tile.scoreLabel.text, out score);
        score = score * 2;
        Debug.Log("New Score = " + score);
        tile.setScore(score);
        tile.scoreLabel.text = string.Empty + score / 2;
        SetTilePowerup(tile, powerUp);
    }
}
