// Stand-in for DOTween's DOTween.To (a tween over any value through a getter and setter), its
// getter/setter delegates (DG.Tweening.Core), TweenerCore and the plugin option types
// (DG.Tweening.Plugins.Options) that name what To returns.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal TweenerCore(float pDuration, System.Action pBegin, System.Action<float> pApply)
			: base(null, pDuration, pBegin, pApply)
		{
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions
	{
	}

	public struct NoOptions
	{
	}
}

namespace DG.Tweening
{
	public static class DOTween
	{
		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0f;
			return new TweenerCore<float, float, FloatOptions>(duration, () => start = getter(), t => setter(start + (endValue - start) * t));
		}

		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			int start = 0;
			return new TweenerCore<int, int, NoOptions>(duration, () => start = getter(), t => setter((int)System.Math.Round(start + (endValue - start) * t)));
		}
	}
}
