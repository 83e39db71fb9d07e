// Stand-in for UnityEngine.Events' UnityAction and UnityEvent: a plain list of runtime listeners
// run in the order they were added, after the persistent calls a prefab wires (a method of a
// component, with an optional constant argument; see Resources.cs). A copy of the object holding
// the event calls the copy's component.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();
		internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		// Runs over a copy, so a listener may add or remove listeners while it runs.
		public void Invoke()
		{
			foreach (PersistentCall call in persistentCalls.ToArray())
			{
				if (call.target != null) call.method.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, call.arguments, null);
			}
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}

	// An event with one argument (Toggle's onValueChanged): the calls a prefab wires take their own
	// constant, as in Unity; no code here adds a listener that takes the value.
	public class UnityEvent<T0> : UnityEvent
	{
		public void Invoke(T0 arg0)
		{
			Invoke();
		}
	}

	internal class PersistentCall
	{
		public Object target;
		public MethodInfo method;
		public object[] arguments;
	}
}
