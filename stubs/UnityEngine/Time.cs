// Unity engine stand-in: Time, advanced by the player loop by a fixed frame step scaled by timeScale.
namespace UnityEngine {
	public static class Time {
		public const float frameStep = 1f / 30f;   // unscaled length of one frame
		internal static double s_Time;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }

		internal static bool s_InFixedUpdate;

		// inside FixedUpdate: the fixed step; elsewhere the frame step scaled by timeScale
		public static float deltaTime { get { return s_InFixedUpdate ? frameStep : frameStep * s_TimeScale; } }

		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale {
			get { return s_TimeScale; }
			set {
				if (value < 0f) throw new UnityException("Time.timeScale is out of range");
				s_TimeScale = value;
			}
		}

		internal static void Reset() {
			s_Time = 0;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
