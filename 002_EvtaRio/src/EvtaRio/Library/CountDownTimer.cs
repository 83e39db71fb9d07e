/*
 * Counts down the given seconds as TimerManager ticks it and calls the time-up callback once when
 * they have run out; after that it stays finished until removed. An optional interval callback
 * receives the remaining seconds each time another interval has passed.
 */
using System;

namespace EvtaRio.Library
{
	public class CountDownTimer : Timer
	{
		private Action timeUpCallback;
		private float interval;
		private Action<float> intervalCallback;
		private float intervalElapsed;

		public float RemainingTime { get; private set; }
		public bool IsTimeUp { get; private set; }

		public CountDownTimer(float pTime, Action pTimeUpCallback)
			: this(pTime, pTimeUpCallback, 1f)
		{
		}

		public CountDownTimer(float pTime, Action pTimeUpCallback, float pInterval, Action<float> pIntervalCallback = null)
		{
			RemainingTime = pTime;
			timeUpCallback = pTimeUpCallback;
			interval = pInterval;
			intervalCallback = pIntervalCallback;
		}

		public override void Tick(float pDeltaTime)
		{
			if (IsTimeUp)
			{
				return;
			}

			RemainingTime -= pDeltaTime;
			intervalElapsed += pDeltaTime;
			if (intervalElapsed >= interval)
			{
				intervalElapsed -= interval;
				if (intervalCallback != null)
				{
					intervalCallback(Math.Max(RemainingTime, 0f));
				}
			}

			if (RemainingTime <= 0f)
			{
				IsTimeUp = true;
				if (timeUpCallback != null)
				{
					timeUpCallback();
				}
			}
		}
	}
}
