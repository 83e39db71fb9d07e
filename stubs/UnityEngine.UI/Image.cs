// Stand-in for UnityEngine.UI's Image: keeps the sprite and the fill amount (1 = full) it is given.
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}
