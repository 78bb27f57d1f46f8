// Unity engine stand-in: PlayerPrefs, kept in the file PlayerPrefs.txt under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	/// <summary>
	/// HasKey, DeleteAll and Save are absent here; Unity's PlayerPrefs has all three.
	/// </summary>
	public sealed class PlayerPrefs {
		// key -> value (int, float or string)
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		// the file the values were read from and its write time; a new persistentDataPath or a file changed
		// or removed by someone else reloads
		static string s_LoadedFrom;
		static long s_Stamp;

		static long Stamp(string path) { return File.Exists(path) ? File.GetLastWriteTimeUtc(path).Ticks : -1; }

		static string FilePath() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }

		static Dictionary<string, object> Values() {
			string path = FilePath();
			long stamp = Stamp(path);
			if (path != s_LoadedFrom || stamp != s_Stamp) {
				s_LoadedFrom = path;
				s_Stamp = stamp;
				s_Values.Clear();
				if (File.Exists(path)) {
					foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
						// a line: type <tab> key <tab> value, key and value escaped
						string[] parts = line.Split('\t');
						if (parts.Length != 3) continue;
						string key = Unescape(parts[1]), value = Unescape(parts[2]);
						switch (parts[0]) {
						case "i": s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
						case "f": s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
						case "s": s_Values[key] = value; break;
						}
					}
				}
			}
			return s_Values;
		}

		static void Write() {
			string path = FilePath();
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in s_Values) {
				string type, value;
				if (kv.Value is int) {
					type = "i"; value = ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
				} else if (kv.Value is float) {
					type = "f"; value = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
				} else {
					type = "s"; value = (string)kv.Value;
				}
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
			s_LoadedFrom = path;
			s_Stamp = Stamp(path);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		static void Set(string key, object value) {
			Values()[key] = value;
			// Every set rewrites the whole file at once, whereas Unity keeps changes in memory
			// until Save is called or the application quits.
			Write();
		}

		// a value of another type answers the default, as in Unity
		static T Get<T>(string key, T defaultValue) {
			object value;
			if (key != null && Values().TryGetValue(key, out value) && value is T) return (T)value;
			return defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }

		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }

		public static void DeleteKey(string key) {
			if (Values().Remove(key)) Write();
		}
	}
}
