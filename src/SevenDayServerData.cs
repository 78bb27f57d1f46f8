/*
 * Holds the server's seven-day event settings in one lazily created instance.
 * setSevenDayServerDataMessage stores those settings and then drives SevenDayMissionData. The
 * mission code reads the current day and the clear flag back through
 * getSevenDayServerDataInstance.
 */
using System;
using UnityEngine;

public class SevenDayServerData{

	public int currentMissionProgressDayNumber;   //今日任务进度处于第几天
	public bool isCleanMissionProgressData;  //在任务列表是否直接清空用户原有的任务列表，并从步骤4开始

	public bool isOpen;   //描述该任务是否开启              在活动时间内开启
	public DateTime beginTime;   //开始时间
	public DateTime endTime;   //结束时间

	private static SevenDayServerData _instance=null;

	//判断当前服务器是否开启七天任务，设置任务开始结束时间，设置是否清空用户的任务列表，更新七天任务状态（刷新所有任务状态，具体在另外一个函数实现，该函数是receiveMessageCallbackEvent中调用）
	public static void setSevenDayServerDataMessage(int progressdayNumber,bool isCleanData,bool openState,DateTime begin,DateTime end){
		if(_instance==null){
			_instance=new SevenDayServerData();
		}
		_instance.currentMissionProgressDayNumber=progressdayNumber;
		_instance.isCleanMissionProgressData=isCleanData;
		_instance.isOpen=openState;
		_instance.beginTime=begin;
		_instance.endTime=end;
		if(isCleanData){
			SevenDayMissionData.cleanAllUserSevenDayMissionData();
		}
		SevenDayMissionData.updateMissionStateByProgressDayNumber();
	}

	//GameManager中七天乐更新任务状态调用
	public static SevenDayServerData getSevenDayServerDataInstance(){
		// Returns null until setSevenDayServerDataMessage has run.
		return _instance;
	}

	public static bool isShowSevenDayMissionDataIcon(){
		bool isExchange=true;    //该开关作用于使七日任务开关不能去掉，更改此开关即可关闭或开启该任务
		// True only when the instance exists and isOpen is true, because isExchange is fixed at
		// true.
		return _instance!=null && _instance.isOpen==isExchange;
	}
}
