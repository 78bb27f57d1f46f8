/*
 * Builds the daily-invitation list. Start loads the level list of type 1, clones one slot prefab
 * per entry under the grid and hands each slot its level. It then runs the new-player guide if one
 * is pending. A chosen level is stored through SetDayInvitedData, and the difficulty button opens
 * the level-ensure screen with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DayInviteDataManager : MonoBehaviour {
    public static DayInviteDataManager instance;
    public GameObject DayInviteListObj;
    public GameObject DayInviteDifficultObj;
    LevelData dayInviteLevelData;

    GameObject dayInviteObj;
    GameObject dayInviteObjClon;
    public UIGrid dayInviteGrid;
    public List<LevelData> DayInviteModeDataList = new List<LevelData>();
    
    int dayInviteType = 1;
	// Use this for initialization
	void Start () {
        instance = this;
        dayInviteObj = Resources.Load("GameModeSelect/YaoQingSaiSlot") as GameObject;
        DayInviteModeDataList = LevelDataHelper.getLevelDataList(dayInviteType, "CommonLevelDataTable");
        for (int i = 0; i < DayInviteModeDataList.Count; i++)
        {
            dayInviteObjClon = Instantiate(dayInviteObj) as GameObject;
            dayInviteObjClon.name = "YaoQingSaiSlot" + (i + 1);
            dayInviteObjClon.transform.parent = dayInviteGrid.transform;
            dayInviteObjClon.transform.localScale = Vector3.one;
            dayInviteObjClon.transform.localPosition = Vector3.zero;
            // Slot names count from 1, and the slot whose number equals needGuidDayInvaitationId
            // gets the lock effect.
            dayInviteObjClon.GetComponent<DayInviteSlot>().SetData(DayInviteModeDataList[i],DayilyInvitationUnlockControl.needGuidDayInvaitationId == (i+1));
            dayInviteObjClon.GetComponent<UIPlayTween>().tweenTarget = DayInviteDifficultObj;
        }
        // The grid is enabled only after every slot is parented, so its layout covers the full
        // set.
        dayInviteGrid.enabled = true;

        if(DayilyInvitationUnlockControl.needGuidDayInvaitationId != -1){
            NewPlayerGuideFunc.guidDailyInvitationGuide(DayilyInvitationUnlockControl.needGuidDayInvaitationId);
            // Reset to -1 so the guide runs only once.
            DayilyInvitationUnlockControl.needGuidDayInvaitationId = -1;
        }

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetDayInvitedData(LevelData _dayInviteLevelData)
    {
        dayInviteLevelData = _dayInviteLevelData;
    }

    public void OnClickDifficultButton()
    {

        GameModeSelectManager.instance.levelEnsureObj.SetActive(true);
        GameModeSelectManager.instance.ModeNum = 3;
        GameModeSelectManager.instance.gameModeObjs[2] = GameModeSelectManager.instance.levelEnsureObj;
        // Opens the ensure screen in mode 0 with the stored level, which stays null until
        // SetDayInvitedData runs.
        GameModeSelectManager.instance.levelEnsureObj.GetComponent<LevelEnsure>().SetEnsureData(0, dayInviteLevelData);
    }

    public void OnClickBackButton()
    {
        DayInviteListObj.SetActive(true);
    }
}
