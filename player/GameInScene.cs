using UnityEngine;

public static partial class Scenes {
	/// <summary>A race scene: the road and its rules, the camera, the race UI.</summary>
	static void BuildGameIn() {
		GameObject container = UiRoot("GameInUI Root");
		Child(container, "GameInMainUI").AddComponent<GameInUI>();
	}
}
