using UnityEngine;

public static partial class Scenes {
	/// <summary>The game-mode screen: career, invitations, championships.</summary>
	static void BuildGameModeSelect() {
		GameObject container = UiRoot("UI Root");
		container.AddComponent<GameModeSelectManager>();
	}
}
