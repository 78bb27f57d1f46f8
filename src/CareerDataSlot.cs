/*
 * Shows one level on a career chapter page and handles taps on it. CareerDataList calls SetData
 * with a level entry and a mode, and the slot stores both the normal and expert states so the page
 * can draw its path from them. SetData then switches the lock, passed, passing and boss visuals. A
 * tap on an open level moves to the level-ensure screen through GameModeSelectManager. A tap on a
 * locked level opens an unlock notice, which receives this slot's path and the name of PayResult.
 * PayResult applies a successful result to the static lists on CareerDataManager and repaints
 * every chapter.
 */
using UnityEngine;
using System.Collections.Generic;

public class CareerDataSlot : MonoBehaviour
{
    public static CareerDataSlot instance;
    public int LevelChapter = 0;

    /// <summary>
    /// State 0 shows lockObj, 1 passedObj and 2 passingObj; LevelState drives normal mode and
    /// levelExpertState drives expert mode.
    /// </summary>
    public int LevelState = 0;
    public int levelExpertState = 0;

    int mode = 0;

    bool isBoss = false;

    public GameObject lockObj;
    public GameObject passedObj;
    public GameObject passingObj;
    public GameObject blueBossObj;

    public GameObject noEffectBossObj;
    public GameObject effectBossObj;

    LevelData _careerData;

    GameObject unlockLevelParticle;

    /// <summary>
    /// The unlock effect this slot last spawned; in normal mode it is destroyed when the slot
    /// repaints as state 0 or 1.
    /// </summary>
    GameObject objEffect;
    GameObject obj;
    /// <summary>
    /// Set by PayResult: true when the whole chapter is bought, false for a single level.
    /// </summary>
    bool isChapter;

    List<LevelData> careerModeDataList = new List<LevelData>();
    List<LevelData> careerExpertDataList = new List<LevelData>();

	public void OnEnable ()
	{

    }

