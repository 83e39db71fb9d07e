/*
 * Slides a UI Image sideways against the main camera's yaw to fake a panorama behind the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestBackgroundFollowCamera : MonoBehaviour
{
    Image background;
    Camera mainCamera;

    public float Modification = 10f;

    private void Start()
    {
        mainCamera = Camera.main;
        background = gameObject.GetComponent<Image>();
    }

    private void FixedUpdate()
    {
        // Camera.main can be null until a camera tagged MainCamera exists, so it is looked up
        // again on later steps.
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
            return;
        }

        // Yaw 200 with Modification 10 gives 2, placing the image at x -2. Since eulerAngles.y
        // runs 0 to 360, x stays between 18 and -18. Modification must not be zero.
        var y = (mainCamera.transform.rotation.eulerAngles.y - 180) / Modification;

        var pos = background.rectTransform.position;
        pos.x = y * -1;

        background.rectTransform.position = pos;
    }
}
