// Unity engine stand-in: Input, answering from what the host feeds it (host* members).
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Only acceleration, GetKeyDown, GetMouseButton, mousePosition, touchCount and GetTouch exist
	/// here; Unity's Input also has GetKey, GetAxis, GetMouseButtonDown and more.
	/// </summary>
	public static class Input {
		// fed by the host; hostKeysDown is cleared after each frame
		public static readonly HashSet<KeyCode> hostKeysDown = new HashSet<KeyCode>();
		public static Vector3 hostAcceleration = Vector3.zero;
		public static Vector3 hostMousePosition = Vector3.zero;
		public static readonly HashSet<int> hostMouseButtons = new HashSet<int>();
		public static readonly List<Touch> hostTouches = new List<Touch>();

		public static Vector3 acceleration { get { return hostAcceleration; } }

		public static bool GetKeyDown(KeyCode key) { return hostKeysDown.Contains(key); }

		public static bool GetMouseButton(int button) { return hostMouseButtons.Contains(button); }

		public static Vector3 mousePosition { get { return hostMousePosition; } }

		public static int touchCount { get { return hostTouches.Count; } }

		public static Touch GetTouch(int index) {
			if (index < 0 || index >= hostTouches.Count) throw new UnityException("Index out of bounds.");
			return hostTouches[index];
		}

		internal static void EndFrame() { hostKeysDown.Clear(); }

		internal static void Reset() {
			hostKeysDown.Clear();
			hostAcceleration = Vector3.zero;
			hostMousePosition = Vector3.zero;
			hostMouseButtons.Clear();
			hostTouches.Clear();
		}
	}
}
