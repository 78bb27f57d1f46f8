/// <summary>
/// Dialog levels of GeneralUtil.dialog_Level: Block_Level is no dialog open.
/// </summary>
public class NGUIDefine {
	public enum DialogLevel {
		Block_Level = 0,
	}
}
