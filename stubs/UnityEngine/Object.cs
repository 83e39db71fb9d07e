// Stand-in for UnityEngine's Object: identity, name, Unity's "destroyed compares equal to null",
// Destroy at the end of the frame (or after a delay), DestroyImmediate, DontDestroyOnLoad, Find*,
// and Instantiate: the object tree is copied, references inside the tree point at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		private static int nextId;
		/// <summary>
		/// Ids count up from 1 and so are always positive, whereas Unity gives negative ids to
		/// objects created at runtime.
		/// </summary>
		private int id = ++nextId;
		private string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
		}

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return (other == null || other is Object) && this == other as Object; }
		public override int GetHashCode() { return id; }

		public static bool operator ==(Object a, Object b)
		{
			if (a is null) return b is null || b.destroyed;
			if (b is null) return a.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			Engine.destroyQueue.Add((obj, Time.time + t));
		}
		[Obsolete] public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.SetScene(SceneManagement.SceneManager.DontDestroyHandle);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T g) list.Add(g);
				foreach (Component c in go.components) if (c is T t) list.Add(t);
			}
			return list.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, null, true); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false); }
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Clone(original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, true); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays); }

		private static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// A shallow copy: lists, arrays and other reference fields stay shared with the
				// original, while Unity gives the clone its own copies of serialized fields.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++nextId;
				copy.objectName = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			}
			if (src.asset)
			{
				foreach (Component c in root.GetComponentsInChildren<Component>(true)) Placeholders(c, new List<Type> { c.GetType() });
			}
			if (parent == null || worldPositionStays)
			{
				root.transform.localPosition = src.transform.position;
				root.transform.localRotation = src.transform.rotation;
				root.transform.localScale = src.transform.WorldScale;
			}
			Engine.Attach(root, parent, worldPositionStays);
			return original is GameObject ? root : map[original];
		}

		private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
			go.SetActiveFlag(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			RectTransform from = src.transform as RectTransform, to = go.transform as RectTransform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.sizeDelta = from.sizeDelta;
			to.pivot = from.pivot;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				try
				{
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.gameObject = go;
					go.components.Add(copy);
					map[c] = copy;
					if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				}
				catch (Exception e)
				{
					Debug.LogException(e.InnerException ?? e);
				}
			}
			foreach (Transform child in src.transform.children.ToArray()) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		// Script fields are copied as Unity serializes them (public or [SerializeField]); the
		// stand-ins' own fields all, as their state is what Unity keeps natively.
		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsStub(t) || IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			}
		}

		private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// Delegates stay shared with the clone, whereas Unity does not serialize them and
			// leaves the copy's field as its constructor set it.
			if (v == null || v is string || v is Delegate) return v;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || depth > 8) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) copy.Add(CopyValue(e, map, depth + 1));
				return copy;
			}
			// Dictionaries and other System types, and classes without [Serializable], come back
			// as the same instance, so clone and original share them; Unity leaves such fields as
			// the copy's constructor set them.
			if (t.Assembly == typeof(object).Assembly || !(IsStub(t) || t.IsDefined(typeof(SerializableAttribute), false))) return v;
			object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			for (Type k = t; k != null && k != typeof(object) && k != typeof(ValueType); k = k.BaseType)
			{
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsStub(k) || IsSerialized(f)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				}
			}
			return n;
		}

		// A copy of a prefab gets, for each serialized reference its scripts leave empty, a blank
		// child named after the field holding that component (serialized lists/arrays become empty).
		private static void Placeholders(Component c, List<Type> chain)
		{
			for (Type t = c.GetType(); t != null && !IsStub(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity keeps an empty object reference null in an instance; only filling null
					// serialized arrays and lists with empty ones matches what Unity does.
					if (!IsSerialized(f) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
					bool isTransform = typeof(Transform).IsAssignableFrom(ft);
					if (ft != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(ft) && (isTransform || !ft.IsAbstract && !chain.Contains(ft)))) continue;
					var child = new GameObject(f.Name, true);
					child.transform.SetParent(c.transform, false);
					object value = ft == typeof(GameObject) ? child : isTransform ? child.transform : (object)child.AddComponent(ft);
					f.SetValue(c, value);
					if (value is Component pc && !isTransform)
					{
						chain.Add(ft);
						Placeholders(pc, chain);
						chain.Remove(ft);
					}
				}
			}
		}

		internal static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly; }

		internal static bool IsSerialized(FieldInfo f)
		{
			// Checks only the field, not its type, while Unity also skips fields of types it
			// cannot serialize.
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}
	}
}
