/*
 * Accepts clicks only on fully opaque pixels of the button's sprite. The hit point is converted to
 * the rect's local space, normalized to 0..1 across the rect, mapped into the sprite's area of the
 * texture, and that pixel's alpha is read. The texture must be readable; otherwise the read
 * throws, and the error is logged and this component is removed.
 */
using UnityEngine;
using UnityEngine.UI;
 
[RequireComponent (typeof (RectTransform))]
[RequireComponent (typeof (Image))]
public class NonRectButton : Button, ICanvasRaycastFilter {
	private Sprite _sprite;
 
	protected override void Start() {
		// The sprite is read once here, so later sprite changes are not seen by the hit test.
		_sprite = GetComponent<Image>().sprite;
	}
 
	public bool IsRaycastLocationValid (Vector2 sp, Camera eventCamera) {
		var rt = (RectTransform) transform;
		Vector2 localPos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform, sp, eventCamera, out localPos);
		// Shifts by the pivot and divides by the size. For example, width 200 with pivot 0.5 and
		// local x 50 gives (50 + 100) / 200 = 0.75.
		var localCursor = new Vector2((localPos.x + rt.pivot.x*rt.rect.width) / rt.rect.width, (localPos.y + rt.pivot.y*rt.rect.height) / rt.rect.height);
		var r = _sprite.textureRect;
		// For example, a texture rect at x 64 with width 128 and cursor 0.75 gives pixel 64 + 96 =
		// 160.
		var x = Mathf.FloorToInt (r.x + r.width * localCursor.x);
		var y = Mathf.FloorToInt (r.y + r.height * localCursor.y);
 
		try {
			var color = _sprite.texture.GetPixel (x, y);
			// Pixels with any transparency, including soft edges, reject the click.
			return color.a == 1f;
		} catch (UnityException e) {
			Debug.LogError (e + ": Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
			Destroy (this);
			return false;
		}
	}
}
