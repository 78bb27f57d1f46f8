// Unity engine stand-in: Engine, the host's side (scene registry, player loop, messages, coroutines, destroy, instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class Engine {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Action<GameObject>> prefabLayouts = new Dictionary<string, Action<GameObject>>();
		static readonly List<GameObject> roots = new List<GameObject>();   // root objects in creation order (prefab assets too, flagged)
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		static List<Component> buildAdded;   // components added while a scene is built
		internal static int building;
		static int componentCounter;
		static bool inFrame;
		static bool loading;
		static string deferredLoad;
		static bool quitRequested;
		static double fixedSteps = 1;        // FixedUpdate steps owed (scaled frames)

		// exceptions thrown by message methods and coroutines (logged, the loop goes on as in Unity)
		public static readonly List<Exception> Errors = new List<Exception>();

		// when true, such an exception leaves Frame() instead of being only logged
		public static bool RethrowErrors;

		// true once Quit has run
		public static bool HasQuit { get; private set; }

		// the scene loaded last
		public static string LoadedScene { get; private set; }

		// ---------------------------------------------------------------- host API

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// the layout (children, components, fields) of the prefab asset at a Resources path, as the engine would load it:
		// applied to the placeholder prefab that Resources.Load makes for that path
		public static void RegisterPrefab(string resourcePath, Action<GameObject> layout) {
			prefabLayouts[resourcePath] = layout;
			Resources.Forget(resourcePath);
		}

		// what Application.LoadLevel does: now when called outside a frame, at the end of the frame when called inside one
		// (or after the current load when called while a scene loads)
		public static void LoadScene(string name) {
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			if (inFrame || loading) {
				deferredLoad = name;
				return;
			}
			DoLoad(name);
			while (deferredLoad != null) {   // a load asked by the new scene's Awake/OnEnable
				string next = deferredLoad;
				deferredLoad = null;
				DoLoad(next);
			}
		}

		public static void Frames(int n) {
			for (int i = 0; i < n; i++) Frame();
		}

		// one frame of the player loop
		public static void Frame() {
			if (inFrame) throw new InvalidOperationException("Engine.Frame called from inside a frame");
			inFrame = true;
			try {
				foreach (Component c in LiveComponents())
					if (IsRunning(c)) EnsureStarted(c);
				while (fixedSteps >= 1 - 1e-6) {
					fixedSteps -= 1;
					Time.s_InFixedUpdate = true;
					try {
						foreach (Component c in LiveComponents()) {
							if (!IsRunning(c)) continue;
							EnsureStarted(c);
							Call(c, "FixedUpdate");
						}
					} finally {
						Time.s_InFixedUpdate = false;
					}
				}
				foreach (Component c in LiveComponents()) {
					if (!IsRunning(c)) continue;
					EnsureStarted(c);
					Call(c, "Update");
				}
				StepCoroutines();
				foreach (Component c in LiveComponents()) {
					if (!IsRunning(c)) continue;
					EnsureStarted(c);
					Call(c, "LateUpdate");
				}
				ProcessDestroys();
				StepLoads();
			} finally {
				inFrame = false;
			}
			Input.EndFrame();
			if (quitRequested) Quit();
			Time.s_FrameCount++;
			Time.s_Time += Time.deltaTime;
			// At timeScale 1 one FixedUpdate step falls due per frame, and at 0.5 one every second
			// frame (1 runs, then 0.5 skips, then 1 runs), whereas Unity runs as many steps as its
			// fixed timestep fits into the elapsed time.
			fixedSteps += Time.timeScale;
		}

		// an NGUI tap on the object
		public static void Tap(GameObject go) { go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }

		// an NGUI press (true) or release (false) on the object
		public static void Press(GameObject go, bool pressed) { go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }

		// destroy everything, clear scenes, time and input (for tests)
		public static void Reset() {
			bool rethrow = RethrowErrors;
			RethrowErrors = false;
			try {
				foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			} finally {
				RethrowErrors = rethrow;
			}
			roots.Clear();
			scenes.Clear();
			prefabLayouts.Clear();
			routines.Clear();
			pendingDestroys.Clear();
			asyncLoads.Clear();
			buildAdded = null;
			building = 0;
			deferredLoad = null;
			loading = false;
			quitRequested = false;
			HasQuit = false;
			LoadedScene = null;
			fixedSteps = 1;
			Errors.Clear();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Random.Reset();
		}

		// OnApplicationQuit on all, then stop
		public static void Quit() {
			quitRequested = false;
			foreach (GameObject go in SceneObjects(false))
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && c.m_Awakened) Call(c, "OnApplicationQuit");
			HasQuit = true;
		}

		// ---------------------------------------------------------------- scene objects

		internal static void Created(GameObject go) { roots.Add(go); }

		internal static void RootRemoved(GameObject go) { roots.Remove(go); }

		internal static void RootAdded(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }

		// the scene's objects, depth first from the roots in creation order
		public static IEnumerable<GameObject> SceneObjects(bool includeInactive) {
			foreach (GameObject root in roots.ToArray()) {
				if (root.m_IsAsset || root.m_Destroyed) continue;
				foreach (GameObject go in Subtree(root, includeInactive)) yield return go;
			}
		}

		static IEnumerable<GameObject> Subtree(GameObject go, bool includeInactive) {
			if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf)) yield break;
			yield return go;
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				foreach (GameObject g in Subtree(child.m_GameObject, includeInactive)) yield return g;
		}

		static List<Component> LiveComponents() {
			List<Component> list = new List<Component>();
			foreach (GameObject go in SceneObjects(false))
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && c.m_Awakened && !(c is Transform)) list.Add(c);
			return list;
		}

		static bool IsRunning(Component c) {
			return !c.m_Destroyed && c.m_Awakened && c.IsEnabled && c.m_GameObject.inScene && c.m_GameObject.activeInHierarchy;
		}

		static void EnsureStarted(Component c) {
			if (c.m_Started) return;
			c.m_Started = true;
			IEnumerator routine = Call(c, "Start") as IEnumerator;
			MonoBehaviour mb = c as MonoBehaviour;
			if (routine != null && mb != null) StartCoroutine(mb, routine);
		}

		static void Awaken(Component c) {
			c.m_Awakened = true;
			Call(c, "Awake");
			if (!c.m_Destroyed && c.IsEnabled && c.m_GameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static Component AddComponent(GameObject go, Type type, bool fill) {
			if (go == null) throw new NullReferenceException();
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
				throw new ArgumentException("AddComponent: cannot add " + type);
			foreach (Type required in RequiredTypes(type))
				if (go.GetComponent(required) == null && !required.IsAbstract && required != typeof(Transform))
					AddComponent(go, required, fill);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			c.m_Order = ++componentCounter;
			go.m_Components.Add(c);
			if (fill) {
				// while a scene is built the builder assigns fields first; the rest are filled when the build ends
				if (building > 0 && go.inScene) c.m_Unfilled = true;
				else FillFields(c);
			}
			if (!go.inScene || c.m_Destroyed) return c;
			if (building > 0) {
				c.m_Deferred = true;
				buildAdded.Add(c);
			} else if (go.activeInHierarchy) {
				Awaken(c);
			}
			return c;
		}

		static IEnumerable<Type> RequiredTypes(Type type) {
			foreach (object attr in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (FieldInfo f in attr.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.FieldType == typeof(Type) && f.GetValue(attr) != null) yield return (Type)f.GetValue(attr);
		}

		// GetComponent on a placeholder: the component the loaded layout would have had
		internal static Component AddOnDemand(GameObject go, Type type) {
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			// Unity's GetComponent gives null for a component the object lacks; on a placeholder
			// this stub adds that component instead, with its blank fields filled, and returns it.
			return AddComponent(go, type, true);
		}

		internal static Transform MakeBlankChild(Transform parent, string name) {
			GameObject go = new GameObject(name);
			go.m_Placeholder = true;
			go.transform.SetParent(parent, false);
			return go.transform;
		}

		internal static GameObject MakePrefab(string name) {
			GameObject go = new GameObject(name);
			go.m_IsAsset = true;
			go.m_Placeholder = true;
			return go;
		}

		// the placeholder prefab of a Resources path, laid out as registered for that path
		internal static GameObject MakePrefab(string name, string resourcePath) {
			GameObject go = MakePrefab(name);
			Action<GameObject> layout;
			if (prefabLayouts.TryGetValue(resourcePath, out layout)) layout(go);
			return go;
		}

		// ---------------------------------------------------------------- fields a scene would assign

		static readonly List<Type> filling = new List<Type>();

		static bool IsSerialized(FieldInfo f) {
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		// each public or [SerializeField] field of an engine object type that is still null gets a blank object
		static void FillFields(Component c) {
			Type type = c.GetType();
			if (filling.Contains(type) || filling.Count > 6) return;
			filling.Add(type);
			try {
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!IsSerialized(f) || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
						if (!ReferenceEquals(f.GetValue(c), null)) continue;
						// Unity leaves an unassigned reference field null; this stub gives it a
						// blank named after the field: a new child object (carrying the component,
						// for component types) or a bare asset. Code reading such a field then
						// finds an object, except for abstract or base engine types and types
						// already being filled, which stay null.
						Object blank = MakeBlank(f.FieldType, f.Name, c.m_GameObject);
						if (!ReferenceEquals(blank, null)) f.SetValue(c, blank);
					}
				}
			} finally {
				filling.RemoveAt(filling.Count - 1);
			}
		}

		static Object MakeBlank(Type type, string name, GameObject owner) {
			if (type.IsAbstract || type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
			if (type == typeof(GameObject)) return MakeBlankChild(owner.transform, name).gameObject;
			if (type == typeof(Transform)) return MakeBlankChild(owner.transform, name);
			if (typeof(Component).IsAssignableFrom(type)) {
				if (filling.Contains(type)) return null;
				GameObject child = MakeBlankChild(owner.transform, name).gameObject;
				return AddComponent(child, type, true);
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		// ---------------------------------------------------------------- active state

		internal static void ActiveChanged(GameObject go, bool active) {
			if (!go.inScene) return;
			if (active) Activate(go);
			else {
				Deactivate(go);
				SweepRoutines();
			}
		}

		static void Activate(GameObject go) {
			if (go.m_Destroyed || !go.m_ActiveSelf) return;
			foreach (Component c in go.m_Components.ToArray()) {
				if (c.m_Destroyed || c.m_Deferred || c is Transform) continue;
				if (!go.activeInHierarchy) return;
				if (!c.m_Awakened) Awaken(c);
				else if (c.IsEnabled) Call(c, "OnEnable");
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) Activate(child.m_GameObject);
		}

		static void Deactivate(GameObject go) {
			if (go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
				if (!c.m_Destroyed && c.m_Awakened && c.IsEnabled && !(c is Transform)) Call(c, "OnDisable");
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled) {
			GameObject go = b.m_GameObject;
			if (go == null || b.m_Destroyed || !b.m_Awakened || !go.inScene || !go.activeInHierarchy) return;
			Call(b, enabled ? "OnEnable" : "OnDisable");
		}

		// ---------------------------------------------------------------- scenes

		static void DoLoad(string name) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Scene '" + name + "' is not registered");
			foreach (GameObject root in roots.ToArray())
				if (!root.m_IsAsset && !root.m_KeepOnLoad) DestroyNow(root);
			LoadedScene = name;
			loading = true;
			try {
				Build(build);
			} finally {
				loading = false;
			}
		}

		// the whole scene is built first, then unassigned fields are filled; Awake and OnEnable run after, in creation order
		static void Build(Action build) {
			List<Component> outer = buildAdded;
			buildAdded = new List<Component>();
			building++;
			List<Component> added = buildAdded;
			try {
				build();
				for (int i = 0; i < added.Count; i++) {
					Component c = added[i];
					if (!c.m_Unfilled) continue;
					c.m_Unfilled = false;
					if (!c.m_Destroyed) FillFields(c);
				}
			} finally {
				building--;
				buildAdded = outer;
			}
			foreach (Component c in added) {
				c.m_Deferred = false;
				if (building > 0 && outer != null) { c.m_Deferred = true; outer.Add(c); continue; }
				if (!c.m_Destroyed && !c.m_Awakened && c.m_GameObject.inScene && c.m_GameObject.activeInHierarchy) Awaken(c);
			}
		}

		internal static AsyncOperation LoadSceneAsync(string name) {
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			AsyncOperation op = new AsyncOperation();
			op.m_Scene = name;
			asyncLoads.Add(op);
			return op;
		}

		// end of frame: a LoadLevel asked during the frame, then the first async load climbs to 0.9 and loads once allowed
		static void StepLoads() {
			if (deferredLoad != null) {
				string name = deferredLoad;
				deferredLoad = null;
				DoLoad(name);
			}
			if (asyncLoads.Count == 0) return;
			AsyncOperation op = asyncLoads[0];
			if (op.m_Progress < 0.9f) {
				// Progress gains 0.3 at the end of each frame (0.3, 0.6, 0.9), so with activation
				// allowed the scene loads at the end of the fourth frame after the call. Unity's
				// progress follows the real loading, though, as here, it holds at 0.9 while
				// activation is not allowed.
				op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
			} else if (op.allowSceneActivation) {
				asyncLoads.RemoveAt(0);
				DoLoad(op.m_Scene);
				op.m_Progress = 1f;
				op.m_IsDone = true;
			}
		}

		internal static void RequestQuit() {
			if (inFrame) quitRequested = true;
			else Quit();
		}

		// ---------------------------------------------------------------- destroy

		internal static void KeepOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).m_GameObject;
			// Unity keeps only root objects and warns for any other; this stub marks the root
			// above the given object, so that object's whole hierarchy survives a load.
			if (!ReferenceEquals(go, null)) go.root.m_KeepOnLoad = true;
		}

		internal static void ScheduleDestroy(Object obj, float t) {
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
		}

		static void ProcessDestroys() {
			for (int pass = 0; pass < 10; pass++) {
				List<Object> due = new List<Object>();
				for (int i = pendingDestroys.Count - 1; i >= 0; i--) {
					if (pendingDestroys[i].Value <= Time.s_Time + 1e-6) {
						due.Insert(0, pendingDestroys[i].Key);
						pendingDestroys.RemoveAt(i);
					}
				}
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj) {
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) { DestroyObject(go); return; }
			Component c = obj as Component;
			if (c != null) {
				if (c is Transform) { Debug.Log("Can't destroy Transform component of '" + c.name + "'."); return; }
				GameObject owner = c.m_GameObject;
				if (c.m_Awakened && c.IsEnabled && owner.inScene && owner.activeInHierarchy) Call(c, "OnDisable");
				if (c.m_Awakened && owner.inScene) Call(c, "OnDestroy");
				owner.m_Components.Remove(c);   // before it is marked: List.Remove compares with Equals, false for a destroyed object
				c.m_Destroyed = true;
				SweepRoutines();
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyObject(GameObject go) {
			bool inScene = go.inScene;
			List<GameObject> all = new List<GameObject>(Subtree(go, true));
			if (inScene && go.activeInHierarchy) Deactivate(go);
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
					if (!c.m_Destroyed && c.m_Awakened && inScene && !(c is Transform)) Call(c, "OnDestroy");
			// detached before it is marked: List.Remove compares with Equals, false for a destroyed object
			Transform t = go.m_Transform;
			if (t.m_Parent != null) {
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			} else {
				roots.Remove(go);
			}
			foreach (GameObject g in all) {
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
				g.m_Destroyed = true;
			}
			SweepRoutines();
		}

		// ---------------------------------------------------------------- instantiate

		sealed class RefEq : IEqualityComparer<object> {
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Copy(Object original, bool setPose, Vector3 position, Quaternion rotation) {
			if (ReferenceEquals(original, null) || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component) srcRoot = ((Component)original).m_GameObject;
			if (srcRoot == null) {
				Object asset = (Object)memberwiseClone.Invoke(original, null);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(new RefEq());
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyObject(srcRoot, null, srcRoot.m_Placeholder, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			copy.name = srcRoot.name + "(Clone)";
			if (setPose) {
				copy.transform.localPosition = position;
				copy.transform.localRotation = rotation;
			} else {
				copy.transform.localPosition = srcRoot.transform.position;
				copy.transform.localRotation = srcRoot.transform.rotation;
			}
			foreach (KeyValuePair<Component, Component> p in pairs) {
				Component c = p.Value;
				if (building > 0) { c.m_Deferred = true; buildAdded.Add(c); }
			}
			if (building == 0) {
				foreach (GameObject g in Subtree(copy, false))
					foreach (Component c in g.m_Components.ToArray())
						if (!c.m_Destroyed && !c.m_Awakened && !(c is Transform) && g.activeInHierarchy) Awaken(c);
			}
			object result;
			map.TryGetValue(original, out result);
			return (Object)result;
		}

		static GameObject CopyObject(GameObject src, Transform parent, bool placeholder, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject dst = new GameObject(src.name);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.m_Placeholder = placeholder || src.m_Placeholder;
			Transform st = src.m_Transform, dt = dst.m_Transform;
			if (parent != null) dt.SetParent(parent, false);
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src.m_Components) {
				if (c.m_Destroyed || c is Transform) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.m_GameObject = dst;
				d.m_Order = ++componentCounter;
				d.m_Unfilled = c.m_Unfilled && building > 0;
				dst.m_Components.Add(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform child in st.m_Children.ToArray())
				if (!child.m_GameObject.m_Destroyed) CopyObject(child.m_GameObject, dt, dst.m_Placeholder, map, pairs);
			return dst;
		}

		static readonly Assembly stubs = typeof(Engine).Assembly;

		// serialized fields are copied; references into the copied hierarchy point to the copy.
		// The stand-in's own components keep all their state (the engine serializes it).
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
			Behaviour sb = src as Behaviour;
			if (sb != null) ((Behaviour)dst).SetEnabledSilently(sb.enabled);
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool own = t.Assembly == stubs;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!own && !IsSerialized(f)) continue;
					object value;
					if (CopyValue(f.GetValue(src), own, map, 0, out value)) f.SetValue(dst, value);
				}
			}
		}

		static bool CopyValue(object v, bool own, Dictionary<object, object> map, int depth, out object result) {
			result = v;
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return true;
			if (v is Object) {
				object mapped;
				if (map.TryGetValue(v, out mapped)) result = mapped;
				return true;
			}
			if (v is Delegate) return false;
			Type type = v.GetType();
			if (depth > 8) return own;
			if (type.IsArray) {
				Array a = (Array)v;
				Array b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e;
					if (CopyValue(a.GetValue(i), own, map, depth + 1, out e)) b.SetValue(e, i);
				}
				result = b;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList a = (IList)v;
				IList b = (IList)Activator.CreateInstance(type);
				foreach (object x in a) {
					object e;
					b.Add(CopyValue(x, own, map, depth + 1, out e) ? e : null);
				}
				result = b;
				return true;
			}
			if (type.IsValueType) return true;
			bool serializable = type.IsSerializable || type.Assembly == stubs;
			if (!serializable || type.IsGenericType) return own;
			object copy = memberwiseClone.Invoke(v, null);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsLiteral) continue;
					object e;
					if (CopyValue(f.GetValue(v), own, map, depth + 1, out e)) f.SetValue(copy, e);
				}
			result = copy;
			return true;
		}

		// ---------------------------------------------------------------- messages

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// the most derived method of that name without parameters, whatever its access
		static MethodInfo FindMessage(Type type, string name) {
			Dictionary<string, MethodInfo> byName;
			if (!messageCache.TryGetValue(type, out byName)) messageCache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsAbstract && !mi.ContainsGenericParameters) { m = mi; break; }
			byName[name] = m;
			return m;
		}

		// calls a message method (Awake, Update...) if the component declares one; returns what it returns
		internal static object Call(Component c, string name) {
			MethodInfo m = FindMessage(c.GetType(), name);
			if (m == null) return null;
			return Invoke(m, c, null, name);
		}

		static object Invoke(MethodInfo m, object target, object[] args, string what) {
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				Report(inner, target, what);
				return null;
			}
		}

		static void Report(Exception e, object target, string what) {
			Errors.Add(e);
			Component c = target as Component;
			string where = target == null ? "" : target.GetType().Name + (c != null && c.m_GameObject != null ? " on '" + c.m_GameObject.name + "'" : "");
			Console.Error.WriteLine("[engine] " + what + " of " + where + ": " + e);
			if (RethrowErrors) throw new TargetInvocationException(what + " of " + where + " failed: " + e.Message, e);
		}

		// SendMessage's lookup: a method of that name with no parameter, or with one that takes the value
		static MethodInfo FindReceiver(Type type, string name, object value) {
			for (Type t = type; t != null; t = t.BaseType) {
				MethodInfo none = null, one = null;
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name != name || mi.IsAbstract || mi.ContainsGenericParameters) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 0) none = mi;
					else if (ps.Length == 1) {
						Type pt = ps[0].ParameterType;
						if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) one = mi;
					}
				}
				if (value != null && one != null) return one;
				if (none != null) return none;
				if (one != null) return one;
			}
			return null;
		}

		// delivers a message to one component; false when it has no such method
		internal static bool SendTo(Component c, string name, object value) {
			if (c.m_Destroyed) return false;
			MethodInfo m = FindReceiver(c.GetType(), name, value);
			if (m == null) return false;
			Invoke(m, c, m.GetParameters().Length == 0 ? null : new object[] { value }, name);
			return true;
		}

		internal static bool SendToObject(GameObject go, string name, object value) {
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
				if (!(c is Transform) && SendTo(c, name, value)) received = true;
			return received;
		}

		// ---------------------------------------------------------------- coroutines

		sealed class Routine {
			public MonoBehaviour owner;
			public Coroutine handle = new Coroutine();
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public int waitFrame;
			public double waitUntil;
		}

		internal static IEnumerator CallForCoroutine(MonoBehaviour mb, string name, object value) {
			MethodInfo m = FindReceiver(mb.GetType(), name, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.Log("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return (IEnumerator)Invoke(m, mb, m.GetParameters().Length == 0 ? null : new object[] { value }, name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine();
			r.owner = owner;
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Finish(Routine r) {
			r.handle.m_Done = true;
			r.stack.Clear();
			routines.Remove(r);
		}

		// runs the coroutine up to its next wait (a nested IEnumerator runs to its end first)
		static void Advance(Routine r) {
			while (true) {
				if (r.handle.m_Done) return;
				if (r.stack.Count == 0) {
					Finish(r);
					// who waits on this coroutine goes on in the same frame
					foreach (Routine waiter in routines.ToArray())
						if (waiter.wait == r.handle && !waiter.handle.m_Done && OwnerAlive(waiter)) Advance(waiter);
					return;
				}
				IEnumerator e = r.stack.Peek();
				bool moved;
				try {
					moved = e.MoveNext();
				} catch (Exception ex) {
					Finish(r);
					Report(ex, r.owner, "coroutine");
					return;
				}
				if (r.handle.m_Done) return;
				if (!moved) { r.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				Coroutine inner = y as Coroutine;
				if (inner != null && inner.m_Done) continue;
				r.wait = y;
				r.waitFrame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) r.waitUntil = Time.s_Time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Routine r) {
			object y = r.wait;
			if (y == null) return Time.frameCount > r.waitFrame;
			if (y is WaitForSeconds) return Time.frameCount > r.waitFrame && Time.s_Time >= r.waitUntil - 1e-6;
			if (y is Coroutine) return ((Coroutine)y).m_Done;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			PropertyInfo done = y.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
			if (done != null && done.PropertyType == typeof(bool)) return (bool)done.GetValue(y, null);
			return Time.frameCount > r.waitFrame;
		}

		static bool OwnerAlive(Routine r) {
			return !r.owner.m_Destroyed && r.owner.m_GameObject.inScene && r.owner.m_GameObject.activeInHierarchy;
		}

		// coroutines stop when their object is destroyed or deactivated
		static void SweepRoutines() {
			foreach (Routine r in routines.ToArray())
				if (!OwnerAlive(r)) Finish(r);
		}

		static void StepCoroutines() {
			foreach (Routine r in routines.ToArray()) {
				if (r.handle.m_Done) continue;
				if (!OwnerAlive(r)) { Finish(r); continue; }
				if (Ready(r)) Advance(r);
			}
		}
	}
}
