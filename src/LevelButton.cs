/*
 * A level-select button that shows its lock state, zero to three stars, and a sparkle on the next
 * level to play. Awake finds the "LevelNumber" label child and a BoxCollider in the children, and
 * Start sets the label from the parent's NumberedInfo. Lock and Unlock only set bColliderEnabled,
 * which Update copies to the collider each frame. SetStars switches full and empty star sprites
 * and keeps the highest count seen in iStars.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	private UILabel lblLevelNumber;
 
	public int levelnumber = 1;

	public UISprite Star_1_Full;
	public UISprite Star_2_Full;
	public UISprite Star_3_Full;
	public UISprite Star_1_Empty;
	public UISprite Star_2_Empty;
	public UISprite Star_3_Empty;

	public UISprite Background;
	public Animation unockanim;

	public UISprite LockSprite;
	public GameObject Sparkle;
    public GameObject StarBurstVFX;


	public Animator LevelAnimator;

	/// <summary>
	/// Keeps the best count: iStars is only overwritten when the new count is at least as high.
	/// With iStars at 3, SetStars(1) shows one star but iStars stays 3.
	/// </summary>
	public int iStars = 0;

	private bool bFadeLockStart = false;
	public float fClockFadeSpeed;
	public float fBackgroundFadeSpeed;

	private bool bFadeBackGroundStart = false;


	public FrontEndUI frontEnd;

	void Awake()
	{
		// Searches the direct children by name, so the label must sit directly under this object.
		Transform label_trans = gameObject.transform.FindChild ("LevelNumber");

		if (null != label_trans) {
			lblLevelNumber = label_trans.GetComponent<UILabel> ();
		} else {
			Debug.Log ("Level Number label not found!");
		}

		// Update reads this collider every frame, so the button needs a BoxCollider somewhere in
		// its children.
		theButtonCollider = GetComponentInChildren<BoxCollider> ();
		if (null == theButtonCollider)
		{
			Debug.LogError ("Level Button's button component not found.");
		}

	}

	/// <summary>
	/// The wanted collider state; Lock and Unlock write it and Update applies it on the next frame,
	/// not at once.
	/// </summary>
	private bool bColliderEnabled = true;
	private BoxCollider theButtonCollider;
	void Update()
	{

		if (bColliderEnabled != theButtonCollider.enabled)
		{
			theButtonCollider.enabled = bColliderEnabled;
		}
	}

	// Use this for initialization
	void Start ()
	{
		Transform parent = gameObject.transform.parent;

		if (parent) {
			NumberedInfo numb_info = parent.GetComponent<NumberedInfo> ();
			if (null != numb_info && null != lblLevelNumber) {
				// The label shows the parent's NumberedInfo value, not the levelnumber field.
				lblLevelNumber.text = numb_info.info.ToString ();
			} else {
				Debug.Log ("Level Button level number message not found!");
			}
		} else {
			Debug.Log ("Level button parent object not found!");
		}
	}

	float f_fade = 1f;

	public void Lock()
	{
		if (LockSprite) {
			NGUITools.SetActive (LockSprite.gameObject, true);
		}
		if (Background) {
			Background.spriteName = "levelselect_button_grey";
		}

		if (theButtonCollider) {
			bColliderEnabled = false;
		}
		// Shows all stars empty, but a positive iStars is kept, because the 0 >= iStars check
		// fails.
		SetStars(0);
	}

	/// <summary>
	/// Looks like Lock but leaves the collider and stars unchanged.
	/// </summary>
	public void ReadyForUnlock()
	{

		if (LockSprite) {
			NGUITools.SetActive (LockSprite.gameObject, true);
		}
		if (Background) {
			Background.spriteName = "levelselect_button_grey";
		}

	}

	public void Unlock()
	{
		Transform parent = gameObject.transform.parent;
		// Unlock assumes the parent has a NumberedInfo and uses it for the next-level check below.
		NumberedInfo numb_info = parent.GetComponent<NumberedInfo> ();

		if (LockSprite) {
			NGUITools.SetActive (LockSprite.gameObject, false);
		}
		if (Background) {
			Background.spriteName = "levelselect_button_normal";
		}

		if (theButtonCollider) {
			bColliderEnabled = true;
		}

		// Example: with iMaxLevelCompleted at 4, only the button whose info is 5 shows the
		// sparkle; every other unlocked button hides it.
		if(numb_info.info == SaveGameData.iMaxLevelCompleted + 1)
		{
			NGUITools.SetActive (Sparkle, true);
		
	
		}
		else
		{
			NGUITools.SetActive (Sparkle, false);

		}
	}


	public void AnimateUnlock()
	{
		// Plays the Animation component's default clip.
		unockanim.Play ();
	}


	public void SetStars(int nStars)
	{
		// This is not part of the else-if chain below, so a 0 also runs the nStars == 3 check below, which
		// then does nothing.
		if (nStars == 0) {

		   
			NGUITools.SetActive (Star_1_Full.gameObject, false);
			NGUITools.SetActive (Star_2_Full.gameObject, false);
			NGUITools.SetActive (Star_3_Full.gameObject, false);

			NGUITools.SetActive (Star_1_Empty.gameObject, true);
			NGUITools.SetActive (Star_2_Empty.gameObject, true);
			NGUITools.SetActive (Star_3_Empty.gameObject, true);


			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();

			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();



			if (nStars >= iStars)
			{
				iStars = 0;
			}
		}
		// Three stars also turn the background gold; one or two stars hide the lock but keep the
		// current background. Values other than 0 to 3 change nothing.
		if (nStars == 3)
		{
			NGUITools.SetActive (Star_1_Full.gameObject, true);
			NGUITools.SetActive (Star_2_Full.gameObject, true);
			NGUITools.SetActive (Star_3_Full.gameObject, true);

			NGUITools.SetActive (Star_1_Empty.gameObject, false);
			NGUITools.SetActive (Star_2_Empty.gameObject, false);
			NGUITools.SetActive (Star_3_Empty.gameObject, false);

			if(Background != null)
			Background.spriteName = "levelselect_button_gold";

			if (LockSprite != null)
				NGUITools.SetActive (LockSprite.gameObject, false);


			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();

			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();

			if (nStars >= iStars)
			{
				iStars = 3;
			}

		} else if (nStars == 2)
		{

			NGUITools.SetActive (Star_1_Full.gameObject, true);
			NGUITools.SetActive (Star_2_Full.gameObject, true);
			NGUITools.SetActive (Star_3_Full.gameObject, false);

			NGUITools.SetActive (Star_1_Empty.gameObject, false);
			NGUITools.SetActive (Star_2_Empty.gameObject, false);
			NGUITools.SetActive (Star_3_Empty.gameObject, true);

			if (LockSprite != null) {
				NGUITools.SetActive (LockSprite.gameObject, false);
			} else {
				Debug.Log ("This level button's Lock Sprite is NULL!");
			}

			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();

			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();

			if (nStars >= iStars)
			{
				iStars = 2;
			}
		} else if (nStars == 1)
		{

			NGUITools.SetActive (Star_1_Full.gameObject, true);
			NGUITools.SetActive (Star_2_Full.gameObject, false);
			NGUITools.SetActive (Star_3_Full.gameObject, false);

			NGUITools.SetActive (Star_1_Empty.gameObject, false);
			NGUITools.SetActive (Star_2_Empty.gameObject, true);
			NGUITools.SetActive (Star_3_Empty.gameObject, true);

			if (LockSprite != null)
				NGUITools.SetActive (LockSprite.gameObject, false);

			Star_1_Full.MarkAsChanged();
			Star_2_Full.MarkAsChanged();
			Star_3_Full.MarkAsChanged();

			Star_1_Empty.MarkAsChanged();
			Star_2_Empty.MarkAsChanged();
			Star_3_Empty.MarkAsChanged();

			if (nStars >= iStars)
			{
				iStars = 1;
			}
		}
	}



    public void StartStarBurst()
    {
        // The effect is parented to this button at its position and is not destroyed here.
        GameObject myGO = (GameObject)Object.Instantiate(this.StarBurstVFX);
        myGO.gameObject.transform.parent = this.transform;
        myGO.transform.position = this.transform.position;
        Debug.Log("position = " + transform.position.ToString());
    }
}
