/*
 * Represents one board tile holding a letter, its score, an optional power-up and the positions
 * used to move it. setLetter and setScore keep the fields and labels in step, and vSetTileColor
 * swaps the sprite on every tile layer. The confuse and ink methods flip animator flags that the
 * status effects also read. A press is forwarded to the battle controller. vDeletePowerup undoes
 * only a power-up, while vReset also clears the bonus, movement and tile-effect state.
 */
using UnityEngine;


public class Tile : MonoBehaviour
{
    public float transitionTimer;
    public float transitionTotalTime;
    public float fLerpValue;

    public Vector3 startPos, targetPos, homePosition;

    public int score = 1;
    public char letter = 'A';

    public RPGSystem.SPowerUpInfo powerUpInfo;

    public UISprite DeleteSprite;

    public UISprite BonusSprite;
    public UILabel BonusLabel;
    public UISprite[] tileSprites;
    [SerializeField]
    public UILabel letterLabel;
    [SerializeField]
    public UILabel scoreLabel;
    [SerializeField]
    public GameObject sparkleBack;
    [SerializeField]
    public GameObject sparkleFront;
    [SerializeField]
    public Animator tileAnimator;

    public bool isInPlay = false;

    /// <summary>
    /// Captured in Start so that removing a power-up can restore the score label's color after
    /// drain turned it white.
    /// </summary>
    Color tileLetterDefaultColor;
    Color tileScoreDefaultColor;
    
    public void Start()
    {
        tileLetterDefaultColor = letterLabel.color;
        tileScoreDefaultColor = scoreLabel.color;
    }

    public void SelectTile(bool bSelect)
    {
    }//..SelectTile()..

    public void vActivateConfuseOnTile()
    {
        tileAnimator.SetBool("ConfuseActive", true);
    }

    public void vDeactivateConfuseOnTile()
    {
        tileAnimator.SetBool("ConfuseActive", false);
    }

    public void vActivateInkOnTile()
    {
        tileAnimator.SetBool("InkActive", true);
    }

    public void vDeactivateInkOnTile()
    {
        tileAnimator.SetBool("InkActive", false);
    }

    /// <summary>
    /// Every non-null layer gets the same sprite name, so all layers of the tile change together.
    /// </summary>
    public void vSetTileColor(string newTextureName)
    {
        foreach (UISprite sprite in tileSprites)
        {
            if (sprite)
            {
                sprite.GetComponent<UISprite>().spriteName = newTextureName;
            }
        }
    }//..vSetTileColor()..

    public void setLetter( char _letter)
    {
        letter= _letter;
        letterLabel.text = string.Empty + letter; 
    }

    public void setScore(int _score)
    {
        score = _score;
        scoreLabel.text = string.Empty + _score;
    }

    /// <summary>
    /// Only the press-down event is handled; the battle controller is looked up on each press and
    /// handed this tile.
    /// </summary>
    private void OnPress(bool bDown)
    {
        if (bDown)
        {
            BattleController _battleController = (BattleController)FindObjectOfType(typeof(BattleController));
            _battleController.OnTileClick(this);
        }
    } //..OnPress()..

    /// <summary>
    /// Unlike vDeletePowerup, this clears the power-up info and applies the standard sprite even
    /// when no icon exists.
    /// </summary>
    public void vReset()
    {
        if (powerUpInfo != null && powerUpInfo.icon != null )
        {
            Destroy(powerUpInfo.icon);
            scoreLabel.enabled = true;
            scoreLabel.color = tileScoreDefaultColor;
            powerUpInfo.icon = null;

            // The letter's base score replaces any doubled score that a double damage power-up
            // stored.
            setScore(TileSpawner.getCmp().nGetLetterScore(letter));
        }

        if (BonusSprite != null)
        {
            NGUITools.SetActive(BonusSprite.gameObject, false);
        }

        powerUpInfo = null;

        vSetTileColor("tile_standard");

        // The tile's current local position becomes its home and both ends of its movement.
        targetPos = transform.localPosition;
        startPos = targetPos;
        transitionTimer = transitionTotalTime = 0f;
        fLerpValue = 1f;
        homePosition = startPos;

        // deactivate any powerup effects (confuse and ink)
        tileAnimator.SetBool("ConfuseActive", false);
        tileAnimator.SetBool("InkActive", false);
    }

    public void vDeletePowerup()
    {
        if (powerUpInfo != null && powerUpInfo.icon != null)
        {
            Destroy(powerUpInfo.icon);
            scoreLabel.enabled = true;
            scoreLabel.color = tileScoreDefaultColor;
            powerUpInfo.icon = null;

            setScore(TileSpawner.getCmp().nGetLetterScore(letter));

            powerUpInfo = null;

            vSetTileColor("tile_standard");

            // Detaching the shuriken auto-destruct effect keeps it at its world position instead
            // of following the tile; GetComponentInChildren returns only the first one it finds.
            CFX_AutoDestructShuriken cfxAutoDestructShuriken = this.transform.GetComponentInChildren<CFX_AutoDestructShuriken>();

            if (cfxAutoDestructShuriken != null)
                cfxAutoDestructShuriken.transform.parent = null;
        }
    }
}
