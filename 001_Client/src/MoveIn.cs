/*
 * Snaps the object to From on Start, then tweens it to To over Duration.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class MoveIn : MonoBehaviour
{
    [SerializeField]
    private Vector3 From;
    [SerializeField]
    private Vector3 To;
    [SerializeField]
    private float Duration;

    public System.Action CompletedCallback;

    void Start()
    {
        transform.position = From;

        // CompletedCallback is read when the tween ends, so a caller can still assign it after
        // Start runs.
        transform.DOMove(To, Duration).OnComplete(()=>{
            if (CompletedCallback != null)
            {
                CompletedCallback();
            }
        });
    }
}
