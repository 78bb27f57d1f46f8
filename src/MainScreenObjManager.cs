/*
 * Sets up the main screen on load. The stored SceneOrder decides whether it stays on the car
 * screen or jumps straight to level selection, resuming the mode of the last played level. On the
 * car screen it refreshes the mission red point and opens the refit panel once when
 * GeneralUtil.isFailStrongCar is set. It may also show a daily-invitation unlock notice.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainScreenObjManager : MonoBehaviour
{
	public static MainScreenObjManager instance;
	public GameObject selectCarObj;
	public GameObject gameLevelSelectObj;
	public GameObject carsObj;
	public GameObject carBarn;
	public int sceneOrder;
	public UISprite missionRedSprite;
	List<MissionData> missionDataList;
	void Start ()
	{
		instance = this;
		Time.timeScale=1;
		int _details = PlayerPrefs.GetInt ("SceneOrder", 0);
		// A nonzero SceneOrder leaves sceneOrder at its inspector value when there is no last
		// level data or the new-player guide is showing.
		if (_details == 0) {
			sceneOrder = 0;
		} else if (LevelEnsure.levelData != null && !NewPlayerGuideFunc.isGuideViewShow()) {
			selectCarObj.SetActive (false);
			carsObj.SetActive (false);
			carBarn.SetActive (false);
			gameLevelSelectObj.SetActive (true);
			sceneOrder = 1;
			// LevelType 0 reopens the career confirm panel, 1 the coin challenge and 2 the world
			// championship. Each branch is skipped when GameModeSelectManager has no instance.
			switch (LevelEnsure.levelData.LevelType) {
			case 0:
				if (GameModeSelectManager.instance != null) {
					List<LevelData> levelDataList = LevelDataHelper.getLevelDataList (0, "CommonLevelDataTable");
					// Career continues with the level after the one last played, indexed by id +
					// 1; after the final level it stays on the final level.
					LevelData loadLevelData = levelDataList [Mathf.Min (LevelEnsure.levelData.id + 1, levelDataList.Count - 1)];
					GameModeSelectManager.instance.isCareer = true;
					GameModeSelectManager.instance.levelEnsureObj.SetActive (true);
					GameModeSelectManager.instance.ModeNum = 2;
					// The mode list is set to two entries, career and then the confirm panel,
					// before the confirm panel is filled.
					GameModeSelectManager.instance.gameModeObjs [1] = GameModeSelectManager.instance.levelEnsureObj;
					GameModeSelectManager.instance.gameModeObjs [0] = GameModeSelectManager.instance.careerObj;
					GameModeSelectManager.instance.levelEnsureObj.GetComponent<LevelEnsure> ().SetEnsureData (GameMode.Career, loadLevelData);
				}
				break;
			case 1:
				if (GameModeSelectManager.instance != null) {
					GameModeSelectManager.instance.OnClickCoinChallengeButton ();
				}
				break;
			case 2:
				if (GameModeSelectManager.instance != null) {
					GameModeSelectManager.instance.OnClickWorldChampionButton ();
				}
				break;
			}
		}
		if (sceneOrder == 0) {
			UpdateMissionRedPoint ();
			if (GeneralUtil.isFailStrongCar) {
				if (MainScreenTopButtonManager.instance != null) {
					MainScreenTopButtonManager.instance.OnClickRifitButton ();
				}
				// Cleared after use so the refit panel opens only once per setting of the flag.
				GeneralUtil.isFailStrongCar = false;
			}
		}
		if (DayilyInvitationUnlockControl.needGuidDayInvaitationId != -1 && instance.sceneOrder==0) {
			GeneralUtil.GeneralButtonClickNotice (
				MyLocalization.getMessageByKey ("UNLOCK_DAYILYINVITATION_PASSNOTICE" + DayilyInvitationUnlockControl.needGuidDayInvaitationId,Language.chinese), 
				"DayilyInvitationUnLockGuideButton");
		}
	}

	public void UpdateMissionRedPoint ()
	{
		missionDataList = MissionHelper.getMissionDataList ();
		// Covers missions of every type. The first DONE mission keeps the point lit, and an empty
		// list leaves it unchanged.
		for (int i=0; i<missionDataList.Count; i++) {
			if (missionDataList [i].missionState == GeneralData.STATE_DONE) {
				missionRedSprite.gameObject.SetActive (true);
				break;
			} else {
				missionRedSprite.gameObject.SetActive (false);
			}
		}
	}
}
