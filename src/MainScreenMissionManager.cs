/*
 * Drives the mission dialog. Each time it is enabled it reports the minutes spent online since the
 * last enable to MissionHelper, reloads the mission list and opens the daily tab. A tab handler
 * clears the grid and rebuilds slots for one mission type, with claimable missions first,
 * in-progress ones next and finished ones last. UpdateMissionStateRedSprite lights a marker on a
 * tab when a mission of that type can be claimed. MainScreenMissionSlot calls it back through the
 * static instance after a reward is taken. Closing the dialog hides it, refreshes the main-screen
 * red point and restores the effect camera hidden on enable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainScreenMissionManager : DialogParent
{
	public static MainScreenMissionManager instance;
	List<MissionData> missionDataList;
	GameObject missionSlot;
	GameObject missionSlotClon;
	public UIGrid missionGrid;
	public UISprite[] getRewardSprite;
	public UIToggle missionDayToggle;
	public UIToggle achievementToggle;
	public UIToggle activeToggle;
	void OnEnable ()
	{
		base.OnEnable ();
		int[] par = new int[1] {
			0
		};
		// The time elapsed since the stored timestamp (for example 12.5 minutes) is passed as the
		// single parameter for mission attribute 0. The timestamp is reset right after, so the
		// next enable counts only new minutes.
		TimeSpan onLine = DateTime.Now - GeneralUtil.onLineTimeForMission;
		float[] getParams = new float[1] { (float)onLine.TotalMinutes };
		MissionHelper.UpdateMissionDataByMissionAttribute (par,getParams);
		GeneralUtil.onLineTimeForMission = DateTime.Now;
		// Reloaded after the update so the list that feeds the tab markers reflects the new
		// progress.
		missionDataList = MissionHelper.getMissionDataList ();
		OnClickDayMission ();
		UpdateMissionStateRedSprite ();
		if (MainScreenTopButtonManager.instance!=null && 
			MainScreenTopButtonManager.instance.effectCamera!=null) {
			MainScreenTopButtonManager.instance.effectCamera.SetActive(false);
		}
	}

	void Start ()
	{
		// Set only in Start, so MainScreenMissionSlot.OnClickGetMissionButton relies on this
		// object having started before any reward is claimed.
		instance = this;
	}
	
	public void UpdateMissionStateRedSprite ()
	{
		// Each loop stops at the first claimable mission of its type and leaves that tab's marker
		// on. If the type has no missions at all, the marker keeps its previous state.
		for (int i=0; i<missionDataList.Count; i++) {
			if (missionDataList [i].missionType == GeneralData.MISSION_TYPE_DAY) {
				if (missionDataList [i].missionState == GeneralData.STATE_DONE) {
					getRewardSprite [0].gameObject.SetActive (true);
					break;
				} else {
					getRewardSprite [0].gameObject.SetActive (false);
				}
			}
		}
		for (int i=0; i<missionDataList.Count; i++) {
			if (missionDataList [i].missionType == GeneralData.MISSION_TYPE_ACHIEVEMENT) {
				if (missionDataList [i].missionState == GeneralData.STATE_DONE) {
					getRewardSprite [1].gameObject.SetActive (true);
					break;
				} else {
					getRewardSprite [1].gameObject.SetActive (false);
				}
			}
		}
	}
	
	void LoadMissionPrefab (int _missionType)
	{
		missionDataList = MissionHelper.getMissionDataList ();
		foreach (MissionData missiondata in missionDataList) {
			ToolsUtil.debugLog ("@#$  MainScreenMissionManager missiondata=" + missiondata.ToString ());
		}
		
		if (missionSlot == null) {
			missionSlot = Resources.Load ("MainScreenPrefabs/MainScreenMissionPrefab/MissionPrefab") as GameObject;
		}
		List<MissionData> doingMissionList = new List<MissionData> ();
		List<MissionData> stopMissionList = new List<MissionData> ();
		// Missions in any state other than DOING or FINSH, such as DONE, are placed at once. The
		// deferred lists then add in-progress missions and finished missions after them.
		for (int i=0; i<missionDataList.Count; i++) {
			if (missionDataList [i].missionType == _missionType) {
				if (missionDataList [i].missionState == GeneralData.STATE_DOING) {
					doingMissionList.Add (missionDataList [i]);
					continue;
				} 
				if (missionDataList [i].missionState == GeneralData.STATE_FINSH) {
					stopMissionList.Add (missionDataList [i]);
					continue;
				}
				missionSlotClon = Instantiate (missionSlot)as GameObject;
				missionSlotClon.transform.parent = missionGrid.transform;
				missionSlotClon.transform.localScale = Vector3.one;
				missionSlotClon.transform.localPosition = Vector3.zero;
				missionSlotClon.GetComponent<MainScreenMissionSlot> ().SetData (missionDataList [i]);
				missionGrid.enabled = true;
			}
		}
		for (int i=0; i<doingMissionList.Count; i++) {
			missionSlotClon = Instantiate (missionSlot)as GameObject;
			missionSlotClon.transform.parent = missionGrid.transform;
			missionSlotClon.transform.localScale = Vector3.one;
			missionSlotClon.transform.localPosition = Vector3.zero;
			missionSlotClon.GetComponent<MainScreenMissionSlot> ().SetData (doingMissionList [i]);
			missionGrid.enabled = true;
		}
		for (int i=0; i<stopMissionList.Count; i++) {
			missionSlotClon = Instantiate (missionSlot)as GameObject;
			missionSlotClon.transform.parent = missionGrid.transform;
			missionSlotClon.transform.localScale = Vector3.one;
			missionSlotClon.transform.localPosition = Vector3.zero;
			missionSlotClon.GetComponent<MainScreenMissionSlot> ().SetData (stopMissionList [i]);
			missionGrid.enabled = true;
		}
	}
	
	void Update ()
	{
		// Only the dialog whose level equals GeneralUtil.dialog_Level reacts, so a key press
		// closes just the dialog at the current level.
		if (DataBaseConnectionControl.isPhyicsKeyDown () && currentDialog_Level == GeneralUtil.dialog_Level) {
				OnClickCloseButton ();
		}
	}
	
	void DestroyAllMissionPrefab ()
	{
		// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
		// runs and every current child gets removed.
		for (int i=0; i<missionGrid.transform.childCount; i++) {
			Destroy (missionGrid.GetChild (i).gameObject);
		}
	}
	
	public void OnClickDayMission ()
	{
		missionDayToggle.value = true;
		DestroyAllMissionPrefab ();
		LoadMissionPrefab (GeneralData.MISSION_TYPE_DAY);
	}
	
	public void OnClickAchieveMission ()
	{
		DestroyAllMissionPrefab ();
		LoadMissionPrefab (GeneralData.MISSION_TYPE_ACHIEVEMENT);
	}
	
	public void OnClickActiveMission ()
	{
		DestroyAllMissionPrefab ();
		LoadMissionPrefab (GeneralData.MISSION_TYPE_ACTIVE);
	}
	
	public void OnClickCloseButton ()
	{
		this.gameObject.SetActive (false);
		MainScreenObjManager.instance.UpdateMissionRedPoint();
		if (MainScreenTopButtonManager.instance.effectCamera != null) {
			MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
		}
	}
}
