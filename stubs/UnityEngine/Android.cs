// Unity engine stand-in: AndroidJavaClass/AndroidJavaObject as the Android activity that JNI.cs calls (settings from StreamingAssets/android.txt; payments answer unpaid).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public class AndroidJavaObject {
		// Set only by a test: the result code that the next payment call answers with ("0" means paid).
		// It is used once and then cleared; while it is null every payment answers unpaid ("1").
		public static string testPayResult;

		const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
		const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";

		readonly string m_ClassName;

		internal AndroidJavaObject(string className) { m_ClassName = className; }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args ?? new object[0]); }

		public T Call<T>(string methodName, params object[] args) {
			object result = Invoke(methodName, args ?? new object[0]);
			if (result is T) return (T)result;
			return (T)Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
		}

		public T GetStatic<T>(string fieldName) {
			if (m_ClassName == UnityPlayerClass && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject)) {
				return (T)(object)new AndroidJavaObject(ActivityClass);
			}
			throw new UnityException("java.lang.NoSuchFieldError: no static field " + fieldName + " in " + m_ClassName);
		}

		public override string ToString() { return "AndroidJavaObject(" + m_ClassName + ")"; }

		// the activity's methods that JNI.cs calls
		object Invoke(string name, object[] args) {
			if (m_ClassName != ActivityClass) throw new UnityException("java.lang.NoSuchMethodError: no method " + name + " in " + m_ClassName);
			switch (name) {
			case "pushToast":
				Console.WriteLine("[Toast] " + args[0]);
				return 0;
			case "getGamePackageName": return Setting("packageName", "");
			case "getVserionName": return Setting("versionName", "1.0");
			case "getVserionCode": return IntSetting("versionCode", 0);
			case "getAppid": return Setting("appId", "1000");
			case "getGameId": return Setting("gameId", "1070");
			case "getImsi": return IntSetting("imsi", 0);
			case "getImei": return Setting("imei", "0");
			case "getTaklingDataState": return BoolSetting("talkingData", false);
			case "isShowSystemQuitDialog": return BoolSetting("showSystemQuitDialog", true);
			case "isCanGoToNextView": return BoolSetting("canGoToNextView", true);
			case "isShowCustomView": return BoolSetting("showCustomView", true);
			case "isShowAboutQQMessage": return BoolSetting("showAboutQQMessage", true);
			case "isShowOtherPayButton": return BoolSetting("showOtherPayButton", true);
			case "isOpenRealName": return BoolSetting("openRealName", true);
			case "isOpenNewGuide": return BoolSetting("openNewGuide", true);
			// (className, method, tradeNo, rmb, productID[, ...]): the result goes back to className.method
			case "showPaySDK":
			case "showXiaoMiWXPaySDK":
			case "showPayChooseSDK":
				Pay((string)args[0], (string)args[1], Convert.ToString(args[4], CultureInfo.InvariantCulture));
				return 0;
			case "onEvent":
			case "showWebView":
				return 0;
			case "exitGame":
				Application.Quit();
				return null;
			// (className, method, isOpen): the signed-in account's usercode goes back to className.method
			case "loginAUTOTHINK":
				Send((string)args[0], (string)args[1], "{\"usercode\":\"" + Setting("userCode", "10001") + "\"}");
				return null;
			// the quit dialog waits for a player who never answers; web pages and the rest show nothing here
			case "showQuitGameConfirmDialog":
			case "showMore":
			case "phoneShake":
			case "initProblemSdk":
			case "TCAgentOnEvent":
			case "realName":
			case "userAgreement":
			case "underAgeCheckProject":
				return null;
			}
			throw new UnityException("java.lang.NoSuchMethodError: no method " + name + " in " + m_ClassName);
		}

		// "<code>|<productID>" to the named object's method, code "1" (unpaid) unless a test set testPayResult.
		static void Pay(string objectName, string methodName, string productID) {
			string code = testPayResult ?? "1";
			testPayResult = null;
			Send(objectName, methodName, code + "|" + productID);
		}

		// As the Android side does with UnitySendMessage.
		static void Send(string objectName, string methodName, string message) {
			GameObject target = GameObject.Find(objectName);
			if (target == null) {
				Console.WriteLine("UnitySendMessage: no object named " + objectName);
				return;
			}
			target.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
		}

		// android.txt in Application.streamingAssetsPath: key=value lines, '#' starts a comment line
		static Dictionary<string, string> Settings() {
			Dictionary<string, string> settings = new Dictionary<string, string>();
			string path = Path.Combine(Application.streamingAssetsPath, "android.txt");
			if (!File.Exists(path)) return settings;
			foreach (string raw in File.ReadAllLines(path)) {
				string line = raw.Trim();
				int eq = line.IndexOf('=');
				if (line.Length == 0 || line[0] == '#' || eq <= 0) continue;
				settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			return settings;
		}

		static string Setting(string key, string defaultValue) {
			string value;
			return Settings().TryGetValue(key, out value) ? value : defaultValue;
		}

		static int IntSetting(string key, int defaultValue) {
			int value;
			return int.TryParse(Setting(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		static bool BoolSetting(string key, bool defaultValue) {
			string value = Setting(key, null);
			if (value == null) return defaultValue;
			value = value.ToLowerInvariant();
			if (value == "true" || value == "1") return true;
			if (value == "false" || value == "0") return false;
			return defaultValue;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
