/*
 * Controls the seven-day activity dialog. OnEnable registers the static instance, credits online
 * minutes and player level to mission progress, loads every mission and shows the current day's
 * missions. Day buttons rebuild sevenMissionGrid with one SevenDayMissionSlot per mission whose
 * dayOrder matches, and Start writes the activity's date range into timeLabel. Closing only
 * deactivates the object, so OnEnable runs again each time it is reopened.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SevenDayManager : DialogParent
{
	/// <summary>
	/// Set in OnEnable; mission slots use it to reach the day tab grid.
	/// </summary>
	public static SevenDayManager instance;
	public UILabel timeLabel;
	public UIGrid sevenDayGrid;
	public UIGrid sevenMissionGrid;
	private GameObject missionObj;
	private GameObject missionClonObj;
	private bool isLevelMission;
	/// <summary>
	/// 所有七天活动的任务.
	/// </summary>
	private List<SevenDayMissionData> allSevenMissionList = new List<SevenDayMissionData>();
	/// <summary>
	/// 根据天数获取七天任务
	/// </summary>
	private List<SevenDayMissionData> sevenMissionList = new List<SevenDayMissionData>();
	// Use this for initialization
	void Start ()
	{
		DateTime serverBeginTime = SevenDayServerData.getSevenDayServerDataInstance().beginTime;
		DateTime serverEndTime = SevenDayServerData.getSevenDayServerDataInstance().endTime;
		string dateString = string.Format(MyLocalization.getMessageByKey("YEARMONTHDAY",Language.chinese),serverBeginTime.Year,serverBeginTime.Month,serverBeginTime.Day)
			+ "--" + string.Format(MyLocalization.getMessageByKey("YEARMONTHDAY",Language.chinese),serverEndTime.Year,serverEndTime.Month,serverEndTime.Day);
		timeLabel.text = dateString;
	}
	void OnEnable()
	{
		ToolsUtil.userEvent("14" , "open_SevenDay_Activity", string.Empty, "0");
		instance = this;
		//增加玩家在线任务
		int onLineMinutes = (int)(DateTime.Now - GeneralUtil.onLineTimeForSevenDay).TotalMinutes;
		SevenDayMissionData.updateMessionProgress(0, onLineMinutes);
		GeneralUtil.onLineTimeForSevenDay = GeneralUtil.onLineTimeForSevenDay.AddMinutes(onLineMinutes);
		//增加玩家等级任务
		UserHelper tempuserHelper = new UserHelper();
		tempuserHelper.initUserMessage();
		// Progress key 0 receives the minute count and key 11 receives the player level, through
		// two different SevenDayMissionData calls.
		SevenDayMissionData.setMessionProgress(11,tempuserHelper.playerLevel);
		allSevenMissionList = SevenDayMissionData.getAllUserSevenDayMissionDataList();
		missionObj = Resources.Load("SevenDayMission/SevenDayTaskSlot") as GameObject;
		GeneralUtil.isButtonClick = true;
		SetSevenDayMission(SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber);
	}
	private void SetSevenDayMission(int day)
	{
		// Destroy is deferred, so childCount stays fixed during the loop and every old slot is
		// removed before the new ones are added.
		if(sevenMissionGrid.transform.childCount != 0)
		{
			for(int i = 0;i < sevenMissionGrid.transform.childCount;i++)
			{
				Destroy(sevenMissionGrid.transform.GetChild(i).gameObject);
			}
		}
		for(int i = 0 ; i < allSevenMissionList.Count ; i++)
		{
			if(allSevenMissionList[i].dayOrder == day)
			{
				missionClonObj = Instantiate(missionObj) as GameObject;
				missionClonObj.transform.parent = sevenMissionGrid.transform;
				missionClonObj.transform.localPosition = Vector3.zero;
				missionClonObj.transform.localScale = Vector3.one;
				missionClonObj.GetComponent<SevenDayMissionSlot>().SetSevenMissionData(allSevenMissionList[i]);
			}
		}
		// Re-enabling the grid lays out the new mission slots.
		sevenMissionGrid.enabled = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnClickCloseButton();
		}
	}
	public void SetSevenMIssionData()
	{
	}
	public void OnClickCloseButton()
	{
		gameObject.SetActive(false);
		GeneralUtil.isButtonClick = false;
	}
	/// <summary>
	/// The buttons map to 0-based dayOrder values: day one is 0 and day seven is 6.
	/// </summary>
	public void OnClickDayOneButton()
	{
		SetSevenDayMission(0);
	}
	public void OnClickDayTwoButton()
	{
		SetSevenDayMission(1);
	}
	public void OnClickDayThreeButton()
	{
		SetSevenDayMission(2);
	}
	public void OnClickDayFourButton()
	{
		SetSevenDayMission(3);
	}
	public void OnClickDayFiveButton()
	{
		SetSevenDayMission(4);
	}
	public void OnClickDaySixButton()
	{
		SetSevenDayMission(5);
	}
	public void OnClickDaySevenButton()
	{
		SetSevenDayMission(6);
	}
}
