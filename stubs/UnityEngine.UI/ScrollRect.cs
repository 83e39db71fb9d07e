// Stand-in for UnityEngine.UI's ScrollRect: keeps its normalized scroll positions (0..1) and
// inertia flag as set; no content is measured or scrolled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public bool inertia = true;
		public float horizontalNormalizedPosition;
		public float verticalNormalizedPosition;
	}
}
