/*
 * Keeps turning the object about its local y axis to random angles, starting a new eased tween of
 * 0.4 to 0.8 s each time the previous one completes.
 */
using DG.Tweening;
using UnityEngine;

public class RandomRotationObject : MonoBehaviour
{
    private float lastAngle;

    // Use this for initialization
    void Start ()
    {
        RandomRotationTween();
    }
	
	// Update is called once per frame
	void Update ()
    {

    }

    private void RandomRotationTween()
    {
        int angle = Random.Range(-180, 180);

        // An angle within 45 degrees in size of the last one is pushed 45 further out; for
        // example, last 100 and new 120 gives 165.
        if (lastAngle != 0f && Mathf.Abs(Mathf.Abs(angle) - Mathf.Abs(lastAngle)) < 45f)
            angle = angle > 0 ? angle + 45 : angle - 45;

        lastAngle = angle;
		gameObject.transform.DOLocalRotate(new Vector3(0f, angle, 0f), Random.Range(0.4f, 0.8f)).SetEase(Ease.InOutCubic).OnComplete(RandomRotationTween);
	}
}
