/*
 * Base of the timers that TimerManager drives: Tick receives the frame's elapsed seconds.
 */
namespace EvtaRio.Library
{
	public abstract class Timer
	{
		public abstract void Tick(float pDeltaTime);
	}
}
