/*
 * Defines timed or turn-limited effects passed from a caster to a target. Begin stores both
 * characters, clears isDone and calls the OnStart hook. Callers then drive the effect either with
 * Update each frame, for effects given a positive timer, or with UpdateOnTurn each turn, for
 * effects given a positive numTurns. Whichever count runs out first calls OnStop and sets isDone,
 * after which both paths return early. Subclasses only override the hooks: halving the turn time,
 * marking random tiles as confused or inked, or toggling an enrage animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusEffect
{
    public bool isDone;
    /// <summary>
    /// The default of -1 keeps Update idle; a positive timer must be set for time-based expiry.
    /// </summary>
    public float timer = -1f;
    public CharacterBase caster;
    public CharacterBase target;
    public int numTurns;

    public virtual void Begin(CharacterBase theCaster, CharacterBase theTarget)
    {
        isDone = false;
        caster = theCaster;
        target = theTarget;

        OnStart();
    }

    /// <summary>
    /// Example: with timer 2 and 0.5 s frames, OnUpdate runs four times, and on the fourth frame
    /// OnStop also fires, the timer is clamped to 0 and the effect is done.
    /// </summary>
    public void Update()
    {
        if (isDone)
            return;

        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            OnUpdate();
            
            if (timer <= 0f)
            {
                OnStop();
                timer = 0f;
                isDone = true;
            }
        }
    }//..Update()..

    /// <summary>
    /// With numTurns 2, OnTurnUpdate runs twice and the second call also marks the effect done and
    /// calls OnStop; a value of 0 or less never expires by turns.
    /// </summary>
    public void UpdateOnTurn()
    {
        if (isDone)
            return;

        if (numTurns > 0)
        {
            numTurns--;
            OnTurnUpdate();

            if (numTurns == 0)
            {
                isDone = true;
                OnStop();
            }
        }
    }

    public virtual void OnUpdate() { }
    public virtual void OnTurnUpdate() { }
    public virtual void OnStart() { }
    public virtual void OnStop() { }

}//..class StatusEffect..


/// <summary>
/// Halves the battle's maximum turn time while active and restores the value saved at start, so 10
/// seconds becomes 5 and returns to 10 on stop; the wick blinks red on start and dark grey on stop.
/// </summary>
public class WordWickSpeedupEffect : StatusEffect
{
    float oldWordWickTime;
    BattleController battleController;

    public override void OnStart()
    {
        base.OnStart();
        battleController = (BattleController)Object.FindObjectOfType(typeof(BattleController));
       
        oldWordWickTime = battleController.fMaxTurnTime;
        battleController.fMaxTurnTime = oldWordWickTime / 2f;
        battleController.WordWick.BlinkToColor(Color.red);  
    }

    public override void OnStop()
    {
        base.OnStop();
        battleController.fMaxTurnTime = oldWordWickTime;
        battleController.WordWick.BlinkToColor(new Color(0.2f, 0.2f, 0.2f, 1));
    }
}


/// <summary>
/// Only carries the immune letter; both hooks just call the base and change nothing themselves.
/// </summary>
public class LetterImmunityEffect : StatusEffect
{
    public char immunityLetter = 'a';

    public override void OnStart()
    {
        base.OnStart();
    }

    public override void OnStop()
    {
        base.OnStop();
    }
}


/// <summary>
/// Marks a random number of distinct tiles, from minTiles to maxTiles inclusive, as confused; on
/// stop it clears confusion from every pooled tile, not only the ones it chose.
/// </summary>
public class ConfusionStatusEffect : StatusEffect
{
    public int minTiles = 1;
    public int maxTiles = 1;

    public override void OnStart()
    {
        Debug.Log("Applying Confusion status effect.");
        List<Tile> tilePool = TileSpawner.getCmp().getTilePool();
        // The int overload of Random.Range excludes max, hence the + 1.
        int iNumTiles = UnityEngine.Random.Range(minTiles, maxTiles + 1);

        List<int> iAlreadySelectedTiles = new List<int>();

        for (int i = 0; i < iNumTiles; i++)
        {
            int iRandomTile = UnityEngine.Random.Range(0, tilePool.Count);
            // Redraws until the index is new and the tile is not inked, so this effect never
            // confuses an inked tile; the pool needs at least iNumTiles such tiles for the search
            // to finish.
            while (iAlreadySelectedTiles.Contains(iRandomTile) || tilePool[iRandomTile].tileAnimator.GetBool("InkActive")) // make sure we do not pick the same tile more than once
            {
                iRandomTile = UnityEngine.Random.Range(0, tilePool.Count);
            }

            Debug.Log("Applying 'Confuse' to tile " + iRandomTile.ToString());
            tilePool[iRandomTile].vActivateConfuseOnTile();

            iAlreadySelectedTiles.Add(iRandomTile);
        }


    }

    public override void OnStop()
    {
        Debug.Log("Stopping Confusion status effect.");
        List<Tile> tilePool = TileSpawner.getCmp().getTilePool();

        foreach (Tile tile in tilePool)
        {
            tile.vDeactivateConfuseOnTile();
        }
    }
}

/// <summary>
/// Sets the target's Enrage animator flag on start and clears it on stop, skipping both when the
/// target has no animator.
/// </summary>
public class EnragedStatusEffect : StatusEffect
{
    public override void OnStart()
    {
        Debug.Log("Enraged!");
        if (target.Animator)
        {
            target.Animator.SetBool("Enrage", true);
        }
    }

    public override void OnStop()
    {
        Debug.Log("No longer enraged.");

        if (target.Animator)
        {
            target.Animator.SetBool("Enrage", false);
        }
    }
}

/// <summary>
/// Mirrors the confusion effect with the ink flag: picks minTiles to maxTiles distinct tiles that
/// are not confused, and on stop clears ink from every pooled tile.
/// </summary>
public class InkStatusEffect : StatusEffect
{
    public int minTiles = 1;
    public int maxTiles = 1;

    public override void OnStart()
    {
        Debug.Log("Applying Ink status effect.");
        List<Tile> tilePool = TileSpawner.getCmp().getTilePool();
        int iNumTiles = UnityEngine.Random.Range(minTiles, maxTiles + 1);

        List<int> iAlreadySelectedTiles = new List<int>();

        for (int i = 0; i < iNumTiles; i++)
        {
            int iRandomTile = UnityEngine.Random.Range(0, tilePool.Count);
            while (iAlreadySelectedTiles.Contains(iRandomTile) || tilePool[iRandomTile].tileAnimator.GetBool("ConfuseActive")) // make sure we do not pick the same tile more than once
            {
                iRandomTile = UnityEngine.Random.Range(0, tilePool.Count);
            }

            Debug.Log("Applying 'Ink' to tile " + iRandomTile.ToString());
            tilePool[iRandomTile].vActivateInkOnTile();

            iAlreadySelectedTiles.Add(iRandomTile);
        }
    }

    public override void OnStop()
    {
        Debug.Log("Stopping Ink status effect.");
        List<Tile> tilePool = TileSpawner.getCmp().getTilePool();

        foreach (Tile tile in tilePool)
        {
            tile.vDeactivateInkOnTile();
        }
    }
}
