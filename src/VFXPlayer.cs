/*
 * Creates an empty GameObject named after the effect at a given position and destroys it after
 * fEffectTime. The named wrappers can also parent that object to another object.
 */
using UnityEngine;

/// <summary>
/// Plays a named effect: an object of that name at the place, gone after a second.
/// </summary>
public class VFXPlayer : MonoBehaviour
{
	public float fEffectTime = 1f;

	public GameObject PlayNamedEffect(string effectName, Vector3 position)
	{
		GameObject effect = new GameObject(effectName);
		effect.transform.position = position;
		// The effect object removes itself after fEffectTime seconds, so callers need not clean it
		// up.
		Destroy(effect, fEffectTime);
		return effect;
	}

	private void vPlayOn(string effectName, Vector3 position, GameObject parent)
	{
		GameObject effect = PlayNamedEffect(effectName, position);
		if (parent != null)
		{
			// Keeping world position leaves the effect where it was placed while it now follows
			// the parent.
			effect.transform.SetParent(parent.transform, true);
		}
	}

	public void vBatCloud(Vector3 position, GameObject parent)
	{
		vPlayOn("BatCloud", position, parent);
	}

	public void vDiamondPickup(Vector3 position, GameObject parent)
	{
		vPlayOn("DiamondPickup", position, parent);
	}

	public void vPickupSkull1(Vector3 position, GameObject parent)
	{
		vPlayOn("PickupSkull", position, parent);
	}

	public void vPickupHeart1(Vector3 position, GameObject parent)
	{
		vPlayOn("PickupHeart", position, parent);
	}
}
