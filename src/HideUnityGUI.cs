using UnityEngine;

// The gui events are handled inside <code>BattleController</code>,
// so stop OnGUI calls from reaching Unity's GUI handlers and
// triggering warning messages.
[AddComponentMenu("WGB Example Project/Hide UnityGUI")]
public class HideUnityGUI : MonoBehaviour
{
    private BattleController battleController;


    void OnEnable()
    {
        // This little hack pushes the component back a few tiny notches on the
        // z-axis, to avoid all clicks/touches being swallowed by this blocker.
        transform.localPosition = Vector3.back * 10;

        if (!battleController)
        {
            battleController =
                FindObjectOfType(typeof(BattleController)) as BattleController;
        }

        if (battleController)
        {
            battleController.displayUnityGUI = false;
        }
    }

    /// <summary>
    /// Unity GUI drawing comes back only if a BattleController was found when the component was
    /// enabled.
    /// </summary>
    void OnDisable()
    {
        if (battleController)
        {
            battleController.displayUnityGUI = true;
        }
    }
}
