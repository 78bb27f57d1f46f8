/// <summary>
/// Seven-day mission types (SevenDayMissionData.missionType) counted by name.
/// </summary>
public enum eSevenDayMission {
	eSdm_JumpType = 4,	//飞跃次数
}
