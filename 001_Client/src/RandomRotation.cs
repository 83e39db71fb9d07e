using UnityEngine;

public class RandomRotation : MonoBehaviour {

	//The euler angles the object will be randomly rotated between, x, y, and z respectively
	public Vector3 minAngle;
    public Vector3 maxAngle;

    // Use this for initialization
    void Awake () {
        gameObject.transform.rotation = Quaternion.Euler(Random.Range(minAngle.x, maxAngle.x), Random.Range(minAngle.y, maxAngle.y), Random.Range(minAngle.z, maxAngle.z));
	}
	
	void Start () {
	
	}

    void Update () {
	}
}
