// Stand-in for UnityEngine's GameObject: a named node with a transform (always a RectTransform),
// components, active flag, layer and tag. Components added to an active object get Awake/OnEnable
// at once. A "detached" object (a prefab template or a copy being built) gets no lifecycle calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		internal bool activeNow;
		internal int scene;
		private bool selfActive = true;

		/// <summary>
		/// Any int is kept; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool detached)
		{
			this.name = name;
			// Every object gets a RectTransform here; in Unity, an object gets a plain Transform
			// unless it needs a RectTransform.
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			asset = detached;
			if (!detached)
			{
				scene = SceneManagement.SceneManager.TargetScene;
				activeNow = true;
				Engine.objects.Add(this);
			}
		}

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return activeNow; } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			if (!asset) Engine.RefreshActive(this);
		}

		internal void SetActiveFlag(bool value) { selfActive = value; }

		internal void SetScene(int handle)
		{
			scene = handle;
			foreach (Transform child in transform.children) child.gameObject.SetScene(handle);
		}

		/// <summary>
		/// Compares the string as is; Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type req in new[] { r.m_Type0, r.m_Type1 })
				{
					if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
				}
			}
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (Exception e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeNow)
			{
				mb.awoken = true;
				Engine.Send(mb, "Awake");
				Engine.UpdateLive(mb);
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		// The object itself is always searched; below it, inactive objects only when asked.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			foreach (Component c in go.components) if (c is T t) list.Add(t);
			foreach (Transform child in go.transform.children)
			{
				if (includeInactive || child.gameObject.activeSelf) Collect(child.gameObject, includeInactive, list);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		// Calls the named method (no parameter, or one taking value) on every script of this object.
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently; Unity's default SendMessage logs an
			// error when nothing receives it.
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb) Engine.Send(mb, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeNow || go.name != first || slash >= 0 && go.transform.parent != null) continue;
				if (slash < 0) return go;
				Transform found = go.transform.Find(path.Substring(slash + 1));
				if (found != null && found.gameObject.activeNow) return found.gameObject;
			}
			return null;
		}
	}
}
