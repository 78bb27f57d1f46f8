using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The game-mode screen that the coin challenge's result returns to: the coin and diamond bar
	/// and the mode selection (career, invitations, championships) shown at its mode menu.
	/// </summary>
	static void BuildGameModeSelect() {
		GameObject container = UiRoot("UI Root");
		GameModeTop top = Child(container, "GameModeTop").AddComponent<GameModeTop>();
		top.coinNumLabel = Widget<UILabel>(top.gameObject, "CoinNumLabel");
		top.diamonNumLabel = Widget<UILabel>(top.gameObject, "DiamonNumLabel");
		BuildModeSelection(container, true);
	}
}
