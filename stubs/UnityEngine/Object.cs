// Unity engine stand-in: Object, the base of every engine object (name, Destroy, Instantiate, a destroyed object equals null).
using System;

namespace UnityEngine {
	/// <summary>
	/// There is no GetInstanceID, unlike Unity's Object.
	/// </summary>
	public class Object {
		string m_Name = "";
		internal bool m_Destroyed;

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value ?? ""; }

		// Unity's ==: a destroyed object compares equal to null
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) {
			if (other == null) return m_Destroyed;
			Object o = other as Object;
			return o != null && this == o;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }

		public static Object Instantiate(Object original) { return Engine.Copy(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy(original, true, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Copy(original, false, Vector3.zero, Quaternion.identity); }
	}
}
