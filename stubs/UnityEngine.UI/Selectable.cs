// Stand-in for UnityEngine.UI's Selectable and SpriteState: the base of Button and Toggle. Its
// image is the target graphic, found on the same object when none was assigned; spriteState keeps
// the sprites given for the pressed and disabled looks (a prefab may give them by name).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[System.Serializable]
	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		private Image targetImage;

		public SpriteState spriteState { get; set; }

		public Image image
		{
			get
			{
				if (targetImage == null)
				{
					targetImage = GetComponent<Image>();
				}
				return targetImage;
			}
			set { targetImage = value; }
		}
	}
}
