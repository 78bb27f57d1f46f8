/// <summary>
/// Token ids of the goods tables: coins and diamonds.
/// </summary>
public class Token {
	public const int TOKENID_SILVER = ToolsUtil.TOKENCOINID;
	public const int TOKENID_DIAMON = ToolsUtil.TOKENDIAMONID;
}
