/*
 * Rotates this UI object around Z to point along a mouse drag, and reports the drag through the
 * event center. Update records the press point when this object is selected, re-aims on each frame
 * the pointer moves while held, and sends a stop notice on release. The drag start is kept in
 * startMousePosition, where Vector3.zero means no drag is in progress.
 */
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Client.UI
{
    public class RotationInMouse : BaseUI
    {
        Vector3 startMousePosition, endMousePosition;
        Quaternion PreviousQuaternion;
        // Use this for initialization
        void Start()
        {

        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A drag begins only if the event system has this object selected and no drag is
                // already recorded.
                if (EventSystem.current.currentSelectedGameObject != null &&
                    EventSystem.current.currentSelectedGameObject == gameObject &&
                    startMousePosition == Vector3.zero)
                {
                    startMousePosition = Input.mousePosition;
                }
            }
            if (Input.GetMouseButton(0))
            {
                // Re-aims only when the pointer has moved since the last aimed frame.
                if (startMousePosition != Vector3.zero &&
                    endMousePosition != Input.mousePosition)
                {
                    endMousePosition = Input.mousePosition;
                    FaceMouse(startMousePosition, endMousePosition);
                    // The second flag is true when the rotation's z component rose since the last
                    // notice, which gives the turn direction.
                    EventCenter.Notify(Client.Event.GameEvent.WEAPON_CONTROLLER_STAET,new Notification<bool[]>(new bool[] { true, transform.rotation.z - PreviousQuaternion.z > 0f ? true : false }));
                    PreviousQuaternion = transform.rotation;
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Sent on every release, even if no drag started here.
                startMousePosition = Vector3.zero;
                EventCenter.Notify(Client.Event.GameEvent.WEAPON_CONTROLLER_STOP, new Notification<bool[]>(new bool[] { false, false }));
            }
        }

        void FaceMouse(Vector3 pStartMousePosition, Vector3 pEndMousePosition)
        {
            pStartMousePosition.z = 0f;
            pEndMousePosition.z = 0f;

            // If either raycast misses, the exception stops FaceMouse before the rotation is set.
            Vector3 startWorldPosition = ScreenToWorldPosition(pStartMousePosition);
            Vector3 endWorldPosition = ScreenToWorldPosition(pEndMousePosition);
            // 按公式求出夹角
            InverseRotationFromPosition(pStartMousePosition, pEndMousePosition);
        }

        private void InverseRotationFromPosition(Vector3 pStartPosition, Vector3 pTargetPosition)
        {
            // Atan2 takes x first, so the angle runs clockwise from straight up. A drag of 10
            // right and 0 up gives 90, so Z becomes -90; a drag straight up gives 0.
            float angle = Mathf.Atan2(pTargetPosition.x - pStartPosition.x, pTargetPosition.y - pStartPosition.y) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, -angle);
        }

        private Vector3 ScreenToWorldPosition(Vector3 pMousePosition)
        {
            Ray ray = Camera.main.ScreenPointToRay(pMousePosition);
            RaycastHit pHit;
            int layer = 1 << LayerMask.NameToLayer("TouchLayer");
            if (Physics.Raycast(ray.origin, ray.direction, out pHit, Camera.main.farClipPlane, layer))
            {
                return pHit.point;
            }
            else
            {
                throw new System.Exception("Can't get right world position");
            }
        }
    }
}
