// Unity engine stand-in: GameObject (components, active state, Find by name/path/tag, SendMessage/BroadcastMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;       // a loaded prefab (not in the scene): no messages, not found by Find
		internal bool m_Placeholder;   // stands for a layout the engine would load: components and children are made on demand
		internal bool m_KeepOnLoad;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.Created(this);
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public string tag {
			get { return m_Tag; }
			// Any string is accepted here and null becomes the default tag, while Unity throws
			// when the tag is not defined.
			set { m_Tag = value ?? "Untagged"; }
		}

		public bool activeSelf { get { return m_ActiveSelf; } }

		// active itself and all its parents
		internal bool activeInHierarchy {
			get {
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		internal GameObject root {
			get {
				Transform t = m_Transform;
				while (t.m_Parent != null) t = t.m_Parent;
				return t.m_GameObject;
			}
		}

		// in the scene (not part of a loaded prefab asset)
		internal bool inScene { get { return !m_Destroyed && !root.m_IsAsset; } }

		public void SetActive(bool value) {
			if (m_ActiveSelf == value) return;
			bool before = activeInHierarchy;
			m_ActiveSelf = value;
			bool after = activeInHierarchy;
			if (before != after) Engine.ActiveChanged(this, after);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// only a scene build or a prefab asset fills the blank fields; a script's component keeps them null, as in Unity
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, Engine.building > 0 || !inScene); }

		public T GetComponent<T>() {
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c is T) return (T)(object)c;
			if (m_Placeholder) return (T)(object)Engine.AddOnDemand(this, typeof(T));
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			if (m_Placeholder) return Engine.AddOnDemand(this, type);
			return null;
		}

		public T GetComponentInChildren<T>() {
			List<T> found = new List<T>();
			Collect(this, false, found, true);
			if (found.Count > 0) return found[0];
			if (m_Placeholder && activeInHierarchy) return (T)(object)Engine.AddOnDemand(this, typeof(T));
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			Collect(this, includeInactive, found, false);
			return found.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) {
			result.Clear();
			Collect(this, includeInactive, result, false);
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found, bool firstOnly) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components) {
				if (!c.m_Destroyed && c is T) {
					found.Add((T)(object)c);
					if (firstOnly) return;
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) {
				if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
				Collect(child.m_GameObject, includeInactive, found, firstOnly);
				if (firstOnly && found.Count > 0) return;
			}
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = activeInHierarchy && Engine.SendToObject(this, methodName, value);
			// A missing receiver is logged as a plain message in this stub, where Unity logs an
			// error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			bool received = false;
			Broadcast(this, methodName, parameter, ref received);
			// As with SendMessage, a missing receiver gives a plain log message here rather than
			// Unity's error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
		}

		static void Broadcast(GameObject go, string methodName, object parameter, ref bool received) {
			if (!go.activeInHierarchy) return;
			if (Engine.SendToObject(go, methodName, parameter)) received = true;
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Broadcast(child.m_GameObject, methodName, parameter, ref received);
		}

		// by name, or by path "a/b" ("/a/b" starts at a root); active objects only
		public static GameObject Find(string name) {
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects(false)) {
				if (go.name != parts[parts.Length - 1]) continue;
				Transform t = go.m_Transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) {
					t = t.m_Parent;
					ok = t != null && t.m_GameObject.name == parts[i];
				}
				if (ok && rooted && t.m_Parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that is not defined simply finds nothing and gives null in this stub, unlike
			// Unity, which throws.
			foreach (GameObject go in Engine.SceneObjects(false))
				if (go.m_Tag == tag) return go;
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Every primitive gets a box collider and no mesh in this stub, while Unity assigns
			// the shape's mesh and a matching collider, such as a sphere collider for a sphere.
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
