/// <summary>
/// Request ids (mid) sent to the game server.
/// </summary>
public enum Mid_Definition {
	/// <summary>
	/// The server's mid 5 signs today when signflag is 1, with stat 0 if today is already signed;
	/// any other flag returns the month's list.
	/// </summary>
	SignIn_5 = ToolsUtil.SERVER_MID_CODE_SIGNIN_5,
	ChampionShipsData_6 = ToolsUtil.SERVER_MID_CODE_CHAMPIONSHIPS_6,
	/// <summary>
	/// Mid 7 adds the points to both the spendable balance and the ranking total.
	/// </summary>
	UploadIntegral_7 = ToolsUtil.SERVER_MID_CODE_UPLOADINTEGRAL_7,
	ChampionShipsRankingList_8 = ToolsUtil.SERVER_MID_CODE_CHAMPIONSHIPSLIST_8,
	ReceiveChampionShipsReward_9 = ToolsUtil.SERVER_MID_CODE_GETCHAMPIONSHIPREWARD_9,
	/// <summary>
	/// Mid 10 spends consumpoint only when it is positive and within the player's points.
	/// </summary>
	UseIntegralExchange_10 = ToolsUtil.SERVER_MID_CODE_INTEGRALEXCHANGE_10,
	GetMyPoint_11 = ToolsUtil.SERVER_MID_CODE_MYPOINT_11,
	UpdateTeamName_12 = ToolsUtil.SERVER_MID_CODE_UPDATE_NICAKNAME_12,
}
