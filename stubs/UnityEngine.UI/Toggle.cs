// Stand-in for UnityEngine.UI's Toggle and ToggleGroup: a toggle keeps its on/off state as set
// (a host or test sets isOn, then calls the handler the scene would have wired).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class ToggleGroup : UIBehaviour
	{
	}
}
