using UnityEngine;

public static partial class Scenes {
	/// <summary>The main screen: top bar, car carousel, the screens that open from it.</summary>
	static void BuildMainScreen() {
		GameObject container = UiRoot("UI Root");
		container.AddComponent<MainScreenObjManager>();
		Child(container, "TopData").AddComponent<MainScreenTopDataManager>();
		Child(container, "TopButtons").AddComponent<MainScreenTopButtonManager>();
		Child(container, "DownButtons").AddComponent<MainScreenDownButtonManager>();
		BuildCarScreens(container);
		BuildHouseScreens(container);
		BuildShopScreens(container);
		BuildMissionScreens(container);
		BuildModeScreens(container);
		BuildChampionScreens(container);
		BuildProfileScreens(container);
	}

	/// <summary>Car carousel, refit, where to get a part.</summary>
	static partial void BuildCarScreens(GameObject container);

	/// <summary>Part house, warehouse, chests.</summary>
	static partial void BuildHouseScreens(GameObject container);

	/// <summary>Shop, VIP, exchange, level gift.</summary>
	static partial void BuildShopScreens(GameObject container);

	/// <summary>Missions, seven-day event, profile, settings, tips, chat.</summary>
	static partial void BuildMissionScreens(GameObject container);

	/// <summary>Game-mode selection inside the main screen: career, level confirm, invitations.</summary>
	static partial void BuildModeScreens(GameObject container);

	/// <summary>World and team championships.</summary>
	static partial void BuildChampionScreens(GameObject container);

	/// <summary>Top bar, profile and rename, tutorial, story chat.</summary>
	static partial void BuildProfileScreens(GameObject container);
}
