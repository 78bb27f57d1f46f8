/// <summary>
/// Values of LevelData.GameMode: RACING is the ranked race.
/// </summary>
public enum __PlayMode {
	RACING = ToolsUtil.LEVEL_PAIWEISAI,
}
