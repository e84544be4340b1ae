// Stand-in for the Unity 4 engine's input (not the real engine): the host sets keys, the mouse
// and touches for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool fireDown, fireUp;
		internal static bool mouseActive;
		static Vector3 mouse;
		static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Only the name Fire1 is known here, so any other button name gives false; Unity reads any
		/// button set up in its input manager.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && fireDown; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && fireUp; }

		// The host's side: what is pressed during the next frame.
		public static void HoldKey(KeyCode key, bool firstFrame) { held.Add(key); if (firstFrame) down.Add(key); }
		public static void MoveMouse(Vector3 position) { mouse = position; mouseActive = true; }
		public static void Fire(bool pressed) { if (pressed) fireDown = true; else fireUp = true; }
		public static void SetTouch(Vector2 position, TouchPhase phase) { touches.Add(new Touch { position = position, phase = phase }); }

		internal static void EndFrame() { held.Clear(); down.Clear(); fireDown = fireUp = false; touches.Clear(); }
		internal static void Clear() { EndFrame(); mouseActive = false; mouse = Vector3.zero; }
	}
}
