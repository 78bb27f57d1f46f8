/*
 * Works out the user's VIP tier from their recharge total and shows progress toward the next tier.
 * It also lets the user preview three tiers' bonuses and rewards, and claim tier gifts one at a
 * time. OnEnable loads the tier table and user record, picks the current, next and following tiers
 * and saves the derived level. It then draws the level digits and shows the current tier through
 * the first toggle. The three toggle handlers share SetCurrentVipMessage, which rebuilds the
 * reward grid from the chosen tier. Enabling hides the shared effect camera and sets
 * GeneralUtil.isButtonClick, and closing reverses both.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Data.Sqlite;

public class VipManager : DialogParent
{
    /// <summary>
    /// Current tier, set in OnEnable. nextVipData and secondVipData are the two tiers above it, or
    /// this same entry when the user is at the last tier.
    /// </summary>
    private VipData vipData;
    private VipData nextVipData;
    private VipData secondVipData;
    public UILabel currentVipLevel;
    public UILabel getedVipGiftLevelLabel;
    public UILabel nextVipLevel;
    public UILabel secondVipLevel;
    public UILabel vipPrivilege;
    public UILabel vipGift;
    private List<VipData> vipDataList = new List<VipData>();
    /// <summary>
    /// A fresh user record is loaded in each OnEnable, and the gift claim reads and increments its
    /// counters.
    /// </summary>
    private UserHelper userHelper;
    public UISlider vipSlider;
    public UILabel vipLevelLabel;
    public UISprite[] vipLevelSprites;
    public UILabel[] currentVipAddLabels;
    public UIGrid currentVipPackGrid;
    /// <summary>
    /// Loaded once from Resources and reused as the template for every reward slot.
    /// </summary>
    private GameObject vipRewardPack;
    private GameObject vipRewardPackSlot;
    public GameObject vipGiftObj;

    void Awake()
    {
    }

    void OnEnable()
    {
        base.OnEnable();
        GeneralUtil.isButtonClick = true;
        if (MainScreenTopButtonManager.instance != null && MainScreenTopButtonManager.instance.effectCamera != null)
        {
            MainScreenTopButtonManager.instance.effectCamera.SetActive(false);
        }
        vipDataList = VipData.getAllVipDataList();
        if (vipRewardPack == null)
        {
            vipRewardPack = Resources.Load("Shop/VipPackSlot") as GameObject;
        }
        // Destroy is deferred to the end of the frame, so childCount stays stable during the loop
        // and every old slot goes.
        for (int i = 0; i < currentVipPackGrid.transform.childCount; i++)
        {
            GameObject.Destroy(currentVipPackGrid.GetChild(i).gameObject);
        }
        userHelper = new UserHelper();
        userHelper.initUserMessage();
        Debug.Log("viplevel =" + userHelper.vipLevel + "userHelper.rechargeMoney =" + userHelper.rechargeMoney);
        getedVipGiftLevelLabel.text = string.Format(MyLocalization.getMessageByKey("GETEDVIPGIFTLEVEL", Language.chinese), userHelper.getedVipGiftLevel);
        // Recharge is compared after integer division by 100, e.g. 2599 becomes 25. At or above
        // the last entry's totalMoney, all three shown tiers are that last entry and the progress
        // line reads as highest.
        if ((userHelper.rechargeMoney / 100) >= vipDataList[vipDataList.Count - 1].totalMoney)
        {
            userHelper.vipLevel = vipDataList[vipDataList.Count - 1].vipLevel;
            // Runs on every open at the last tier, while the other branch logs no event.
            ToolsUtil.userEvent("12", "vip_upgrade_count", userHelper.vipLevel.ToString(), "0");
            userHelper.saveUserMessage(false);
            vipData = vipDataList[vipDataList.Count - 1];
            nextVipData = vipData;
            secondVipData = vipData;
            vipLevelLabel.text = MyLocalization.getMessageByKey("VIPHIGHEST", Language.chinese);
        }
        else
        {
            // The first entry whose totalMoney exceeds the recharge is the next tier, and the
            // entry before it is current. E.g. totals 0, 100, 500, 2000 and a value of 300 stop at
            // i = 2, giving current index 1, next index 2 and the third preview index 3.
            for (int i = 0; i < vipDataList.Count; i++)
            {
                if ((userHelper.rechargeMoney / 100) < vipDataList[i].totalMoney)
                {
                    userHelper.vipLevel = vipDataList[i - 1].vipLevel;
                    userHelper.saveUserMessage(false);
                    vipData = vipDataList[i - 1];
                    // When the next tier is the last entry there is nothing beyond it, so the
                    // third preview repeats the next tier.
                    if (i == (vipDataList.Count - 1))
                    {
                        nextVipData = vipDataList[i];
                        secondVipData = vipDataList[i];                        
                    }
                    else
                    {
                        nextVipData = vipDataList[i];
                        secondVipData = vipDataList[i + 1];                        
                    }

                    break;
                }
            }
            // Only called below the last tier, where nextVipData is a different entry from
            // vipData.
            SetNextVipMessage();
        }
        // The top bar's copy of the user is saved on every coin or diamond change, the gift claim too.
        MainScreenTopDataManager.instance.userHelper.vipLevel = userHelper.vipLevel;
        // Levels of 10 or more use two digit sprites, e.g. 12 gives car_vip_shu1 and car_vip_shu2.
        // Lower levels show one sprite and hide the second.
        if ((vipData.vipLevel / 10) >= 1)
        {
            vipLevelSprites[0].gameObject.SetActive(true);
            vipLevelSprites[1].gameObject.SetActive(true);
            vipLevelSprites[0].spriteName = "car_vip_shu" + vipData.vipLevel / 10;
            vipLevelSprites[1].spriteName = "car_vip_shu" + vipData.vipLevel % 10;
        }
        else
        {
            vipLevelSprites[0].gameObject.SetActive(true);
            vipLevelSprites[1].gameObject.SetActive(false);
            vipLevelSprites[0].spriteName = "car_vip_shu" + vipData.vipLevel;
        }
        currentVipLevel.text = string.Format(MyLocalization.getMessageByKey("VIPLEVEL", Language.chinese), vipData.vipLevel);
        nextVipLevel.text = string.Format(MyLocalization.getMessageByKey("VIPLEVEL", Language.chinese), nextVipData.vipLevel);
        secondVipLevel.text = string.Format(MyLocalization.getMessageByKey("VIPLEVEL", Language.chinese), secondVipData.vipLevel);
        // The dialog always opens on the current tier's page.
        OnClickFirstToggleButton();
    }

    /// <summary>
    /// Writes the four bonus captions and their child value labels from the given tier. The first
    /// two values are scaled by 100 and shown with a percent sign. It then rebuilds the reward grid
    /// for that tier.
    /// </summary>
    private void SetCurrentVipMessage(VipData vipdata)
    {
        currentVipAddLabels[0].text = string.Format(MyLocalization.getMessageByKey("VIPREWARDADD", Language.chinese));
        currentVipAddLabels[0].transform.GetChild(0).GetComponent<UILabel>().text = (vipdata.rewardAdd * 100) + "%";
        currentVipAddLabels[1].text = string.Format(MyLocalization.getMessageByKey("VIPEXPADD", Language.chinese));
        currentVipAddLabels[1].transform.GetChild(0).GetComponent<UILabel>().text = (vipdata.expAdd * 100) + "%";
        currentVipAddLabels[2].text = string.Format(MyLocalization.getMessageByKey("VIPCARDNUMADD", Language.chinese));
        currentVipAddLabels[2].transform.GetChild(0).GetComponent<UILabel>().text = vipdata.cardAdd.ToString();
        currentVipAddLabels[3].text = string.Format(MyLocalization.getMessageByKey("VIPCARDREWARDADD", Language.chinese));
        currentVipAddLabels[3].transform.GetChild(0).GetComponent<UILabel>().text = vipdata.cardDouble.ToString();
        for (int i = 0; i < currentVipPackGrid.transform.childCount; i++)
        {
            GameObject.Destroy(currentVipPackGrid.GetChild(i).gameObject);
        }
        // rewardTokenId and rewardNum are read at the same index. The first zero id ends the list,
        // so any entries after it are ignored.
        for (int i = 0; i < vipdata.rewardTokenId.Length; i++)
        {
            if (vipdata.rewardTokenId[i] != 0)
            {
                vipRewardPackSlot = GameObject.Instantiate(vipRewardPack) as GameObject;
                vipRewardPackSlot.transform.parent = currentVipPackGrid.transform;
                vipRewardPackSlot.transform.localPosition = Vector3.zero;
                vipRewardPackSlot.transform.localScale = Vector3.one;
                // Lets a drag that starts on a slot scroll the scroll view that holds the grid.
                vipRewardPackSlot.GetComponent<UIDragScrollView>().scrollView = (currentVipPackGrid.transform.parent).GetComponent<UIScrollView>();
                vipRewardPackSlot.GetComponent<VipRewardSlot>().SetVipRewardData(vipdata.rewardTokenId[i], vipdata.rewardNum[i]);
                // Reached only when at least one slot is added, so a tier with no rewards leaves
                // the grid as it was.
                currentVipPackGrid.enabled = true;
            }
            else
            {
                break;
            }
        }
    }
    private void SetNextVipMessage()
    {
        // Integer math before the float cast. E.g. a value of 300 with current totalMoney 100 and
        // next tier totalMoney 500 and gradeMoney 400 gives 200 missing and a slider at 0.5.
        int moneyMissing = nextVipData.totalMoney - (userHelper.rechargeMoney / 100);
        vipSlider.value = (float)(userHelper.rechargeMoney / 100 - vipData.totalMoney) / (float)(nextVipData.gradeMoney);
        vipLevelLabel.text = string.Format(MyLocalization.getMessageByKey("MONEYTONEXTVIP", Language.chinese), moneyMissing, nextVipData.vipLevel);
    }

    public void OnClickFirstToggleButton()
    {
        SetCurrentVipMessage(vipData);
        vipPrivilege.text = string.Format(MyLocalization.getMessageByKey("VIPPRIVILEGE", Language.chinese), vipData.vipLevel);
        vipGift.text = string.Format(MyLocalization.getMessageByKey("VIPGIFT", Language.chinese), vipData.vipLevel);
    }

    public void OnClickSecondToggleButton()
    {
        SetCurrentVipMessage(nextVipData);
        vipPrivilege.text = string.Format(MyLocalization.getMessageByKey("VIPPRIVILEGE", Language.chinese), nextVipData.vipLevel);
        vipGift.text = string.Format(MyLocalization.getMessageByKey("VIPGIFT", Language.chinese), nextVipData.vipLevel);
    }

    public void OnClickThirdToggleButton()
    {
        SetCurrentVipMessage(secondVipData);
        vipPrivilege.text = string.Format(MyLocalization.getMessageByKey("VIPPRIVILEGE", Language.chinese), secondVipData.vipLevel);
        vipGift.text = string.Format(MyLocalization.getMessageByKey("VIPGIFT", Language.chinese), secondVipData.vipLevel);
    }

    public void OnClickGetedVipGift()
    {
        // Claims go one tier at a time while the claimed count is at most the level. E.g. at level
        // 3 with 0 claimed, four claims succeed (0 to 3), and the fifth shows the notice.
        if (userHelper.getedVipGiftLevel <= userHelper.vipLevel)
        {
            // Read before the counter is incremented, so this is the entry at position
            // getedVipGiftLevel in the list loaded by OnEnable.
            VipData vipdatanow = vipDataList[userHelper.getedVipGiftLevel];
            vipGiftObj.SetActive(true);
            userHelper.getedVipGiftLevel++;
            getedVipGiftLevelLabel.text = string.Format(MyLocalization.getMessageByKey("GETEDVIPGIFTLEVEL", Language.chinese), userHelper.getedVipGiftLevel);
            // Passes the new count to the top data manager, which holds its own copy of the user.
            MainScreenTopDataManager.instance.UpdateVipGetedLevel(userHelper.getedVipGiftLevel);
            vipGiftObj.GetComponent<VipGiftManager>().OnSetVipGiftData(vipdatanow.rewardTokenId, vipdatanow.rewardNum);
            // Only the two ids below change balances here. VipGiftManager has already been given
            // every id and count to display.
            for (int i = 0; i < vipdatanow.rewardTokenId.Length; i++)
            {
                switch (vipdatanow.rewardTokenId[i])
                {
                    case 100003:
                        MainScreenTopDataManager.instance.UpDateCoinLabel(vipdatanow.rewardNum[i], true);
                        break;
                    case 100002:
                        MainScreenTopDataManager.instance.UpDateDiamonLabel(vipdatanow.rewardNum[i], 0);
                        break;
                    default:

                        break;
                }
            }
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHVIPLEVEL", Language.chinese), false);
        }
    }

    void Update()
    {
        // Requiring a matching dialog level keeps one press from closing dialogs that are open at
        // other levels.
        if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
        {
            OnClickCloseButton();
        }
    }

    /// <summary>
    /// Undoes what OnEnable set up, making the effect camera active again and clearing
    /// isButtonClick.
    /// </summary>
    public void OnClickCloseButton()
    {
        gameObject.SetActive(false);
        GeneralUtil.isButtonClick = false;
        if (MainScreenTopButtonManager.instance.effectCamera != null)
        {
            MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
        }
    }
}
