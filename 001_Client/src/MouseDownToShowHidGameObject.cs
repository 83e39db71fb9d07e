/*
 * Shows showHidObject while the left mouse button is held, unless the press first landed on the
 * monster layer, and hides it on release; Start hides it at the beginning.
 */
using UnityEngine;

public class MouseDownToShowHidGameObject : MonoBehaviour
{
    [SerializeField]
    private GameObject showHidObject;

    private int mouseDownFirstLayer = -999;

    // Use this for initialization
    void Start()
    {
        showHidObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * 100, Color.red, 4);

            RaycastHit hitInfo;

            if (Physics.Raycast(ray.origin, ray.direction, out hitInfo))
            {
                if (mouseDownFirstLayer < 0)
                {
                    // Only the first hit of a press is stored, so dragging onto or off the monster
                    // keeps the choice made at press time; a press that hits nothing stays unset
                    // until a later frame hits something.
                    mouseDownFirstLayer = hitInfo.collider.gameObject.layer;
                }

                if (mouseDownFirstLayer != LayerMask.NameToLayer("MonsterLayer"))
                    showHidObject.SetActive(true);
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            showHidObject.SetActive(false);
            mouseDownFirstLayer = -999;
        }

    }
}
