/*
 * Deals the win-screen reward cards. SetRewardData clears the grid, takes the VIP entry for the
 * user's level and sets how many cards may be flipped. It then deals cardTotalNum cards by
 * weighted random choice, with a cap per entry, each amount scaled by the VIP double factor.
 * WinGameOverCardSlot reads instance, currentTurnCardNum, turnCardNumLabel and continueButton as
 * cards are flipped. instance is null until Start runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
public class WinGameOverReward : MonoBehaviour {

    public static WinGameOverReward instance;
    private GameObject gameOverCardObj;
    public UIGrid cardGrid;
    public UILabel turnCardNumLabel;
    private int turnCardNum;
    public int currentTurnCardNum;
    private GameObject loadingObj;
    public UIButton continueButton;
    // Use this for initialization
    void Start () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetRewardData(VipData _vipData, LevelData _levelData) {
        UserHelper userHelper = new UserHelper();
        userHelper.initUserMessage();
        continueButton.gameObject.SetActive(false);
        cardGrid.enabled = true;
        for (int i = 0; i < cardGrid.transform.childCount; i++) {
            // Destroy takes effect at the end of the frame, so the old cards are still children
            // while this call runs.
            Destroy(cardGrid.transform.GetChild(i).gameObject);
        }
        int sum=0;
        List<VipData> vipLevelList = VipData.getAllVipDataList();
        for (int i = 0; i < vipLevelList.Count; i++) {
            // If no entry matches the user's VIP level, the _vipData argument is used as passed.
            if (userHelper.vipLevel == vipLevelList[i].vipLevel)
            {
                _vipData = vipLevelList[i];
            }
        }
        turnCardNum = _vipData.cardAdd;
        if (turnCardNum > 0)
        {
            // A positive cardAdd is added to the level's count, e.g. turnCarCount 3 and cardAdd 2
            // gives 5 flips; a zero or negative cardAdd is ignored.
            currentTurnCardNum = turnCardNum + _levelData.turnCarCount;
        }
        else {
            currentTurnCardNum = _levelData.turnCarCount;
        }
        turnCardNumLabel.text = currentTurnCardNum.ToString();
        int[] cardarry = _levelData.TurnCardID;
        int[] cardweight = new int[_levelData.CardWeight.Length];
        int[] cardcount = new int[_levelData.CardWeight.Length];
        int[] cardmax = _levelData.CardMaxNum;
        int[] temp = new int[_levelData.CardWeight.Length];
        // cardweight holds running totals: weights {5, 3, 2} give {5, 8, 10} and sum 10, so a roll
        // of 1-5 picks entry 0, 6-8 entry 1 and 9-10 entry 2.
        for (int i = 0; i < _levelData.CardWeight.Length; i++) {
            temp[i] = _levelData.CardWeight[i];
            sum = sum + temp[i];
            cardweight[i] = sum;
        }
        GameObject gameOverCardIns = Resources.Load("WinGameOVer/SelectRewardSlot") as GameObject;
        for (int i = 0; i < _levelData.cardTotalNum; i++) {
            int rndnum = Random.Range(1, sum + 1);
            for(int j=0;j<cardweight.Length;j++){
                // An entry whose weight is 0 is skipped even when the roll is at or below its
                // running total.
                if (rndnum <= cardweight[j] && temp[j] != 0)
                {
                    if (cardcount[j] < cardmax[j])
                    {
                        gameOverCardObj = Instantiate(gameOverCardIns) as GameObject;
                        gameOverCardObj.transform.parent = cardGrid.transform;
                        gameOverCardObj.transform.localPosition = Vector3.zero;
                        gameOverCardObj.transform.localScale = Vector3.one;
                        cardcount[j] = cardcount[j] + 1;
                        // The amount is the level's count times (1 + cardDouble), e.g. 20 with
                        // cardDouble 1 gives 40.
                        gameOverCardObj.GetComponent<WinGameOverCardSlot>().SetData(cardarry[j], _levelData.cardRewardNum[j] * (1 + _vipData.cardDouble));
                    }
                    else {
                        // An entry at its cap gets weight 0 and the running totals are rebuilt
                        // from the remaining weights. i-- then repeats this draw, so a capped roll
                        // does not use up a card slot.
                        temp[j] = 0;
                        sum = 0;
                        for (int n = 0; n < temp.Length; n++)
                        {
                            sum = sum + temp[n];
                            cardweight[n] = sum;
                        }
                        i--;
                    }
                    break;
                }
            }
        }
    }

    public void OnClickEnsureButton() {
        loadingObj = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
        Debug.Log("@#$OnClickEnsureButton start");
        loadingObj.GetComponent<Loading>().SetSceneName("MainScreen");
        Debug.Log("@#$OnClickEnsureButton End");
    }
}
