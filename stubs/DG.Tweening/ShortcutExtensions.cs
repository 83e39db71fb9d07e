// Stand-in for DOTween's ShortcutExtensions on Transform (RectTransform too): move, scale and
// rotate tweens. Rotations take the shortest way on each Euler axis; snapping is not applied.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>
		/// The snapping argument is ignored here, unlike DOTween, where true makes the tween round
		/// the values it sets to whole numbers; the same holds for DOMoveX and DOMoveY.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(target, duration, () => start = target.position, t => target.position = start + (endValue - start) * t);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float start = 0f;
			return new Tweener(target, duration, () => start = target.position.x, t =>
			{
				Vector3 position = target.position;
				position.x = start + (endValue - start) * t;
				target.position = position;
			});
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float start = 0f;
			return new Tweener(target, duration, () => start = target.position.y, t =>
			{
				Vector3 position = target.position;
				position.y = start + (endValue - start) * t;
				target.position = position;
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return new Tweener(target, duration, () => start = target.localScale, t => target.localScale = start + (endValue - start) * t);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			float start = 0f;
			return new Tweener(target, duration, () => start = target.localScale.y, t =>
			{
				Vector3 scale = target.localScale;
				scale.y = start + (endValue - start) * t;
				target.localScale = scale;
			});
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Vector3 start = Vector3.zero;
			Vector3 change = Vector3.zero;
			return new Tweener(target, duration, () =>
			{
				start = target.eulerAngles;
				change = ShortestChange(start, endValue);
			}, t => target.eulerAngles = start + change * t);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Vector3 start = Vector3.zero;
			Vector3 change = Vector3.zero;
			return new Tweener(target, duration, () =>
			{
				start = target.localEulerAngles;
				change = ShortestChange(start, endValue);
			}, t => target.localEulerAngles = start + change * t);
		}

		// Per axis, the turn from pFrom to pTo within -180..180 degrees; e.g. 350 to 10 is +20.
		private static Vector3 ShortestChange(Vector3 pFrom, Vector3 pTo)
		{
			return new Vector3(Wrap(pTo.x - pFrom.x), Wrap(pTo.y - pFrom.y), Wrap(pTo.z - pFrom.z));
		}

		private static float Wrap(float pAngle)
		{
			pAngle %= 360f;
			if (pAngle > 180f)
			{
				pAngle -= 360f;
			}
			else if (pAngle < -180f)
			{
				pAngle += 360f;
			}
			return pAngle;
		}
	}
}
