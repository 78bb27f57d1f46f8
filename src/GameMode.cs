/// <summary>
/// Modes handed to LevelEnsure.SetEnsureData: 0 is the normal career.
/// </summary>
public class GameMode {
	public const int Career = 0;
}
