/*
 * Grows its object from nothing to its own scale each time it is enabled. The growth takes
 * 1 / timeSpeed seconds, the same pace WinLoseUI reads to show its buttons when the growth ends.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour
{
    public float timeSpeed = 1.0f;

    private Vector3 targetScale;
    private float time;

    private void Awake()
    {
        targetScale = transform.localScale;
    }

    private void OnEnable()
    {
        time = 0;
        transform.localScale = Vector3.zero;
    }

    private void Update()
    {
        if (time >= 1.0f)
        {
            return;
        }
        time = Mathf.Min(time + Time.deltaTime * timeSpeed, 1.0f);
        transform.localScale = targetScale * time;
    }
}
