// Stand-in for UnityEngine.SceneManagement: the loaded scenes and the active one. Scenes are the
// ones the host registered (Engine.RegisterScene, in build order); loading runs the scene's build
// action on the next frame (an unregistered name loads as an empty scene). A single load first
// destroys every object not kept by DontDestroyOnLoad. Objects made while a scene builds go to it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal readonly int handle;
		internal Scene(int handle) { this.handle = handle; }

		private SceneManager.SceneData Data { get { return SceneManager.Get(handle); } }
		public string name { get { return Data?.name; } }
		public int buildIndex { get { return Data?.buildIndex ?? -1; } }
		public bool isLoaded { get { return Data != null && Data.loaded; } }
		public bool IsValid() { return Data != null; }
	}

	public static class SceneManager
	{
		internal sealed class SceneData
		{
			public int handle, buildIndex;
			public string name;
			public bool loaded;
		}

		internal const int DontDestroyHandle = -1;
		internal static readonly List<(string name, Action build)> registered = new List<(string, Action)>();
		private static readonly List<SceneData> scenes = new List<SceneData>();
		private static SceneData active, building;
		private static int nextHandle;

		static SceneManager() { Clear(); }

		internal static void Clear()
		{
			registered.Clear();
			scenes.Clear();
			building = null;
			active = New("", -1);
			active.loaded = true;
		}

		private static SceneData New(string name, int buildIndex)
		{
			var data = new SceneData { handle = ++nextHandle, name = name, buildIndex = buildIndex };
			scenes.Add(data);
			return data;
		}

		internal static SceneData Get(int handle) { return scenes.Find(s => s.handle == handle); }

		// Where a new root object goes: the scene being built, else the active one.
		internal static int TargetScene { get { return (building ?? active).handle; } }

		public static Scene GetActiveScene() { return new Scene(active.handle); }

		public static bool SetActiveScene(Scene scene)
		{
			SceneData data = Get(scene.handle);
			if (data == null || !data.loaded) return false;
			active = data;
			return true;
		}

		public static Scene GetSceneByName(string name)
		{
			SceneData data = scenes.Find(s => s.name == name);
			return new Scene(data == null ? 0 : data.handle);
		}

		public static Scene GetSceneAt(int index) { return new Scene(scenes[index].handle); }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Load(registered.FindIndex(r => r.name == sceneName), sceneName, mode); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Load(sceneBuildIndex, null, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { return Load(registered.FindIndex(r => r.name == sceneName), sceneName, mode); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { return Load(sceneBuildIndex, null, mode); }

		private static AsyncOperation Load(int index, string name, LoadSceneMode mode)
		{
			if (name == null && (index < 0 || index >= registered.Count))
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			// A name with no registered entry still loads, as an empty scene with build index -1,
			// unlike Unity, which logs an error and loads nothing.
			Action build = index < 0 ? null : registered[index].build;
			SceneData data = New(name ?? registered[index].name, index);
			var op = new AsyncOperation();
			Engine.NextFrame(() =>
			{
				if (mode == LoadSceneMode.Single)
				{
					foreach (SceneData s in scenes.ToArray()) if (s != data && s.loaded) scenes.Remove(s);
					active = data;
					DestroyRoots(h => h != DontDestroyHandle && h != data.handle);
				}
				SceneData outer = building;
				building = data;
				try
				{
					build?.Invoke();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
				finally
				{
					building = outer;
				}
				data.loaded = true;
				// Unity itself logs nothing when a scene finishes loading; this line is the stub's
				// own.
				Debug.Log("Scene loaded: " + data.name);
				op.Complete();
			});
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			var op = new AsyncOperation();
			Engine.NextFrame(() =>
			{
				SceneData data = Get(scene.handle);
				if (data != null)
				{
					scenes.Remove(data);
					DestroyRoots(h => h == data.handle);
					// When no loaded scene remains, the removed scene stays the active one; Unity
					// instead refuses to unload the last loaded scene.
					if (active == data) active = scenes.Find(s => s.loaded) ?? data;
				}
				op.Complete();
			});
			return op;
		}

		private static void DestroyRoots(Predicate<int> inScene)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.transform.parent == null && inScene(go.scene)) Engine.DestroyNow(go);
			}
		}
	}
}
