// Not a Unity type: the headless frame loop driven by the host or a test, and the input state the
// Input/GUI stand-ins read. One frame: time advances; last frame's scene loads and async loads
// complete; Start; FixedUpdate; the event system's pointer pass; Update; Invoke; coroutines;
// FrameTick; LateUpdate; OnGUI; WaitForEndOfFrame; due Destroy calls. Lifecycle messages are found by name on each script;
// an exception in one is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static float DeltaTime { get; set; } = 1f / 30f;
		public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Raised once per frame after Update and before LateUpdate; not cleared by Reset.
		public static event Action FrameTick;
		// Raised by Reset after every object is destroyed.
		public static event Action Resetting;

		internal sealed class InvokeCall
		{
			public MonoBehaviour owner;
			public string method;
			public float time, rate;
		}

		internal const int PhaseFixed = 1, PhaseUpdate = 2, PhaseEndOfFrame = 4, PhaseOutside = 9;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
		private static List<Action> nextFrame = new List<Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static int phase = PhaseOutside;

		public static void RegisterScene(string name, Action build) { SceneManager.registered.Add((name, build)); }

		// overUI: the UI object under the pointer, as Unity's raycaster would find it (none by default).
		public static void SetPointer(Vector3 position, bool pressed, GameObject overUI = null)
		{
			EngineInput.pointer = position;
			EngineInput.pressed = pressed;
			EngineInput.overUI = overUI;
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) EngineInput.keys.Add(key);
			else EngineInput.keys.Remove(key);
		}

		// On the next OnGUI pass, the GUI.Button/GUILayout.Button with this label returns true.
		public static void ClickGUIButton(string label) { EngineInput.pendingClick = label; }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		private static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += DeltaTime;
			phase = 0;
			List<Action> pending = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action a in pending) Try(a);
			Each(null);
			phase = PhaseFixed;
			Each("FixedUpdate");
			RunCoroutines(PhaseFixed);
			phase = PhaseUpdate;
			// The event system's pointer pass runs before the scripts' Update, as Unity orders it.
			if (EventSystems.EventSystem.current != null) Try(EventSystems.EventSystem.current.Process);
			Each("Update");
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (call.time > Time.time || !invokes.Contains(call)) continue;
				if (call.owner == null || call.rate <= 0f) invokes.Remove(call);
				else call.time += call.rate;
				if (call.owner != null) Send(call.owner, call.method);
			}
			RunCoroutines(PhaseUpdate);
			Raise(FrameTick);
			Each("LateUpdate");
			EngineInput.guiClick = EngineInput.pendingClick;
			EngineInput.pendingClick = null;
			Each("OnGUI");
			EngineInput.guiClick = null;
			phase = PhaseEndOfFrame;
			RunCoroutines(PhaseEndOfFrame);
			foreach ((Object obj, float time) entry in destroyQueue.ToArray())
			{
				if (entry.time > Time.time) continue;
				destroyQueue.Remove(entry);
				DestroyNow(entry.obj);
			}
			EngineInput.pressedLast = EngineInput.pressed;
			EngineInput.keysLast.Clear();
			EngineInput.keysLast.UnionWith(EngineInput.keys);
			phase = PhaseOutside;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null) DestroyNow(go);
			}
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			nextFrame.Clear();
			Time.frameCount = 0;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			EngineInput.Clear();
			PlayerPrefs.values = null;
			Resources.Clear();
			SceneManager.Clear();
			Raise(Resetting);
		}

		private static void Raise(Action e)
		{
			if (e == null) return;
			foreach (Action a in e.GetInvocationList()) Try(a);
		}

		private static void Try(Action a)
		{
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void NextFrame(Action a) { nextFrame.Add(a); }

		// Start (message null) or the named message on every live script that has started.
		private static void Each(string message)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeNow) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || !mb.live || mb.destroyed) continue;
					if (message != null)
					{
						if (mb.started) Send(mb, message);
					}
					else if (!mb.started)
					{
						mb.started = true;
						Send(mb, "Start");
					}
				}
			}
		}

		// The first method of that name (no parameter, or one) from the script's own type upward.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static void Send(MonoBehaviour target, string message, object value = null)
		{
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null) return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		// OnEnable/OnDisable when a script starts or stops being enabled on an active object.
		internal static void UpdateLive(MonoBehaviour mb)
		{
			bool want = mb.enabled && mb.awoken && !mb.destroyed && mb.gameObject.activeNow;
			if (want == mb.live) return;
			mb.live = want;
			Send(mb, want ? "OnEnable" : "OnDisable");
		}

		// After SetActive or a parent change: Awake/OnEnable on what became active, OnDisable (and
		// its coroutines stopped) on what became inactive.
		internal static void RefreshActive(GameObject go)
		{
			Transform parent = go.transform.parent;
			bool now = !go.destroyed && go.activeSelf && (parent == null || parent.gameObject.activeNow);
			if (now == go.activeNow) return;
			go.activeNow = now;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (now && !mb.awoken)
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
				UpdateLive(mb);
				if (!now) mb.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToArray()) RefreshActive(child.gameObject);
		}

		// Puts a detached copy into the world (under parent, or a root of the scene being filled).
		internal static void Attach(GameObject root, Transform parent, bool worldPositionStays)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.asset = false;
				t.gameObject.scene = SceneManager.TargetScene;
				objects.Add(t.gameObject);
			}
			if (parent != null) root.transform.SetParent(parent, worldPositionStays);
			else RefreshActive(root);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				go.transform.parent?.children.Remove(go.transform);
				Kill(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) Finish(mb);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else
			{
				obj.destroyed = true;
			}
		}

		private static void Kill(GameObject go)
		{
			Component[] all = go.components.ToArray();
			foreach (Component c in all)
			{
				if (c is MonoBehaviour mb && mb.live)
				{
					mb.live = false;
					Send(mb, "OnDisable");
				}
			}
			foreach (Component c in all) if (c is MonoBehaviour mb) Finish(mb);
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (Component c in all) c.destroyed = true;
			go.destroyed = true;
			go.activeNow = false;
			objects.Remove(go);
		}

		private static void Finish(MonoBehaviour mb)
		{
			if (mb.live)
			{
				mb.live = false;
				Send(mb, "OnDisable");
			}
			if (mb.awoken) Send(mb, "OnDestroy");
			mb.StopAllCoroutines();
			mb.CancelInvoke();
		}

		private static void RunCoroutines(int pass)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.owner == null) co.done = true;
				if (!co.done && Ready(co, pass)) Resume(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		private static bool Ready(Coroutine co, int pass)
		{
			bool later = Time.frameCount > co.waitFrame;
			switch (co.wait)
			{
				case WaitForEndOfFrame _: return pass == PhaseEndOfFrame && (later || co.waitPhase < PhaseEndOfFrame);
				case WaitForFixedUpdate _: return pass == PhaseFixed && (later || co.waitPhase < PhaseFixed);
			}
			if (pass != PhaseUpdate) return false;
			switch (co.wait)
			{
				case WaitForSeconds _: return later && Time.time >= co.waitUntil;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return later;
			}
		}

		// Runs the coroutine to its next yield; a yielded enumerator runs nested at once.
		internal static void Resume(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.wait = y;
				co.waitFrame = Time.frameCount;
				co.waitPhase = phase;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				return;
			}
		}
	}

	// What the host set through Engine: read by the Input and GUI stand-ins.
	internal static class EngineInput
	{
		internal static Vector3 pointer;
		internal static GameObject overUI;
		internal static bool pressed, pressedLast;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysLast = new HashSet<KeyCode>();
		internal static string pendingClick;
		// The button label answered true during this frame's OnGUI pass (the button clears it when it answers).
		internal static string guiClick;

		internal static void Clear()
		{
			pointer = Vector3.zero;
			overUI = null;
			pressed = pressedLast = false;
			keys.Clear();
			keysLast.Clear();
			pendingClick = guiClick = null;
		}
	}
}
