/*
 * Catches a dropped monster. The stay trigger starts inactive; while nothing is caught, dropping
 * the monster turns it on and restarts its timer, and dragging turns it off. When StayTrigger
 * reports a stay, the trap moves to CATCHED for good, turns the trigger off, and passes the
 * collider to CatchedMonsterCallback.
 */
using UnityEngine;
using UnityEngine.Events;
using EvtaRio.Library;
using Client.Event;

public class Trap : MonoBehaviour
{
    [SerializeField]
    private StayTrigger Trigger;

    public System.Action<Collider> CatchedMonsterCallback;

    private enum Step
    {
        NONE,
        CATCHED,
    }

    private Step step;

    void Awake()
    {
        Trigger.gameObject.SetActive(false);

        Trigger.StayCallback = OnMonsterStay;

        EventCenter.AddListener(GameEvent.DRAG_MONSTER, OnDragMonster);
        EventCenter.AddListener(GameEvent.DROP_MONSTER, OnDropMonster);

        // Once step becomes CATCHED, nothing in this class sets it back, so later drag and drop
        // events are ignored.
        step = Step.NONE;
    }

    void OnDestroy()
    {
        // Both listeners are removed so the event center does not call into a destroyed trap.
        EventCenter.RemoveListener(GameEvent.DRAG_MONSTER, OnDragMonster);
        EventCenter.RemoveListener(GameEvent.DROP_MONSTER, OnDropMonster);
    }

    void OnDragMonster(EventData pData)
    {
        if (step != Step.NONE)
        {
            return;
        }
        Trigger.gameObject.SetActive(false);
    }

    void OnDropMonster(EventData pData)
    {
        if (step != Step.NONE)
        {
            return;
        }
        Trigger.gameObject.SetActive(true);
        // Restarting the timer on each drop means an earlier stay time is not carried into a new
        // drop.
        Trigger.ResetTimer();
    }

    void OnMonsterStay(Collider pMonsterCollider)
    {

        step = Step.CATCHED;
        Trigger.gameObject.SetActive(false);

        if (CatchedMonsterCallback != null)
        {
            CatchedMonsterCallback(pMonsterCollider);
        }
    }
}
