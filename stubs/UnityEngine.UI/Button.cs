// Stand-in for UnityEngine.UI's Button. Nothing clicks it by itself: a host or test presses it
// with `button.onClick.Invoke()`, which runs the listeners added with onClick.AddListener.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
