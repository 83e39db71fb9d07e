/*
 * Forwards each trigger exit to ExitCallback when one is set, with no limit per frame.
 */
using UnityEngine;

public class ExitTrigger : MonoBehaviour
{
    public System.Action<Collider> ExitCallback;

    private bool isJudged = false;

    void Update()
    {
        isJudged = false;
    }

    void OnTriggerExit(Collider pOther)
    {
        if (ExitCallback != null)
        {
            ExitCallback(pOther);
        }
    }
}
