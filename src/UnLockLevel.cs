/*
 * Lets the player pay diamonds to unlock either one career level or a whole chapter. SetData must
 * run first: it reads the shared level lists, chooses a single-level or chapter unlock from the
 * clicked level's state, and sets the price text. OnEnsureButton starts a purchase that reports
 * back through PayResult. On success, PayResult writes the new level states, refreshes the level
 * grid and hides the panel. Mode 0 and mode 1 use separate state fields and prices.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnLockLevel : MonoBehaviour 
{
    public UILabel descriptLabel;
    public UIGrid careerGrid;

    private LevelData careerData;

    /// <summary>
    /// Chapter of the level passed to SetData; the lists store six levels per chapter.
    /// </summary>
    private int chapter;
    private int mode;

    /// <summary>
    /// True for a whole-chapter unlock and false for a single level; set in SetData and read by
    /// PayResult and OnEnsureButton.
    /// </summary>
    private bool isChapter;

    List<LevelData> careerModeDataList = new List<LevelData>();
    List<LevelData> careerExpertDataList = new List<LevelData>();

    GameObject obj;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetData(LevelData _careerData,int _levelType,int _mode)
    {
        careerData = _careerData;
        chapter = careerData.LevelChapter;
        mode = _mode;
        careerModeDataList = CareerDataManager.careerModeDataList;
        careerExpertDataList = CareerDataManager.careerExpertDataList;
        switch (mode)
        {
            case 0:
                // Index of the level in the flat list: chapter 2, level 3 gives (2-1)*6+3-1 = 8. A
                // nonzero state offers a single-level unlock; zero offers the chapter unlock.
                if (careerModeDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].LevelState != 0)
                {
                    descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKNOWLEVEL", Language.chinese), 50, "钻石");
                    isChapter = false;
                }
                else
                {
                    descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKCHAPTERLEVEL", Language.chinese), 200, "钻石");
                    isChapter = true;
                }
                break;
            case 1:
                if (careerModeDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].ExpertLevelState != 0)
                {
                    descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKNOWLEVEL", Language.chinese), 2, "钻石");
                    isChapter = false;
                }
                else
                {
                    descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKCHAPTERLEVEL", Language.chinese), 10, "钻石");
                    isChapter = true;
                }
                break;
        }
    }

    public void PayResult(string _code)
    {
        // The result string is split on '|', and only a first field of "0" counts as success; any
        // other result leaves the data and the panel unchanged.
        string[] result = _code.Split('|');
        if (result[0].Equals("0"))
        {
            if (mode == 0)
            {
                if (isChapter)
                {
                    // Except for chapter 10, this passes careerModeDataList[chapter * 6], the
                    // first level of the following chapter (chapter 2 gives index 12); chapter 10
                    // passes null.
                    if (chapter != 10)
                        LevelDataHelper.updateLevelChapterState(chapter, careerModeDataList[chapter * 6], mode, 1);
                    else
                        LevelDataHelper.updateLevelChapterState(chapter, null, mode, 1);
                }
                else
                {
                    // Sets this level to state 1 and the one after it to state 2, saving each. For
                    // the sixth level of a chapter, the next index is c*6, the first level of the
                    // following chapter.
                    careerModeDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].LevelState = 1;
                    careerModeDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].updateDataMessage();
                    careerModeDataList[(chapter - 1) * 6 + careerData.levelSmallNum].LevelState = 2;
                    careerModeDataList[(chapter - 1) * 6 + careerData.levelSmallNum].updateDataMessage();
                }
            }
            else if (mode == 1)
            {
                if (isChapter)
                {
                    // Here the entry passed is careerExpertDataList[chapter * 6 - 1] (chapter 2
                    // gives index 11), and chapter 10 again passes null.
                    if (chapter != 10)
                        LevelDataHelper.updateLevelChapterState(chapter, careerExpertDataList[chapter * 6 - 1], mode, 1);
                    else
                        LevelDataHelper.updateLevelChapterState(chapter, null, mode, 1);
                }
                else
                {
                    careerExpertDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].ExpertLevelState = 1;
                    careerExpertDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].updateDataMessage();
                    careerExpertDataList[(chapter - 1) * 6 + careerData.levelSmallNum].ExpertLevelState = 2;
                    careerExpertDataList[(chapter - 1) * 6 + careerData.levelSmallNum].updateDataMessage();
                }
            }
            // Reactivates every row in the level grid before the level messages are refreshed from
            // the updated data.
            for (int i = 0; i < careerGrid.transform.childCount; i++)
            {
                careerGrid.transform.GetChild(i).gameObject.SetActive(true);            
            }
            CareerDataManager.instance.SetAllLevelMessage();
            this.gameObject.SetActive(false);
        }
    }

    public void OnEnsureButton()
    {
        if (mode == 0)
        {
            if (isChapter)
            {
                // Mode 0 checks the diamond balance locally and lowers the diamond label by the
                // price right after requesting the purchase; mode 1 does neither.
                if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= 200)
                {
                    // This object's name and "PayResult" are passed to the purchase call as the
                    // place to send its result.
                    ToolsUtil.Buy("UNLOCKCHAPTERLEVEL", 200, gameObject.name, "PayResult");
                    MainScreenTopDataManager.instance.UpDateDiamonLabel(-200, 0);
                }
                else
                {
                    // With too few diamonds, the shortage notice appears only when
                    // ToolsUtil.isPopup is set; otherwise nothing happens.
                    if (ToolsUtil.isPopup)
                    {
                        GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHDIAMON", Language.chinese), false);
                    }
                }
            }
            else
            {
                if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= 50)
                {
                    ToolsUtil.Buy("UNLOCKNOWLEVEL", 50, gameObject.name, "PayResult");
                    MainScreenTopDataManager.instance.UpDateDiamonLabel(-50, 0);
                }
                else
                {
                    if (ToolsUtil.isPopup)
                    {
                        GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHDIAMON", Language.chinese), false);
                    }
                }
            }
        }
        else if(mode == 1)
        {
            if (isChapter)
            {
                ToolsUtil.Buy("UNLOCKCHAPTERLEVEL", 10, gameObject.name, "PayResult");
            }
            else
            {
                ToolsUtil.Buy("UNLOCKNOWLEVEL", 2, gameObject.name, "PayResult");
            }
        }
    }

    public void OnCloseButton()
    {
        this.gameObject.SetActive(false);
    }
}
