/*
 * Camera placement helpers.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class CameraUtility
	{
		/// <summary>
		/// The point pDistance behind the target along the camera's current facing, where the
		/// camera sees the target at the centre of its view without turning.
		/// </summary>
		public static Vector3 GetCameraPositionWillLookTargetAtCenter(Camera pCamera, Transform pTarget, float pDistance)
		{
			return pTarget.position - pCamera.transform.forward * pDistance;
		}
	}
}
