/// <summary>
/// Mission types and states as MissionHelper stores them in MissionData.
/// </summary>
public class GeneralData {
	public const int MISSION_TYPE_DAY = 0;			//每日任务，每天重置
	public const int MISSION_TYPE_ACHIEVEMENT = 1;	//成就任务
	public const int MISSION_TYPE_ACTIVE = 2;		//活动任务
	public const int STATE_DOING = 0;				//进行中
	public const int STATE_DONE = 1;				//已完成，可领取
	public const int STATE_FINSH = 2;				//已领取
}
