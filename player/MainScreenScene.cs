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

	/// <summary>Car carousel, refit, where to get a part (J3, J4, J6).</summary>
	static partial void BuildCarScreens(GameObject container);

	/// <summary>Part house, warehouse, chests (J5, J14).</summary>
	static partial void BuildHouseScreens(GameObject container);

	/// <summary>Shop, VIP, exchange, level gift (J7, J8, J9, J13).</summary>
	static partial void BuildShopScreens(GameObject container);

	/// <summary>Missions, seven-day event, profile, settings, tips, chat (J10, J11, J15, J16, J26, J29).</summary>
	static partial void BuildMissionScreens(GameObject container);

	/// <summary>Game-mode selection inside the main screen: career, level confirm, invitations (J17-J19).</summary>
	static partial void BuildModeScreens(GameObject container);

	/// <summary>World and team championships (J20, J21).</summary>
	static partial void BuildChampionScreens(GameObject container);

	/// <summary>Top bar, profile and rename, tutorial, story chat (J2, J15, J25, J26).</summary>
	static partial void BuildProfileScreens(GameObject container);
}
