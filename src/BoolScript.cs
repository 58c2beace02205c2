using UnityEngine;

public class BoolScript : MonoBehaviour {

	public Animator animator;

	// must be slow to turn off or animation doesn't have time to finish
	public void TurnOffThrob()
	{
		if(animator)
		{
			// Only clears the flag; the animator plays its own exit transition.
			animator.SetBool("CoinAnim", false);
		}
	}

}
