/// <summary>
/// UI sizes shared by the main screen.
/// </summary>
public class GeneralConfig {
	public const int missionCurrentSprietWidth = 226;	//任务进度条满宽
}
