/*
 * Delays, then resizes a SphereCollider. After DelayTime seconds counted with Time.deltaTime, its
 * center is tweened to TargetCenter and its radius to Radius over TransformTime, and this happens
 * only once.
 */
using UnityEngine;
using DG.Tweening;

public class DelayTransformSphereCollider : MonoBehaviour
{
    [SerializeField]
    private SphereCollider TargetCollide;
    [SerializeField]
    private float DelayTime;
    [SerializeField]
    private float TransformTime;
    [SerializeField]
    private Vector3 TargetCenter;
    [SerializeField]
    private float Radius;

    private float nowDelayTime;
    private bool transformEndType;

    void Start()
    {
    }

    void Update()
    {
        if (transformEndType)
        {
            return;
        }
        // With DelayTime 0 the tweens start on the first Update. Otherwise they start on the frame
        // after the counter reaches the delay, because the counter is only checked on the next
        // call.
        if (nowDelayTime >= DelayTime)
        {
            StartTransform();
            transformEndType = true;
        }
        else
        {
            nowDelayTime += Time.deltaTime;
        }
    }

    void StartTransform()
    {
        float CollideX = TargetCollide.center.x;
        float CollideY = TargetCollide.center.y;
        float CollideZ = TargetCollide.center.z;
        // Each per-axis tween sets just its own component of center and rereads the others, so all
        // three can run at once. SetUpdate(true) makes the tweens ignore Time.timeScale.
        DOTween.To(() => CollideX, x => CollideX = x, TargetCenter.x, TransformTime).SetUpdate(true).OnUpdate(() => { TargetCollide.center = new Vector3(CollideX, TargetCollide.center.y, TargetCollide.center.z);});
        DOTween.To(() => CollideY, x => CollideY = x, TargetCenter.y, TransformTime).SetUpdate(true).OnUpdate(() => { TargetCollide.center = new Vector3(TargetCollide.center.x, CollideY, TargetCollide.center.z); });
        DOTween.To(() => CollideZ, x => CollideZ = x, TargetCenter.z, TransformTime).SetUpdate(true).OnUpdate(() => { TargetCollide.center = new Vector3(TargetCollide.center.x, TargetCollide.center.y, CollideZ); });
        var NowRadius = TargetCollide.radius;
        DOTween.To(() => NowRadius, x => NowRadius = x, Radius, TransformTime).SetUpdate(true).OnUpdate(() => { TargetCollide.radius = NowRadius; });
    }
}
