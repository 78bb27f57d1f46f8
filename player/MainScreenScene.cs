using UnityEngine;

public static partial class Scenes {
	/// <summary>The main screen: top bar, car carousel, the screens that open from it.</summary>
	static void BuildMainScreen() {
		GameObject container = UiRoot("UI Root");
		container.AddComponent<MainScreenUI>();
		container.AddComponent<MainScreenObjManager>();
		Child(container, "TopData").AddComponent<MainScreenTopDataManager>();
		Child(container, "TopButtons").AddComponent<MainScreenTopButtonManager>();
		Child(container, "DownButtons").AddComponent<MainScreenDownButtonManager>();
		Child(container, "SelectCar").AddComponent<MainScreenSelectCar>();
	}
}
