// Stand-in for UnityEngine.UI's Toggle and ToggleGroup. A click the event system delivers flips the
// toggle, except that an on toggle of a group stays on; turning one on turns the other toggles of its
// group (under the group's object) off. Each change of isOn raises onValueChanged with the new value.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleGroup group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		private bool on;

		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (on && group != null)
				{
					foreach (Toggle other in group.GetComponentsInChildren<Toggle>())
					{
						if (other != this && other.group == group) other.isOn = false;
					}
				}
				onValueChanged.Invoke(on);
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!isOn || group == null) isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
	}
}
