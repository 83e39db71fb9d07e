using UnityEngine;

public class StoneRandomSize : MonoBehaviour {

	//The local scale the object will be randomly scaled between, x, y, and z respectively
	public Vector3 minSize;
    public Vector3 maxSize;

    // Use this for initialization
    void Awake () {
        gameObject.transform.localScale = new Vector3(Random.Range(minSize.x, maxSize.x), Random.Range(minSize.y, maxSize.y), Random.Range(minSize.z, maxSize.z));
	}
	
	void Start () {
	
	}

    void Update () {
	}
}
