// Stand-in for UnityEngine.UI's GridLayoutGroup: keeps its cell size and spacing; children are not
// laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
	}
}
