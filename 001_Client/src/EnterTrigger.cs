/*
 * Passes only the first trigger enter between two Updates to EnterCallback and drops later ones
 * until Update clears the flag.
 */
using UnityEngine;

public class EnterTrigger : MonoBehaviour
{
    public System.Action<Collider> EnterCallback;

    private bool isJudged = false;

    void Update()
    {
        isJudged = false;
    }

    void OnTriggerEnter(Collider pOther)
    {
        if (isJudged)
        {
            return;
        }
        isJudged = true;

        if (EnterCallback != null)
        {
            EnterCallback(pOther);
        }
    }
}
