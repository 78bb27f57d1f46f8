using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The scene registry that Unity's scene files would be: for each scene that src/ loads by name,
/// its root objects and their components. Objects that a component's inspector fields point at
/// are wired here where the scripts show which object is meant; the engine stand-in gives every
/// other field a blank object.
/// </summary>
public static partial class Scenes {
	public const string First = "BeginGame";

	public static readonly string[] RaceScenes = {
		"GameIn",
		"GameIn_Map1_LianYouChang",
		"GameIn_Map2_HuangYuan",
		"GameIn_Map3_KuangYeDuShi",
		"GameIn_Map4_BaLi",
		"GameIn_Map5_ZhongGuoFeng",
		"GameIn_Map6_TaiHu",
	};

	public static void RegisterAll() {
		Engine.RegisterScene(First, BuildBeginGame);
		Engine.RegisterScene("CoverScreen", BuildCoverScreen);
		Engine.RegisterScene("MainScreen", BuildMainScreen);
		Engine.RegisterScene("GameModeSelect", BuildGameModeSelect);
		foreach (string race in RaceScenes) {
			Engine.RegisterScene(race, BuildGameIn);
		}
		RegisterRacePrefabs();
	}

	/// <summary>The first scene: the glyph preload that then loads the cover.</summary>
	static void BuildBeginGame() {
		Root("BeginGame").AddComponent<BeginGame>();
	}

