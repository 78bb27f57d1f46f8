/*
 * Sets how one day tab looks from the states of that day's missions. Past days and the current day
 * are styled differently, using missionState 2 and 3. It runs on OnEnable and when a mission slot
 * reports a received reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenDaySlot : MonoBehaviour {
	public static SevenDaySlot instance;
	public UISprite redPoint;
	public GameObject blackObj;
	public GameObject yellowObj;
	public UISprite noFinishSprite;
	public int dayNum;
	public UISprite finishSprite;
	private bool isFinish;
	private List<SevenDayMissionData> allSevenMissionList = new List<SevenDayMissionData>();
	void OnEnable () {
		instance = this;
		UpdateSevenDayMissionState(dayNum);
	}
	public  void UpdateSevenDayMissionState(int day)
	{
		 allSevenMissionList = SevenDayMissionData.getAllUserSevenDayMissionDataList();
		int pastFinishCount = 0;
		for(int i = 0 ; i  < allSevenMissionList.Count;i++)
		{
			// Only days before the current progress day are handled here.
			if(allSevenMissionList[i].dayOrder == day && day < SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber)
			{
				// Any mission in state 2 on a past day shows the red point and yellow style and
				// stops the scan.
				if(allSevenMissionList[i].missionState == 2)
				{
					redPoint.gameObject.SetActive(true);
					yellowObj.SetActive(true);
					blackObj.SetActive(false);
					noFinishSprite.gameObject.SetActive(false);
					finishSprite.gameObject.SetActive(false);
					break;
				}
				redPoint.gameObject.SetActive(false);
				yellowObj.SetActive(false);
				blackObj.SetActive(true);
				// A mission not in state 3 shows the unfinished mark. The finished mark appears
				// only once three state-3 missions have been counted for the day.
				if(allSevenMissionList[i].missionState != 3)
				{
					noFinishSprite.gameObject.SetActive(true);
					finishSprite.gameObject.SetActive(false);
				}else{
					pastFinishCount = pastFinishCount + 1;
					if(pastFinishCount >=3)
					{
						noFinishSprite.gameObject.SetActive(false);
						finishSprite.gameObject.SetActive(true);
					}
				}
			}
		}
		// The current day always uses the yellow style. A state-2 mission shows the red point, and
		// the finished mark appears after three state-3 missions, for example states 3, 3, 3.
		if(day == SevenDayServerData.getSevenDayServerDataInstance().currentMissionProgressDayNumber)
		{
			int finishCount = 0;
			blackObj.SetActive(false);
			yellowObj.SetActive(true);
			noFinishSprite.gameObject.SetActive(false);
			for(int i = 0 ; i  < allSevenMissionList.Count;i++)
			{
				if(allSevenMissionList[i].dayOrder == day)
				{
					if(allSevenMissionList[i].missionState == 2)
					{
						redPoint.gameObject.SetActive(true);
						finishSprite.gameObject.SetActive(false);
						break;
					}
					else if(allSevenMissionList[i].missionState == 3)
					{
						finishCount = finishCount + 1;
					}
					redPoint.gameObject.SetActive(false);
					if(finishCount >= 3)
					{
						finishSprite.gameObject.SetActive(true);
					}
				}
			}
		}
	}
}
