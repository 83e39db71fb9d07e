// Stand-in for DOTween's Tween, Tweener, TweenCallback, Ease and RotateMode. A tween starts on the
// first frame after it is made (reading its start value then), moves its value over its duration
// as frames pass (scaled time, or unscaled after SetUpdate(true)), then calls its completion and
// is dropped. A tween whose target object was destroyed is dropped quietly.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		InBack,
		InOutCubic,
		Flash
	}

	public enum RotateMode
	{
		Fast
	}

	public abstract class Tween
	{
		internal float duration;
		internal float elapsed;
		internal Ease ease = Ease.Linear;
		internal bool isIndependentUpdate;
		internal bool isPlaying = true;
		internal bool isStarted;
		internal UnityEngine.Object target;
		internal TweenCallback onStart;
		internal TweenCallback onUpdate;
		internal TweenCallback onComplete;

		internal abstract void Begin();

		internal abstract void Apply(float pProgress);

		// Returns true once the tween has reached its end (or lost its target).
		internal bool Advance()
		{
			if (!ReferenceEquals(target, null) && target == null)
			{
				return true;
			}
			if (!isStarted)
			{
				isStarted = true;
				Begin();
				onStart?.Invoke();
			}
			elapsed += isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = duration <= 0f ? 1f : Math.Min(elapsed / duration, 1f);
			Apply(Evaluate(t));
			onUpdate?.Invoke();
			if (t < 1f)
			{
				return false;
			}
			onComplete?.Invoke();
			return true;
		}

		private float Evaluate(float t)
		{
			switch (ease)
			{
				case Ease.InBack:
					return t * t * (2.70158f * t - 1.70158f);
				case Ease.InOutCubic:
					return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
				default:
					return t;
			}
		}
	}

	public class Tweener : Tween
	{
		private readonly Action begin;
		private readonly Action<float> apply;

		internal Tweener(UnityEngine.Object pTarget, float pDuration, Action pBegin, Action<float> pApply)
		{
			target = pTarget;
			duration = pDuration;
			begin = pBegin;
			apply = pApply;
			TweenManager.Add(this);
		}

		internal override void Begin()
		{
			begin();
		}

		internal override void Apply(float pProgress)
		{
			apply(pProgress);
		}
	}
}
