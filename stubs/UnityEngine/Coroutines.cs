// Stand-in for UnityEngine's coroutine types: Coroutine (what StartCoroutine returns; yield it to
// wait for its end), the yield instructions, CustomYieldInstruction (WaitUntil, WaitWhile) and
// AsyncOperation/ResourceRequest. Engine resumes them (see Engine.Resume and the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame, waitPhase;
		internal float waitUntil;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// Runs as a nested enumerator: waits a frame at a time while keepWaiting.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	// Done when the engine completes it (a scene or asset load, on the next frame); subclasses may
	// override isDone. A coroutine yielding it resumes once isDone.
	public class AsyncOperation : YieldInstruction
	{
		private bool finished;
		public virtual bool isDone { get { return finished; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		internal virtual void Complete() { finished = true; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Func<Object> load;
		public Object asset { get; private set; }
		internal override void Complete()
		{
			asset = load();
			base.Complete();
		}
	}
}
