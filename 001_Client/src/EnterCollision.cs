/*
 * Forwards this object's collision and trigger events to whichever callbacks are set. Between two
 * Updates only the first collision enter and the first trigger enter are passed on, because Update
 * clears the flags and later enters are dropped. Stay events are passed on every time.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnterCollision : MonoBehaviour
{
    public System.Action<Collision> EnterCallback;
    public System.Action<Collider> TriggerCallback;
    public System.Action<Collider> TriggerStayCallback;

    private bool isJudged = false;

    private bool isTriggerJudged = false;

    void Update()
    {
        isJudged = false;
        isTriggerJudged = false;
    }

    void OnCollisionEnter(Collision pCollision)
    {
        if (isJudged)
        {
            return;
        }
        isJudged = true;

        if (EnterCallback != null)
        {
            EnterCallback(pCollision);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isTriggerJudged)
        {
            return;
        }
        isTriggerJudged = true;

        if (TriggerCallback != null)
        {
            TriggerCallback(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (TriggerStayCallback != null)
        {
            TriggerStayCallback(other);
        }
    }
}
