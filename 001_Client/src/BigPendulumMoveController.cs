/*
 * Swings the object about z forever: a 1-second InBack ease to -60 degrees, then 1-second swings
 * to +60 and back, each completion starting the next.
 */
using DG.Tweening;
using UnityEngine;

public class BigPendulumMoveController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.DORotate(new Vector3(0, 0, -60), 1)
            .SetEase(Ease.InBack)
            .OnComplete(OnMoveToStartRotate);
    }

    private void OnMoveToStartRotate()
    {
        gameObject.transform.DORotate(new Vector3(0, 0, 60), 1)
            .SetEase(Ease.InBack)
            .OnComplete(OnMoveToEndRotate);
    }

    private void OnMoveToEndRotate()
    {
        gameObject.transform.DORotate(new Vector3(0, 0, -60), 1)
            .SetEase(Ease.InBack)
            .OnComplete(OnMoveToStartRotate);
    }
}
