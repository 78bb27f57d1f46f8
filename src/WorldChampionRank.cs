/*
 * A rank dialog that, each time it is enabled, pulls the ranking list and rebuilds one slot row
 * per entry. It also shows the player's own place, points and the activity date range. While shown
 * it holds GeneralUtil.isButtonClick true, and closing by button or physical key clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldChampionRank : DialogParent {

    public UIGrid rankGrid;
    private GameObject rankPrefab;
    private GameObject rankSlot;
    public UILabel activityTimeLabel;
    public UILabel myRank, myPoint;
    List<RankingData> worldRankDataList = new List<RankingData>();

    void OnEnable()
    {
        GeneralUtil.isButtonClick = true;
        worldRankDataList = ChampionShipsSeverData.getRankingDataList();
        SetRankMessageResoult();
    }

    public void SetRankMessageResoult()
    {
        // Places above 100 show as ">100"; places of 100 and below show the number.
        if (RankingData.myplace > 100)
        {
            myRank.text = ">100";
        }
        else
        {
            myRank.text = RankingData.myplace.ToString();
        }
        myPoint.text = RankingData.mytotalpoint.ToString();
        DateTime beginTime = RankingData.beginTime;
        DateTime endTime = RankingData.endTime;
        string activityTimeContent = string.Format(MyLocalization.getMessageByKey("YEARMONTHDAY", Language.chinese), beginTime.Year, beginTime.Month, beginTime.Day) + "--" + string.Format(MyLocalization.getMessageByKey("YEARMONTHDAY", Language.chinese), endTime.Year, endTime.Month, endTime.Day);
        activityTimeLabel.text = activityTimeContent;
        // The slot prefab is loaded once and kept for later rebuilds.
        if(rankPrefab == null)
        {
            rankPrefab = Resources.Load("GameModeSelect/RankSlot") as GameObject;
        }
        // Old rows are destroyed before new ones are added; Destroy takes effect at the end of the
        // frame.
        for (int i = 0; i < rankGrid.transform.childCount;i++)
        {
            Destroy(rankGrid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < worldRankDataList.Count; i++)
        {
            rankSlot = Instantiate(rankPrefab) as GameObject;
            rankSlot.transform.parent = rankGrid.transform;
            rankSlot.transform.localPosition = Vector3.zero;
            rankSlot.transform.localScale = Vector3.one;
            // The list index is passed as the order, and the slot shows it as index + 1.
            rankSlot.GetComponent<WorldChampionRankSlot>().SetRankData(worldRankDataList[i], i);
        }
        rankGrid.enabled = true;
    }

    void Update()
    {
        // The physical key closes the dialog only when this dialog's level equals the current top
        // dialog level.
        if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
        {
            OnClickCloseButton();
        }
    }

    public void OnClickCloseButton()
    {
        this.gameObject.SetActive(false);
        GeneralUtil.isButtonClick = false;
    }

}
