// Stand-in for Cartoon FX's CFX_AutoDestructShuriken, outside code that destroys an effect's GameObject once
// its particles have died.
using UnityEngine;

public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Start()
	{
		// There are no particles to wait for, so the effect goes after a fixed second.
		Destroy(gameObject, 1f);
	}
}
