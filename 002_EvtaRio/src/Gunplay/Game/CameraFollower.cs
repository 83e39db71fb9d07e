/*
 * Keeps a camera at a fixed offset from a target transform, or glides it to a new target with a
 * DOTween move and then resumes following. StartFollow places the camera through CameraUtility at
 * DistanceWithTarget and stores the resulting offset, which LateUpdate reapplies each frame.
 * MoveTo drops the current target, tweens toward the new one and calls StartFollow when the tween
 * completes. A new MoveTo or StartFollow kills a move still under way.
 */
using DG.Tweening;
using EvtaRio.Library;
using UnityEngine;
namespace Gunplay.Game
{
    public class CameraFollower : MonoBehaviour
    {
        [SerializeField]
        private Camera MainCamera;
        [SerializeField]
        private float DistanceWithTarget;

        public Transform followTarget;
        private Vector3 currentOffset;
        public Tweener moveTween;

        public void SetCamera(Camera camera)
        {
            MainCamera = camera;
        }

        public void StartFollow(GameObject pTarget, Camera camera = null)
        {
            StartFollow(pTarget.transform, camera);
        }

        public void StartFollow(Transform pTarget, Camera camera = null)
        {
            if (null != moveTween)
            {
                moveTween.Kill();
                moveTween = null;
            }
            if (null != camera)
            {
                MainCamera = camera;
            }
            followTarget = pTarget;
            Vector3 cameraPos = CameraUtility.GetCameraPositionWillLookTargetAtCenter(MainCamera, pTarget, DistanceWithTarget);
            MainCamera.transform.position = cameraPos;
            currentOffset = MainCamera.transform.position - pTarget.position;
        }

        public void StopFollow()
        {
            followTarget = null;
            currentOffset = Vector3.zero;
        }

        /// <summary>
        /// Runs after Update, so the target's movement for the frame is already applied. Gaps under
        /// 0.1 units are ignored: a target drifting 0.05 per frame moves the camera only once the
        /// gap reaches 0.1.
        /// </summary>
        void LateUpdate()
        {
            if (null == MainCamera)
            {
                return;
            }
            if (followTarget != null)
            {
                Vector3 expectingCameraPos = followTarget.position + currentOffset;
                if (Vector3.Distance(MainCamera.transform.position, expectingCameraPos) < 0.1f)
                {
                    return;
                }
                MainCamera.transform.position = expectingCameraPos;
            }
        }

        public void MoveTo(Transform pTarget, float Seconds)
        {
            if (null == MainCamera)
            {
                return;
            }
            StopFollow();
            if (null != moveTween)
            {
                moveTween.Kill();
            }
            Vector3 cameraPos = CameraUtility.GetCameraPositionWillLookTargetAtCenter(MainCamera, pTarget, DistanceWithTarget);
            Vector3 charOriginalPos = pTarget.position;
            moveTween = MainCamera.transform.DOMove(cameraPos, Seconds, false);
            // The tween interpolates toward where the target stood when MoveTo began. Adding the
            // target's total displacement since then keeps the end point on a moving target: a
            // target now 2 units further right shifts the camera 2 units right.
            moveTween.OnUpdate(
                 delegate ()
                 {
                     MainCamera.transform.position += pTarget.transform.position - charOriginalPos;
                 });
            moveTween.OnComplete(delegate ()
            {
                StartFollow(pTarget);
                moveTween = null;
            });

        }
    }
}