	/// <summary>The cover: database copy and migration, music, the Start button, the steering-mode toggle.</summary>
	static void BuildCoverScreen() {
		GameObject container = UiRoot("UI Root");
		GameObject camera = Child(container, "Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		camera.AddComponent<CoverUICamera>();
		Root("DataBaseConnectionControl").AddComponent<DataBaseConnectionControl>();
		GameObject cover = Child(container, "Cover");
		cover.AddComponent<CoverScreen>();
		ExcelHelper excel = cover.AddComponent<ExcelHelper>();
		excel.startGameBtn = Child(container, "StartButton").AddComponent<UIButton>();
		excel.loadingLabel = Child(Child(container, "Loading"), "LoadingLabel").AddComponent<UILabel>();
		cover.AddComponent<CoverButtonsManager>();
		GameObject set = Child(container, "Set");
		set.AddComponent<CoverScreenSetManager>().ControlTog = Toggle(set, "ControlToggle", set, "OnClickControl");
	}

	/// <summary>Makes a root object of the scene being built.</summary>
	public static GameObject Root(string name) {
		return new GameObject(name);
	}

	/// <summary>Makes "name/Container", the parent that the scripts put their dialogs under.</summary>
	public static GameObject UiRoot(string name) {
		return Child(Root(name), "Container");
	}

	public static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Child(GameObject parent, string name, bool active) {
		GameObject go = Child(parent, name);
		go.SetActive(active);
		return go;
	}

	/// <summary>An object with a widget (or other component) of this type.</summary>
	static T Widget<T>(GameObject parent, string name, bool active = true) where T : Component {
		return Child(parent, name, active).AddComponent<T>();
	}

	/// <summary>Objects "name0".."name(count-1)", each with a widget of this type.</summary>
	static T[] Widgets<T>(GameObject parent, string name, int count) where T : Component {
		T[] widgets = new T[count];
		for (int i = 0; i < count; i++) {
			widgets[i] = Widget<T>(parent, name + i);
		}
		return widgets;
	}

	/// <summary>A child whose tap sends function to target (to itself when target is null), as NGUI's UIButtonMessage does.</summary>
	static GameObject MessageButton(GameObject parent, string name, GameObject target, string function) {
		GameObject go = Child(parent, name);
		ButtonMessage(go, target, function);
		return go;
	}

	/// <summary>A MessageButton that is also an NGUI UIButton.</summary>
	static UIButton Button(GameObject parent, string name, GameObject target, string function) {
		return MessageButton(parent, name, target, function).AddComponent<UIButton>();
	}

	static void ButtonMessage(GameObject go, GameObject target, string function) {
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
	}

	/// <summary>A toggle whose tap also calls function on target (the toggle's onChange).</summary>
	static UIToggle Toggle(GameObject parent, string name, GameObject target, string function) {
		return MessageButton(parent, name, target, function).AddComponent<UIToggle>();
	}

	/// <summary>A tab: a toggle of the group whose tap also calls function on its parent.</summary>
	static UIToggle Tab(GameObject parent, string name, int group, string function) {
		UIToggle toggle = Toggle(parent, name, parent, function);
		toggle.group = group;
		return toggle;
	}

	/// <summary>Blank objects under a prefab (a layout the engine would load), for an array its script indexes.</summary>
	static T[] Blanks<T>(GameObject prefab, string name, int count) where T : UnityEngine.Object {
		T[] blanks = new T[count];
		for (int i = 0; i < count; i++) {
			GameObject go = prefab.transform.FindChild(name + i).gameObject;
			blanks[i] = typeof(T) == typeof(GameObject) ? (T)(UnityEngine.Object)go : (T)(UnityEngine.Object)go.GetComponent(typeof(T));
		}
		return blanks;
	}

	/// <summary>A direct child by name, without making one (Find makes blank children on placeholders).</summary>
	static GameObject DirectChild(GameObject parent, string name) {
		for (int i = 0; i < parent.transform.childCount; i++) {
			if (parent.transform.GetChild(i).name == name) {
				return parent.transform.GetChild(i).gameObject;
			}
		}
		return null;
	}

	/// <summary>A button on a layout (prefab) whose tap calls function on the layout's own script (made once).</summary>
	static void LayoutButton(GameObject layout, string name, string function) {
		if (DirectChild(layout, name) == null) {
			ButtonMessage(layout.transform.FindChild(name).gameObject, layout, function);
		}
	}

	/// <summary>A LayoutButton on the dialog prefab at prefabPath.</summary>
	static void DialogButton(string prefabPath, string name, string function) {
		LayoutButton((GameObject)Resources.Load(prefabPath), name, function);
	}

	/// <summary>An active object by path or name, as a tap would hit it; "name#n" is the n-th active object of that name.</summary>
	public static GameObject FindTappable(string pathOrName) {
		int hash = pathOrName.LastIndexOf('#'), nth = 1;
		if (hash > 0 && int.TryParse(pathOrName.Substring(hash + 1), out nth)) {
			pathOrName = pathOrName.Substring(0, hash);
		} else {
			nth = 1;
			GameObject go = GameObject.Find(pathOrName);
			if (go != null) {
				return go;
			}
		}
		foreach (GameObject each in Engine.SceneObjects(false)) {
			if (each.name == pathOrName && --nth == 0) {
				return each;
			}
		}
		return null;
	}

	/// <summary>
	/// The text of every label on an active object, as "path: text", after the race view in a race and the
	/// open dialogs, the top one first (some, such as the gift packs, show no text).
	/// </summary>
	public static List<string> ScreenText() {
		List<string> lines = new List<string>();
		List<DialogParent> dialogs = new List<DialogParent>();
		List<string> labels = new List<string>();
		string race = RaceView();
		if (race != null) {
			lines.Add(race);
		}
		foreach (GameObject go in Engine.SceneObjects(false)) {
			if (go.transform.parent != null) {
				continue;
			}
			dialogs.AddRange(go.GetComponentsInChildren<DialogParent>());
			foreach (UILabel label in go.GetComponentsInChildren<UILabel>()) {
				if (!string.IsNullOrEmpty(label.text)) {
					labels.Add(PathOf(label.transform) + ": " + label.text.Replace("\n", " "));
				}
			}
		}
		if (dialogs.Count > 0) {
			dialogs.Sort((a, b) => b.currentDialog_Level - a.currentDialog_Level);
			lines.Add("dialogs: " + string.Join(", ", dialogs.ConvertAll(d => PathOf(d.transform)).ToArray()));
		}
		lines.AddRange(labels);
		return lines;
	}

	static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
