// Stand-in for UnityEngine's IMGUI layout (GUILayout, GUILayoutOption): nothing is drawn. A button
// answers true in the OnGUI pass where Engine.ClickGUIButton named its label (once); the labels
// drawn since the last frame tick are kept, in order, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption(float value) { this.value = value; }

		internal readonly float value;
	}

	public static class GUILayout
	{
		// What this frame's OnGUI pass has drawn as labels.
		public static readonly List<string> labels = new List<string>();

		static GUILayout()
		{
			Engine.FrameTick += labels.Clear;
			Engine.Resetting += labels.Clear;
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			if (text != EngineInput.guiClick) return false;
			EngineInput.guiClick = null;
			return true;
		}

		public static void Label(string text, params GUILayoutOption[] options) { labels.Add(text); }

		public static void Space(float pixels) { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(height); }
	}
}
