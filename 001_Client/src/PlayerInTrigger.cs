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
            stayTimer -= StayTime;
        }
    }

    public void ResetTimer()
    {
        stayTimer = 0;
    }
}
