/*
 * Tilts the weapon about z while the left mouse button is held, 2 degrees per frame against the
 * vertical mouse movement, and destroys it when the button is released.
 */
using UnityEngine;

public class FiringWeapon : MonoBehaviour
{
    /// <summary>
    /// Starts at zero and updates only while the button is held, so the first held frame compares
    /// against zero or the end of the last drag.
    /// </summary>
    private Vector3 lastFrameMousePosition;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (Input.mousePosition.y > lastFrameMousePosition.y)
            {
                OnRotateDown();
            }
            else if (Input.mousePosition.y < lastFrameMousePosition.y)
            {
                OnRotateUp();
            }

            lastFrameMousePosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            Destroy(gameObject);
        }
    }

    private void OnRotateUp()
    {
        this.transform.Rotate(0f, 0f, 2f);
    }

    private void OnRotateDown()
    {
        this.transform.Rotate(0f, 0f, -2f);
    }
}
