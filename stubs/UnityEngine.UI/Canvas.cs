// Stand-in for UnityEngine's Canvas and CanvasGroup: a canvas keeps the camera it renders with
// (none = screen overlay), a group keeps its alpha (1 until set). Nothing is drawn.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}
