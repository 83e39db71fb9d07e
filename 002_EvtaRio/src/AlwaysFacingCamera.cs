/*
 * Each frame turns this object toward the main camera, then spins it about its own forward axis by
 * the camera's yaw minus a stored owner yaw.
 */
using UnityEngine;

public class AlwaysFacingCamera : MonoBehaviour
{
	private float ownerRotationY;
	private Quaternion newRotation;

	public void SetOwner(Transform pOwnerTrans)
	{
		ownerRotationY = pOwnerTrans.rotation.eulerAngles.y;
		RotateAxisYToFaceCamera();
	}

	public void SetForward(Vector3 pForward)
	{		
		// Vector3.Angle is unsigned, so the sign of the cross product's Y restores the side:
		// Vector3.right gives 90, Vector3.left gives -90.
		ownerRotationY = Vector3.Angle(Vector3.forward, pForward);
		if(Vector3.Cross(Vector3.forward, pForward).y < 0)
		{
			ownerRotationY = -ownerRotationY;
		}
	}

	private void RotateAxisYToFaceCamera()
	{
		newRotation = Quaternion.LookRotation(Camera.main.transform.forward, -Camera.main.transform.right);
		transform.rotation = newRotation;
		transform.Rotate(Vector3.forward, Camera.main.transform.eulerAngles.y - ownerRotationY, Space.Self);
	}

	// Update is called once per frame
	void Update()
	{
		if(Camera.main == null) { return; }
	
		RotateAxisYToFaceCamera();
	}
}
