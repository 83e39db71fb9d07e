using DG.Tweening;
using UnityEngine;

public class RandomRotationObject : MonoBehaviour
{
    private float LastTime;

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
        int Time = Random.Range(-180, 180);

        if (LastTime != 0f && Mathf.Abs(Mathf.Abs(Time) - Mathf.Abs(LastTime)) < 45f)
            Time = Time > 0 ? Time + 45 : Time - 45;

        LastTime = Time;
		gameObject.transform.DOLocalRotate(new Vector3(0f, Time, 0f), Random.Range(0.4f, 0.8f)).SetEase(Ease.InOutCubic).OnComplete(RandomRotationTween);
	}
}
