// Unity engine stand-in: Application (Android platform, data folders from settings, scene loading, quit).
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		static string ExeDir { get { return AppDomain.CurrentDomain.BaseDirectory; } }

		static string Setting(string name, string fallback) {
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? Path.Combine(ExeDir, fallback) : v;
		}

		/// <summary>
		/// Always Android in this stub; Unity gives the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// UNITY_STREAMING_ASSETS, default <exe dir>/StreamingAssets
		public static string streamingAssetsPath { get { return Setting("UNITY_STREAMING_ASSETS", "StreamingAssets"); } }

		// UNITY_PERSISTENT_DATA, default <exe dir>/PersistentData; created on demand
		public static string persistentDataPath {
			get {
				string p = Setting("UNITY_PERSISTENT_DATA", "PersistentData");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		// <persistentDataPath>/Cache
		public static string temporaryCachePath {
			get {
				string p = Path.Combine(persistentDataPath, "Cache");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		/// <summary>
		/// Fixed in this stub; Unity reports the device's current network state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static int targetFrameRate { get; set; } = -1;

		public static void LoadLevel(string name) { Engine.LoadScene(name); }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadSceneAsync(name); }

		public static void Quit() { Engine.RequestQuit(); }
	}
}
