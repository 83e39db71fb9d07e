/*
 * Adds Time.deltaTime for only the first stay event between Updates, and calls StayCallback each
 * time StayTime seconds add up. ResetTimer restarts the count.
 */
using UnityEngine;

public class StayTrigger : MonoBehaviour
{
    [SerializeField]
    private float StayTime;

    public System.Action<Collider> StayCallback;
    private float stayTimer;

    private bool isJudged = false;
    void Update()
    {
        isJudged = false;
    }

    void OnTriggerStay(Collider pOther)
    {
        if (isJudged)
        {
            return;
        }
        stayTimer += Time.deltaTime;
        isJudged = true;

        if (stayTimer >= StayTime)
        {
            if (StayCallback != null)
            {
                StayCallback(pOther);
            }
            // Keeps the excess: a timer of 1.2 against a StayTime of 1 leaves 0.2.
            stayTimer -= StayTime;
        }
    }

    public void ResetTimer()
    {
        stayTimer = 0;
    }
}