    void Start(){

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Turns off the four state visuals; effectBossObj, noEffectBossObj and objEffect are left as
    /// they are.
    /// </summary>
    void CloseAllLevelStateObj(){
        lockObj.SetActive(false);
        passedObj.SetActive(false);
        passingObj.SetActive(false);
        blueBossObj.SetActive(false);
    }

    public void SetData(int chapterNum, int _mode, LevelData Data)
    {
        // Both states are stored whatever the mode, since CareerDataList reads either one when
        // drawing the path.
        _careerData = Data;
        mode = _mode;
        isBoss = _careerData.isBoss;
        LevelState = _careerData.LevelState;
        levelExpertState = _careerData.ExpertLevelState;
        LevelChapter = chapterNum;

        if(mode == 0){
            // An open boss level shows the boss visual, with the effect variant while its state is
            // 2; a locked boss falls through to the lock case below.
            if (isBoss && LevelState != 0)
            {
                CloseAllLevelStateObj();
                blueBossObj.SetActive(true);
                if (LevelState == 2)
                {
                    effectBossObj.SetActive(true);
                    noEffectBossObj.SetActive(false);
                }
                else
                {
                    effectBossObj.SetActive(false);
                    noEffectBossObj.SetActive(true);
                }
            }
            else
            {
                switch (LevelState)
                {
                    case 0:
                        CloseAllLevelStateObj();
                        lockObj.SetActive(true);
                        Destroy(objEffect);
                        break;
                    case 1:
                        CloseAllLevelStateObj();
                        passedObj.SetActive(true);
                        Destroy(objEffect);
                        break;
                    case 2:
                        CloseAllLevelStateObj();
                        passingObj.SetActive(true);
                        // The effect lives under the parent CareerDataList's effectObj, which is
                        // emptied first, so that container holds only the newest unlock effect;
                        // the slot must sit directly under a CareerDataList.
                        Transform obj = this.transform.parent.GetComponent<CareerDataList>().effectObj.transform;
                        for (int i = 0; i < obj.childCount; i++)
                        {
                            Destroy(obj.GetChild(i).gameObject);
                        }
                        // The prefab is loaded on first need and then cached per slot.
                        if (unlockLevelParticle == null)
                        {
                            unlockLevelParticle = Resources.Load("Effect/UnLockLevelEffect") as GameObject;
                        }
                        objEffect = Instantiate(unlockLevelParticle);
                        objEffect.transform.parent = obj;
                        // The effect takes the slot's local x and y and a fixed z of 26.
                        objEffect.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 26);
                        break;

                    default:
                        break;
                }
            }
        }
        else if(mode == 1){
            ToolsUtil.debugLog("levelExpertState =" + levelExpertState);
            // In expert mode an open boss level clears every visual and shows none; the unlock
            // effect is not touched in this mode.
            if (isBoss && levelExpertState != 0)
            {
                CloseAllLevelStateObj();
            }
            else
            {
                switch (levelExpertState)
                {
                    case 0:
                        CloseAllLevelStateObj();
                        lockObj.SetActive(true);
                        break;
                    case 1:
                        CloseAllLevelStateObj();
                        passedObj.SetActive(true);
                        break;
                    case 2:
                        CloseAllLevelStateObj();
                        passingObj.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    
    public void OnClickSlot()
    {
        if(mode == 0){
            if (LevelState != 0)
            {
                PlayerPrefs.SetFloat("MapLevel", 1);
                GameModeSelectManager.instance.careerObj.SetActive(false);
                GameModeSelectManager.instance.levelEnsureObj.SetActive(true);
                // gameModeObjs holds the career screen at 0 and the ensure screen at 1.
                GameModeSelectManager.instance.ModeNum = 2;
                GameModeSelectManager.instance.gameModeObjs[1] = GameModeSelectManager.instance.levelEnsureObj;
                GameModeSelectManager.instance.gameModeObjs[0] = GameModeSelectManager.instance.careerObj;
                GameModeSelectManager.instance.levelEnsureObj.GetComponent<LevelEnsure>().SetEnsureData(mode, _careerData);
                // The panel's position and spring target are saved on the manager before the panel
                // is moved to y = 1000.
                CareerDataManager.instance.careerPanelPos = CareerDataManager.instance.careerPanel.transform.localPosition;
                CareerDataManager.instance.careerPanelPos = new Vector3(CareerDataManager.instance.careerPanelPos.x,
                                                                            CareerDataManager.instance.careerPanelPos.y,
																		CareerDataManager.instance.careerPanelPos.z);
                Vector3 trg = CareerDataManager.instance.careerPanel.GetComponent<SpringPanel>().target;
                CareerDataManager.instance.careerPanelTargetPos = new Vector3(trg.x, trg.y, trg.z);
                CareerDataManager.instance.careerPanel.transform.localPosition = new Vector3(0, 1000, 0);
            }
            else
            {
                obj = GeneralUtil.GeneralNoticeButton();
                // The notice gets the level, the mode, this slot's path as parent name slash slot
                // name, and "PayResult", the name of the method below.
                obj.GetComponent<GeneralManager>().SetUnLockLevelData(_careerData, 0, mode, this.gameObject.transform.parent.name + "/" + this.gameObject.name,"PayResult");
            }

        }
       else if(mode == 1){
			// Expert mode makes the same screen switch but neither saves nor moves the career
			// panel.
			if(levelExpertState != 0)
			{
				PlayerPrefs.SetFloat("MapLevel",1);
                GameModeSelectManager.instance.ModeNum = 2;
                GameModeSelectManager.instance.careerObj.SetActive(false);
                GameModeSelectManager.instance.levelEnsureObj.SetActive(true);
				GameModeSelectManager.instance.ModeNum = 2;
                GameModeSelectManager.instance.gameModeObjs[1] = GameModeSelectManager.instance.levelEnsureObj;
                GameModeSelectManager.instance.gameModeObjs[0] = GameModeSelectManager.instance.careerObj;
				GameModeSelectManager.instance.levelEnsureObj.GetComponent<LevelEnsure>().SetEnsureData(mode, _careerData);
			}
			else
			{
				obj = GeneralUtil.GeneralNoticeButton();
				obj.GetComponent<GeneralManager>().SetUnLockLevelData(_careerData, 0, mode, this.gameObject.transform.parent.name + "/" + this.gameObject.name,"PayResult");
			}
        }
    }

    public void PayResult(string _code)
    {
        // Lists are reference types, so edits below change the very lists the chapter pages were
        // given.
        careerModeDataList = CareerDataManager.careerModeDataList;
        careerExpertDataList = CareerDataManager.careerExpertDataList;
        switch (mode)
        {
            case 0:
                // A level is bought on its own when the one before it is open; otherwise the whole
                // chapter is. For chapter 2 with levelSmallNum 3, index 8 is checked, just before
                // this level's index 9.
                if (careerModeDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum - 1].LevelState != 0)
                {
                    isChapter = false;
                }
                else
                {
                    isChapter = true;
                }
                break;
            case 1:
                // Expert mode adds a guard: the first level overall, index 0, has no previous
                // entry and counts as a chapter buy.
                if ((LevelChapter - 1) * 6 + _careerData.levelSmallNum > 0 && careerExpertDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum - 1].ExpertLevelState != 0)
                {
                    isChapter = false;
                }
                else
                {
                    isChapter = true;
                }
                break;
            default:
                break;
        }


        // Only a result whose first '|'-separated field is "0" changes anything; any other result
        // leaves the data as it was.
        string[] results = _code.Split('|');
        if (results[0].Equals("0"))
        {
            if (mode.Equals(0))
            {
                if(isChapter){
                    // LevelChapter * 6 is the first entry of the next chapter, e.g. 12 after
                    // chapter 2.
                    if (LevelChapter * 6 < careerModeDataList.Count)
                    {
                        // Buying a chapter unlocks it and moves the stored chapter on; the last
                        // chapter has no next entry, so null is passed.
                        LevelDataHelper.updateLevelChapterState(LevelChapter, careerModeDataList[LevelChapter * 6], mode, 1);
                        int chapter = LevelChapter + 1;
                        PlayerPrefs.SetInt("LevelChapter", chapter);
                    }
                    else
                    {
                        LevelDataHelper.updateLevelChapterState(LevelChapter, null, mode, 1);
                        PlayerPrefs.SetInt("LevelChapter", LevelChapter);
                    }
                }
                else{
                    // A single buy marks the level before this one passed and this one current.
                    careerModeDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum - 1].LevelState = 1;
                    careerModeDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum - 1].updateDataMessage();
                    careerModeDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum].LevelState = 2;
                    careerModeDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum].updateDataMessage();
                    PlayerPrefs.SetInt("LevelChapter", LevelChapter);
                }
            }
            else if(mode == 1){
                if (isChapter)
                {
                    // Expert chapter buys leave the stored LevelChapter unchanged.
                    if (LevelChapter * 6 < careerExpertDataList.Count)
                    {
						LevelDataHelper.updateLevelChapterState(LevelChapter, careerExpertDataList[LevelChapter * 6], mode, 1);
					}
                    else
                    {
						LevelDataHelper.updateLevelChapterState(LevelChapter, null, mode, 1);
                    }
                }
                else
                {
					careerExpertDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum - 1].ExpertLevelState = 1;
					careerExpertDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum - 1].updateDataMessage();
					careerExpertDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum].ExpertLevelState = 2;
                    careerExpertDataList[(LevelChapter - 1) * 6 + _careerData.levelSmallNum].updateDataMessage();
                }
            }
			// Every page is switched on before the repaint, and SetListData then hides again each
			// page whose unlock rule still fails.
			for(int i = 0; i < CareerDataManager.instance.careerGrid.transform.childCount; i++){
				CareerDataManager.instance.careerGrid.transform.GetChild(i).gameObject.SetActive(true);
			}
            CareerDataManager.instance.SetAllLevelMessage();
        }
    }
}
