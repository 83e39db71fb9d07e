/*
 * While the left button is held, moves the controll object to the pointer's world position, unless
 * the press first hit a collider in MonsterLayer. The first hit layer is latched and reset on
 * release, so a press that begins on a monster never drags.
 */
using UnityEngine;

public class FollowMouse : MonoBehaviour
{
    [SerializeField]
    private GameObject controll;
    public float lockZ;
    public bool lockMaxYType;
    public float lockMaxY;
    public float Fix = 1.0f;
    /// <summary>
    /// -999 means nothing has been hit yet in this press; a real layer index is never negative.
    /// </summary>
    int mouseDownFirstLayer = -999;

    void Start()
    {
    }

    void Update()
    {
        // 游標是否按下中
        if (Input.GetMouseButton(0))
        {
            Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            Debug.DrawRay(mouseRay.origin, mouseRay.direction * 100, Color.red, 4f);

            RaycastHit hit;

            // Only the first hit is kept, so sweeping the pointer onto a monster mid-drag does not
            // stop the drag.
            if (Physics.Raycast(mouseRay.origin, mouseRay.direction, out hit) && mouseDownFirstLayer < 0)
            {
                mouseDownFirstLayer = hit.collider.gameObject.layer;
            }

            if (mouseDownFirstLayer != LayerMask.NameToLayer("MonsterLayer"))
            {
                var pos = Input.mousePosition;
                pos.z = -Camera.main.transform.position.z;
                pos = Camera.main.ScreenToWorldPoint(pos);
                pos.z = lockZ;
                pos.y -= Fix;
                // Fix is subtracted first, then y is held at 0.2 or above, e.g. world y 1.0 with
                // Fix 1 gives 0, raised to 0.2.
                pos.y = pos.y < 0.2f ? pos.y = 0.2f : pos.y;
                if (lockMaxYType)
                {
                    pos.y = pos.y > lockMaxY ? lockMaxY : pos.y;
                }
                controll.transform.position = pos;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouseDownFirstLayer = -999;
        }
    }
}
