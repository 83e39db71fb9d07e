// Stand-in for UnityEngine.UI's Graphic: the base of Image, RawImage and Text; keeps its tint
// colour (white until set). Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}
}
