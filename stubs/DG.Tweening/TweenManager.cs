// Stand-in for DOTween's tween runner: advances every live, playing tween once per engine frame
// (Engine.FrameTick) and forgets them all on Engine.Resetting. An exception in a tween's callback
// is logged and drops that tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal static class TweenManager
	{
		private static readonly List<Tween> tweens = new List<Tween>();

		static TweenManager()
		{
			Engine.FrameTick += Update;
			Engine.Resetting += tweens.Clear;
		}

		internal static void Add(Tween pTween)
		{
			tweens.Add(pTween);
		}

		internal static void Remove(Tween pTween)
		{
			tweens.Remove(pTween);
		}

		// Tweens made during this pass (e.g. in a completion) start on the next frame.
		private static void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (!tween.isPlaying)
				{
					continue;
				}
				bool finished;
				try
				{
					finished = tween.Advance();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					finished = true;
				}
				if (finished)
				{
					tweens.Remove(tween);
				}
			}
		}
	}
}
