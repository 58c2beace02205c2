/*
 * Deactivates its GameObject at Start, except in debug builds.
 */
using UnityEngine;

public class HideDuringRelease : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        if (Debug.isDebugBuild)
        {
            return;
        }

        gameObject.SetActive(false);
    }
}
