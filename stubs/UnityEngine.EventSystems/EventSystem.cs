// Stand-in for UnityEngine.EventSystems' EventSystem with its pointer input. The first enabled one
// becomes `current` (a scene must hold one, as in Unity). Nothing raycasts here: the pointer is over
// the UI object the host or a test names in Engine.SetPointer. Each frame, before the scripts' Update,
// a press over a UI object selects the Selectable it is on (a press elsewhere clears the selection)
// and sends OnPointerDown up its parents; the release sends OnPointerUp, and OnPointerClick when it
// ends over the object that took the press.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		private GameObject pressed;

		// What the frame's pointer pass found under the pointer, as Unity keeps the last raycast.
		private GameObject pointerOver;

		static EventSystem()
		{
			Engine.Resetting += () => current = null;
		}

		protected virtual void OnEnable()
		{
			if (current == null)
			{
				current = this;
			}
		}

		protected virtual void OnDisable()
		{
			if (ReferenceEquals(current, this))
			{
				current = null;
			}
		}

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		// Answers from the frame's pointer pass (the object the host named, if it was active then), so a
		// handler that hides its own button doesn't turn the release into a tap on what lies behind.
		public bool IsPointerOverGameObject()
		{
			return pointerOver != null;
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return IsPointerOverGameObject();
		}

		internal void Process()
		{
			pointerOver = EngineInput.overUI != null && EngineInput.overUI.activeInHierarchy ? EngineInput.overUI : null;
			GameObject over = pointerOver;
			var data = new PointerEventData(this);
			if (Input.GetMouseButtonDown(0))
			{
				SetSelectedGameObject(over == null ? null : over.GetComponentInParent<UI.Selectable>()?.gameObject);
				Handler<IPointerDownHandler>(over)?.OnPointerDown(data);
				pressed = over;
			}
			if (Input.GetMouseButtonUp(0) && pressed != null)
			{
				Handler<IPointerUpHandler>(pressed)?.OnPointerUp(data);
				IPointerClickHandler click = Handler<IPointerClickHandler>(pressed);
				if (click != null && ReferenceEquals(click, Handler<IPointerClickHandler>(over))) click.OnPointerClick(data);
				pressed = null;
			}
		}

		// The first active handler of this kind on the object or its parents.
		private static T Handler<T>(GameObject go) where T : class
		{
			for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
			{
				foreach (T handler in t.GetComponents<T>())
				{
					if (((Behaviour)(object)handler).isActiveAndEnabled) return handler;
				}
			}
			return null;
		}
	}
}
