/*
 * Represents one seven-day mission and keeps a lazily built static list of all missions. The list
 * combines definitions from database.db with each mission's saved progress and state from
 * userdatabase.db. Progress updates, daily state changes and the full reset act only while
 * SevenDayServerData.isShowSevenDayMissionDataIcon() is true. They read the current day number
 * from the SevenDayServerData instance. Progress changes, the reset and the received mark are
 * written back one mission at a time through saveMessionProgressData.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenDayMissionData{

	public int id;  //任务的唯一编号
	public int dayOrder;  //天数。该任务属于第几天的任务
	public string missionDescript;  //任务的文字描述
	public int targetMissionNum;  //任务要完成的目标任务数量
	public int[] missionRewardTypeID;  //任务的奖励ID及类型
	public int[] missionRewardNum;  //任务的奖励数量
	public int missionType;  //该任务类型     当服务器推送该类型的任务时，对该任务无限叠加加一次   不包含服务器每天推送的任务和随机活动内容任务

	public int missionCompleteNum;  //该任务完成目标的进度
	/// <summary>
	/// Holds an int value of SevenDayMissionState. The methods below compare and assign it through
	/// casts.
	/// </summary>
	public int missionState;  //该任务的完成情况，没开启-未开启     已完成-待领取    已领取-已领取
	public enum SevenDayMissionState{
		state_NotStart_0=0,   //未开始
		state_OnGoing_1=1,   //正在进行
		state_Completed_2=2,  //已经完成
		state_AlreadyReceive_3=3,   //已领取
		state_Passed_4=4,   //任务过期
	}

	/// <summary>
	/// Built once by getAllUserSevenDayMissionDataList and shared by every static method. Later
	/// calls return the same list, so in-memory edits carry over between calls.
	/// </summary>
	private static List<SevenDayMissionData> _sevenDayMissionDataList=null;

	//从用户数据库获取七天乐任务数据
	public static List<SevenDayMissionData> getAllUserSevenDayMissionDataList(){
		// On the first call, loads every definition row. For each mission it then opens
		// userdatabase.db, reads that mission's row by id through ReadDecryptTableById, and copies
		// only missionCompleteNum and missionState onto the definition. Missions with no user row
		// keep the values parsed from the definition table. One user connection is opened and
		// closed per mission.
		if(_sevenDayMissionDataList==null){
			SevenDayMissionData dataStucture=new SevenDayMissionData();
			SQLiteHelper dataHelper=new SQLiteHelper("database.db");
			_sevenDayMissionDataList=ToolsUtil.parseDataTableToList<SevenDayMissionData>(dataStucture,ToolsUtil.paresSqliteDataReaderToDataTable(dataHelper.ReadFullTable("SevenDayMissionDataTable"),false));
			for(int i=0;i<_sevenDayMissionDataList.Count;i++){
				dataStucture=_sevenDayMissionDataList[i];
				SQLiteUserHelper userHelper=new SQLiteUserHelper("userdatabase.db");
				List<SevenDayMissionData> userMissionDatas=ToolsUtil.parseDataTableToList<SevenDayMissionData>(dataStucture,ToolsUtil.paresSqliteDataReaderToDataTable(userHelper.ReadDecryptTableById("SevenDayMissionDataTable",dataStucture.id+""),true));
				if(userMissionDatas.Count>0){
					SevenDayMissionData userMissionData=userMissionDatas[0];
					dataStucture.missionCompleteNum=userMissionData.missionCompleteNum;
					dataStucture.missionState=userMissionData.missionState;
				}
				userHelper.CloseConnection();
			}
			dataHelper.CloseConnection();
		}
		return _sevenDayMissionDataList;
	}
	//更新当前七天乐任务状态    (任务种类，该任务目标的完成次数)
	public static void updateMessionProgress(int missionType,int missionNumber){
		if(SevenDayServerData.isShowSevenDayMissionDataIcon()){
			List<SevenDayMissionData> sevenDayMissionDataList=getAllUserSevenDayMissionDataList();
			for(int i=0;i<sevenDayMissionDataList.Count;i++){
				SevenDayMissionData dataStructure=sevenDayMissionDataList[i];
				if(dataStructure.dayOrder==SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber && dataStructure.missionType==missionType && dataStructure.missionState==(int)SevenDayMissionState.state_OnGoing_1){
					dataStructure.missionCompleteNum+=missionNumber;
					if(dataStructure.missionCompleteNum>=dataStructure.targetMissionNum){    //完成该任务
						dataStructure.missionCompleteNum=dataStructure.targetMissionNum;
						dataStructure.missionState=(int)SevenDayMissionState.state_Completed_2;   //待领取
					}
					dataStructure.saveMessionProgressData();
				}
			}
		}

	}
	//更新当前七天乐任务状态    (任务种类，该任务目标的完成指定次数)
	public static void setMessionProgress(int missionType,int missionNumber){
		if(SevenDayServerData.isShowSevenDayMissionDataIcon()){
			List<SevenDayMissionData> sevenDayMissionDataList=getAllUserSevenDayMissionDataList();
			for(int i=0;i<sevenDayMissionDataList.Count;i++){
				SevenDayMissionData dataStructure=sevenDayMissionDataList[i];
				if(dataStructure.dayOrder==SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber && dataStructure.missionType==missionType && dataStructure.missionState==(int)SevenDayMissionState.state_OnGoing_1){
					dataStructure.missionCompleteNum=missionNumber;
					if(dataStructure.missionCompleteNum>=dataStructure.targetMissionNum){    //完成该任务
						dataStructure.missionCompleteNum=dataStructure.targetMissionNum;
						dataStructure.missionState=(int)SevenDayMissionState.state_Completed_2;   //待领取
					}
					dataStructure.saveMessionProgressData();
				}
			}
		}
	}

	//通过当前的今日日期，更新所有任务的开启状态（如不是当天的任务，置为未开始。是今日的任务，如果没开始的则开启）
	public static void updateMissionStateByProgressDayNumber(){
		List<SevenDayMissionData> sevenDayMissionDataList=getAllUserSevenDayMissionDataList();
		if(SevenDayServerData.isShowSevenDayMissionDataIcon()){
			for(int i=0;i<sevenDayMissionDataList.Count;i++){
				SevenDayMissionData dataStructure=sevenDayMissionDataList[i];
				if(dataStructure.dayOrder<SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber){
					if(dataStructure.missionState==(int)SevenDayMissionState.state_OnGoing_1 || dataStructure.missionState==(int)SevenDayMissionState.state_NotStart_0){   //过期未完成的任务
						dataStructure.missionState=(int)SevenDayMissionState.state_Passed_4;
					}
				}else if(dataStructure.dayOrder==SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber){
					if(dataStructure.missionState==(int)SevenDayMissionState.state_NotStart_0){   //当天的未开启任务
						dataStructure.missionState=(int)SevenDayMissionState.state_OnGoing_1;
					}
				}else if(dataStructure.dayOrder>SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber){
					if(dataStructure.missionState!=(int)SevenDayMissionState.state_NotStart_0){    //后几天的任务
						dataStructure.missionState=(int)SevenDayMissionState.state_NotStart_0;
						dataStructure.missionCompleteNum=0;
					}
				}
			}
		}
	}

	//按照服务器推送的信息   清除用户原来的所有任务进程数据
	public static void cleanAllUserSevenDayMissionData(){
		// Runs only when the event is visible and the server asked for a clear. Every mission is
		// reset to not started with 0 progress and saved. The flag is then cleared, so a second
		// call does nothing.
		List<SevenDayMissionData> sevenDayMissionDataList=getAllUserSevenDayMissionDataList();
		if(SevenDayServerData.isShowSevenDayMissionDataIcon() && SevenDayServerData.getSevenDayServerDataInstance().isCleanMissionProgressData){
			for(int i=0;i<sevenDayMissionDataList.Count;i++){
				SevenDayMissionData dataStructure=sevenDayMissionDataList[i];
				dataStructure.missionCompleteNum=0;
				dataStructure.missionState=(int)SevenDayMissionState.state_NotStart_0;
				dataStructure.saveMessionProgressData();
			}
			SevenDayServerData.getSevenDayServerDataInstance().isCleanMissionProgressData=false;
		}
	}

	//三天进步奖   设置该任务的奖励已领取
	public void setReceiveState(){
		missionState=(int)SevenDayMissionState.state_AlreadyReceive_3;
		saveMessionProgressData();
	}

	//保存当前状态结果到数据库
	public void saveMessionProgressData(){
		SQLiteUserHelper userSqlDataHelper=new SQLiteUserHelper("userdatabase.db");
		string[] columnName=new string[]{"missionCompleteNum","missionState"};
		string[] newValue=new string[]{missionCompleteNum+"",missionState+""};
		userSqlDataHelper.UpdateEncryptValuesById("SevenDayMissionDataTable",columnName,newValue,id+"");
		userSqlDataHelper.CloseConnection();
	}
}
