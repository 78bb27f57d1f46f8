using UnityEngine;

public static partial class Scenes {
	/// <summary>A race scene: the road and its rules, the camera, the race UI.</summary>
	static void BuildGameIn() {
		GameObject container = UiRoot("GameInUI Root");
		GameObject gameInMain = Child(container, "GameInMainUI");
		gameInMain.AddComponent<GameInUI>();
		BuildGameOverScreens(container, gameInMain);
	}

	/// <summary>The result screens that a finished race opens (J24).</summary>
	static partial void BuildGameOverScreens(GameObject container, GameObject gameInMain);
}
