/*
 * On the first physical collision, starts a timer that disables the given collider after delayTime
 * seconds. The EnterType flag ignores later collisions, and OnDestroy unregisters the timer from
 * TimerManager.
 */
using EvtaRio.Library;
using UnityEngine;

public class EnterColliderEnabled : MonoBehaviour
{
    [SerializeField]
    private Collider collider;

    [SerializeField]
    private float delayTime;

    private bool EnterType;
    private CountDownTimer timer;

    private void OnCollisionEnter(Collision collision)
    {
        if (EnterType) return;

        EnterType = true;
        timer = new CountDownTimer(delayTime, ()=> {
            collider.enabled = false;
            TimerManager.Instance.RemoveHeartbeat(timer);
        });

        TimerManager.Instance.AddHeartbeat(timer);
    }

    private void OnDestroy()
    {
        TimerManager.Instance.RemoveHeartbeat(timer);
    }
}
