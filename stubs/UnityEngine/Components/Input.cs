// Stand-in for UnityEngine's Input, KeyCode and Touch: reads what the host or a test set through
// Engine.SetPointer / Engine.SetKey (the pointer is mouse button 0). "Down" and "Up" compare this
// frame with the last. There is no touch screen and no joystick: no touches. The axes "Horizontal"
// and "Vertical" follow the arrow keys held (-1, 0 or 1, no smoothing); any other axis is 0.
using System;

namespace UnityEngine
{
	public enum KeyCode { None = 0, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

	public struct Touch
	{
		public int fingerId { get; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return EngineInput.pointer; } }
		public static int touchCount { get { return 0; } }

		static bool Held(KeyCode key, bool last)
		{
			return (last ? EngineInput.keysLast : EngineInput.keys).Contains(key)
				|| key == KeyCode.Mouse0 && (last ? EngineInput.pressedLast : EngineInput.pressed);
		}

		public static bool GetKey(KeyCode key) { return Held(key, false); }
		public static bool GetKeyDown(KeyCode key) { return Held(key, false) && !Held(key, true); }
		public static bool GetKeyUp(KeyCode key) { return !Held(key, false) && Held(key, true); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
			return 0f;
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}
	}
}
