// Stand-in for UnityEngine.UI's Button: a click the event system delivers (a press and release over
// it, see EventSystem) runs onClick: the calls a prefab wires, then the listeners added with AddListener.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			onClick.Invoke();
		}
	}
}
