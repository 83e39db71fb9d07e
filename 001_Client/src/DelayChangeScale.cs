/*
 * Tweens the local scale toward the set targets over DelayTime seconds from Start; an axis left at
 * 0 keeps its current scale.
 */
using DG.Tweening;
using UnityEngine;

public class DelayChangeScale : MonoBehaviour
{
    [SerializeField] private float DelayTime;

    [SerializeField] private float TargetScaleX;
    [SerializeField] private float TargetScaleY;
    [SerializeField] private float TargetScaleZ;

    // Start is called before the first frame update
    void Start()
    {
        // Example: with scale (1, 2, 1) and targets (3, 0, 0), the tween goes to (3, 2, 1).
        float targetScaleX = (TargetScaleX == 0) ? gameObject.transform.localScale.x : TargetScaleX;
        float targetScaleY = (TargetScaleY == 0) ? gameObject.transform.localScale.y : TargetScaleY;
        float targetScaleZ = (TargetScaleZ == 0) ? gameObject.transform.localScale.z : TargetScaleZ;

        gameObject.transform.DOScale(new Vector3(targetScaleX,targetScaleY,targetScaleZ), DelayTime);
    }
}
