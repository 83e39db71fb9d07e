/*
 * Lets a UI element be dragged so it follows the pointer. It converts the pointer into canvas
 * units measured from the screen centre and keeps the offset recorded at pointer-down, so the
 * element does not jump to the pointer. Awake must run first: it scales the screen size into
 * canvas units and picks the camera used for the conversion. Every pointer and drag callback also
 * fires a matching UnityEvent for listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace EvtaRio.Library
{
    public class DragController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public RectTransform rectTransform { get; set; }
        protected Camera mainUICamera;

        protected float screenWidth;
        protected float screenHeight;
        /// <summary>
        /// Viewport 0..1 minus 0.5 gives -0.5..0.5 around the centre, which is then scaled to
        /// canvas units. For example, with screenWidth 1080 and screenHeight 1920, a pointer at
        /// viewport (0.75, 0.5) gives (270, 0).
        /// </summary>
        protected Vector3 MousePosition
        {
            get
            {
                Vector3 _mousePos = mainUICamera.ScreenToViewportPoint(Input.mousePosition);
                _mousePos -= new Vector3(0.5f, 0.5f, 0.0f);
                _mousePos.x *= screenWidth;
                _mousePos.y *= screenHeight;
                return _mousePos;
            }
        }

        private float offsetX, offsetY;

        public UnityEvent onDown = new UnityEvent();
        public UnityEvent onDrag = new UnityEvent();
        public UnityEvent onUp = new UnityEvent();

        public UnityEvent onBeginDrag = new UnityEvent();
        public UnityEvent onEndDrag = new UnityEvent();

        protected void Awake()
        {
            // 處理使用AppCanvas在IpadPro 或是 非16:9做Fit時位移出錯問題
            RectTransform rootRectTransform = transform.root.GetComponent<RectTransform>();
            // Canvas units per screen pixel, taken from height only and applied to both axes. For
            // example, root height 1920 over Screen.height 960 gives 2, so a 540-pixel-wide screen
            // becomes 1080 units wide.
            float derivation = (rootRectTransform.sizeDelta.y / Screen.height);
            screenWidth = Screen.width * derivation;
            screenHeight = Screen.height * derivation;

            rectTransform = GetComponent<RectTransform>();
            // The root must carry a Canvas. When that canvas has no camera assigned, Camera.main
            // is used instead.
            mainUICamera = transform.root.GetComponent<Canvas>().worldCamera;
            if (mainUICamera == null)
            {
                mainUICamera = Camera.main;
            }
        }
        public void OnPointerDown(PointerEventData eventData)
        {

            Vector3 _mousePos = MousePosition;
            // Records where inside the element the grab happened so that OnDrag keeps that same
            // point under the pointer.
            offsetX = _mousePos.x - rectTransform.anchoredPosition3D.x;
            offsetY = _mousePos.y - rectTransform.anchoredPosition3D.y;

            onDown.Invoke();
        }
        public void OnDrag(PointerEventData eventData)
        {

            Vector3 _mousePos = MousePosition;
            float _dragX = _mousePos.x - offsetX;
            float _dragY = _mousePos.y - offsetY;
            // Only x and y follow the pointer; z is kept.
            rectTransform.anchoredPosition3D = new Vector3(_dragX, _dragY, rectTransform.anchoredPosition3D.z);

            onDrag.Invoke();
        }
        public void OnPointerUp(PointerEventData eventData)
        {

            onUp.Invoke();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {

            onBeginDrag.Invoke();
        }
        public void OnEndDrag(PointerEventData eventData)
        {

            onEndDrag.Invoke();
        }
    }
}
