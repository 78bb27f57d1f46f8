/*
 * Shows one seven-day mission: description, progress text, a state marker and one
 * SevenDayRewardSlot per reward. OnClickGetButton grants each reward by type id, marks the mission
 * received, opens the reward popup and refreshes the tab for this mission's day. missionRewardNum
 * and missionRewardTypeID are read as parallel arrays indexed together.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenDayMissionSlot : MonoBehaviour {
	public int dayNum;
	public UILabel missionDescript;
	public UILabel missionLength;
	public UIGrid rewardGrid;
	private SevenDayMissionData sevenDayMissionData;
	public GameObject[] missionStateObj;
	GameObject sevenRewardObj;
	GameObject sevenRewardClonOj;
	// Use this for initialization
	void Start () {
	
	}
	private void CloseAllMissionStateObj()
	{
		for(int i = 0 ; i < missionStateObj.Length; i++)
		{
			missionStateObj[i].SetActive(false);
		}
	}
	public void SetSevenMissionData(SevenDayMissionData _sevenDayMissionData)
	{
		if(sevenRewardObj == null)
		{
			sevenRewardObj = Resources.Load("SevenDayMission/SevenReward") as GameObject;
		}
		sevenDayMissionData = _sevenDayMissionData;
		// missionDescript is used as a format string, with the target count filling {0}.
		missionDescript.text = string.Format(sevenDayMissionData.missionDescript,sevenDayMissionData.targetMissionNum);
		// For example, 3 done out of 5 shows "3/5".
		missionLength.text = sevenDayMissionData.missionCompleteNum + "/" + sevenDayMissionData.targetMissionNum;
		CloseAllMissionStateObj();
		// missionState indexes missionStateObj directly; index 3 is the marker set after the
		// reward is received.
		missionStateObj[sevenDayMissionData.missionState].SetActive(true);
		for(int i = 0 ;i < sevenDayMissionData.missionRewardNum.Length; i++)
		{
			sevenRewardClonOj = Instantiate(sevenRewardObj) as GameObject;
			sevenRewardClonOj.transform.parent = rewardGrid.transform;
			sevenRewardClonOj.transform.localPosition = Vector3.zero;
			sevenRewardClonOj.transform.localScale = Vector3.one;
			sevenRewardClonOj.GetComponent<SevenDayRewardSlot>().SetSevenDayRewardSlotData(sevenDayMissionData.missionRewardNum[i],sevenDayMissionData.missionRewardTypeID[i]);
		}
		rewardGrid.enabled = true;
	}
	public void OnClickGetButton()
	{
		List<ExchangeDataMessage> exchangeDataMessageList = new List<ExchangeDataMessage>();
		ToolsUtil.userEvent("14" , "take_SevenDay_Reward",  "dayOrder_" + sevenDayMissionData.dayOrder + "_misssionId_"+ sevenDayMissionData.id, "0");
		for(int i = 0 ; i < sevenDayMissionData.missionRewardNum.Length; i++)
		{
			// 100003 adds coins, 100002 adds diamonds, and any other id is checked against parts,
			// components and owned cars.
			switch(sevenDayMissionData.missionRewardTypeID[i])
			{
			case 100003:
				MainScreenTopDataManager.instance.UpDateCoinLabel(sevenDayMissionData.missionRewardNum[i],true);
				exchangeDataMessageList.Add(new ExchangeDataMessage(1,MyLocalization.getMessageByKey("REWARDGOLD",Language.chinese) + sevenDayMissionData.missionRewardNum[i],sevenDayMissionData.missionRewardTypeID[i]));
				break;
			case 100002:
				MainScreenTopDataManager.instance.UpDateDiamonLabel(sevenDayMissionData.missionRewardNum[i],0);
				exchangeDataMessageList.Add(new ExchangeDataMessage(0,MyLocalization.getMessageByKey("REWARDDIAMON",Language.chinese) + sevenDayMissionData.missionRewardNum[i],sevenDayMissionData.missionRewardTypeID[i]));
				break;
			default:
				PartData partDataTemp = PartData.getBasePartDataById(sevenDayMissionData.missionRewardTypeID[i]);
				ComponentData componentDataTemp = ComponentData.getBaseComponentDataById(sevenDayMissionData.missionRewardTypeID[i]);
				List<UserCarData> userCarDataList = UserCarData.getUserCarDataList();
				UserCarData userCarData = null;
				UserHelper userInfoData = new UserHelper();
				userInfoData.initUserMessage();
				for(int j = 0 ; j < userCarDataList.Count ; j++)
				{
					// The loop does not stop at a match, so the last car with this baseId is used.
					if(userCarDataList[j].baseId == sevenDayMissionData.missionRewardTypeID[i])
					{
						userCarData = userCarDataList[j];
					}
				}
				if(userCarData != null)
				{
					// A car that is already unlocked becomes 200000 coins and adds no popup entry.
					// A locked car is unlocked and saved, and the car selection view is refreshed
					// when sceneOrder is 0.
					if(!userCarData.isLocked)
					{
						userInfoData.goldNumber = userInfoData.goldNumber + 200000;
						MainScreenTopDataManager.instance.UpDateCoinLabel(200000,true);
					}else{
						userCarData.isLocked = false;
						userCarData.saveUserCarDataMessage();
						if(MainScreenObjManager.instance.sceneOrder == 0)
						{
							MainScreenSelectCar.instance.SetCarIsLock();
						}
						exchangeDataMessageList.Add(new ExchangeDataMessage(2,userCarData.getCarDataMessage().carShowName + "x" + sevenDayMissionData.missionRewardNum[i],userCarData.baseId));
					}
				}
				// One id can match more than one table, and each match grants its reward and adds
				// a popup entry.
				if (partDataTemp != null)
				{
					PartData.addPartDataMessage(partDataTemp,sevenDayMissionData.missionRewardNum[i],true);
					exchangeDataMessageList.Add(new ExchangeDataMessage(5,partDataTemp.partName +  "x" + sevenDayMissionData.missionRewardNum[i],partDataTemp.baseId));
				}
				if(componentDataTemp != null)
				{
					ComponentData.addComponentMessage(componentDataTemp,sevenDayMissionData.missionRewardNum[i],true);
					exchangeDataMessageList.Add(new ExchangeDataMessage(4,componentDataTemp.componentName + "x" + sevenDayMissionData.missionRewardNum[i],componentDataTemp.baseId));
				}
				break;
			}
		}
		CloseAllMissionStateObj();
		// After setReceiveState, only the received marker (index 3) is shown.
		sevenDayMissionData.setReceiveState();
		missionStateObj[3].SetActive(true);
		// Popup type 1 selects the second title sprite in PreferManager, and closing it skips the
		// equipment notice.
		GeneralUtil.PreferFrame(exchangeDataMessageList,1);
		// The tab of this mission's day is updated, not the last tab enabled.
		foreach (SevenDaySlot daySlot in SevenDayManager.instance.sevenDayGrid.GetComponentsInChildren<SevenDaySlot>()) {
			if (daySlot.dayNum == sevenDayMissionData.dayOrder) {
				daySlot.UpdateSevenDayMissionState(daySlot.dayNum);
			}
		}
	}
}
