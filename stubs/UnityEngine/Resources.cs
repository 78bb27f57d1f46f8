// Unity engine stand-in: Resources.Load (a real text file under UNITY_RESOURCES, else a blank placeholder of the asked type).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// Asset type of the untyped Load, from the path as its callers cast it:
		// a file found -> TextAsset; else an exact path below; else by folder: JsonFile/ and Localization/ -> TextAsset
		// (null when no file); Music/ -> AudioClip; Material/ and Ghost/ -> Material; Animator/ -> RuntimeAnimatorController;
		// anything else -> a prefab GameObject.
		static readonly Dictionary<string, Type> pathTypes = new Dictionary<string, Type> {
			{ "Music/BgMusic", typeof(GameObject) },
			{ "Effect/c5_kpfanzhuan", typeof(RuntimeAnimatorController) },
			{ "Effect/c5_kp_daiji2", typeof(RuntimeAnimatorController) },
		};

		static string Root {
			get {
				string v = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
				return string.IsNullOrEmpty(v) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources") : v;
			}
		}

		public static Object Load(string path) { return Load(path, TypeOf(path)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Type TypeOf(string path) {
			if (FindFile(path) != null) return typeof(TextAsset);
			Type exact;
			if (pathTypes.TryGetValue(path, out exact)) return exact;
			string folder = path.Contains("/") ? path.Substring(0, path.IndexOf('/')) : "";
			switch (folder) {
				case "JsonFile":
				case "Localization": return typeof(TextAsset);
				case "Music": return typeof(AudioClip);
				case "Material":
				case "Ghost": return typeof(Material);
				case "Animator": return typeof(RuntimeAnimatorController);
			}
			return typeof(GameObject);
		}

		static string FindFile(string path) {
			foreach (string ext in textExtensions) {
				string f = Path.Combine(Root, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}

		static Object Load(string path, Type type) {
			string key = type.FullName + ":" + path;
			Object found;
			if (cache.TryGetValue(key, out found) && found != null) return found;
			Object asset = null;
			string file = FindFile(path);
			string name = Path.GetFileName(path);
			if (type.IsAssignableFrom(typeof(TextAsset)) && type != typeof(Object)) {
				if (file != null) asset = new TextAsset { name = name, m_Bytes = File.ReadAllBytes(file) };
			} else if (type == typeof(Object)) {
				asset = file != null ? new TextAsset { name = name, m_Bytes = File.ReadAllBytes(file) } : Load(path, TypeOf(path));
			} else if (type == typeof(GameObject)) {
				asset = Engine.MakePrefab(name, path);
			} else if (typeof(Component).IsAssignableFrom(type)) {
				GameObject prefab = Engine.MakePrefab(name, path);
				asset = prefab.GetComponent(type);
			} else if (!type.IsAbstract) {
				asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
			}
			if (asset != null) cache[key] = asset;
			return asset;
		}

		internal static void Reset() { cache.Clear(); }

		// drops the loaded assets of a path, so the next Load makes them anew
		internal static void Forget(string path) {
			foreach (string key in new List<string>(cache.Keys))
				if (key.EndsWith(":" + path)) cache.Remove(key);
		}
	}
}
