/*
 * Keeps this UI element over a world point every LateUpdate, following either a Transform or a
 * fixed position, plus Offset. A SetAnchor overload must run first, since it sets the camera, this
 * RectTransform and the main canvas.
 */
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

public class PersistentAlignAnchor : MonoBehaviour
{
    Transform Anchor;
    Camera Camera;
    RectTransform rt;
    Vector3 Position;
    Vector3 Offset;
    private RectTransform canvas;
    const float DELTA_TIME_FACTOR = 10.0f;
    void Start(){
    }

    public void SetOffset(Vector3 offset)
    {
        this.Offset = offset;
    }

    public void SetAnchor(Transform pAnchor, Camera camera = null, bool enableScale = false)
    {
        Anchor = pAnchor;
        Camera = (null == camera) ? Camera.main : camera;
        Setting(enableScale);
    }

    public void SetAnchor(Vector3 pos, Camera camera = null, bool enableScale = false)
    {
        Position = pos;
        Camera = (null == camera) ? Camera.main : camera;
        Setting(enableScale);
    }
    private void Setting(bool enableScale = false)
    {
        rt = GetComponent<RectTransform>();
        canvas = EvtaRio.Library.UIManager.MainCanvasTransform;
    }

    void LateUpdate()
    {
        // Nothing moves until a SetAnchor call has set the camera.
        if (null == Camera)
        {
            return;
        }
        Vector3 canvasPos;
        //world to screen space, move to this position
        if (null != Anchor)
            canvasPos = Camera.WorldToViewportPoint(Anchor.position + Offset);
        else
            canvasPos = Camera.WorldToViewportPoint(Position + Offset);
        // Viewport coordinates run from 0 to 1, while the anchored position here is measured from
        // the canvas centre: a 1080-wide canvas and viewport x of 0.75 give 810 - 540 = 270.
        float x = canvasPos.x * canvas.sizeDelta.x - canvas.sizeDelta.x * 0.5f;
        float y = canvasPos.y * canvas.sizeDelta.y - canvas.sizeDelta.y * 0.5f;
        rt.anchoredPosition = new Vector2(x, y);
    }
}
