// Standard Assets stand-in: CrossPlatformInputManager keeps the virtual axis values that are set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void SetAxis(string name, float value) {
			axes[name] = value;
		}
	}
}
