/*
 * Ticks every registered timer once per frame with the scaled frame time, so timers pause while
 * Time.timeScale is 0. Timers may add or remove timers from their callbacks; a timer removed
 * during a frame is not ticked later in that frame. Adding null, or removing null or an unknown
 * timer, does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvtaRio.Library
{
	public class TimerManager : MonoBehaviorSingleton<TimerManager>
	{
		private List<Timer> heartbeats = new List<Timer>();

		public void AddHeartbeat(Timer pTimer)
		{
			if (pTimer != null)
			{
				heartbeats.Add(pTimer);
			}
		}

		public void RemoveHeartbeat(Timer pTimer)
		{
			heartbeats.Remove(pTimer);
		}

		private void Update()
		{
			Timer[] timers = heartbeats.ToArray();
			for (int i = 0; i < timers.Length; i++)
			{
				if (heartbeats.Contains(timers[i]))
				{
					timers[i].Tick(Time.deltaTime);
				}
			}
		}
	}
}
