/*
 * Drives the championship hall screen, which has three entry tiers, each backed by one entry of
 * the type-2 level data list. OnEnable reloads that list and the server data, then shows the
 * remaining entries per tier, the online counts or closed markers, and the level lock. The three
 * tier buttons check the activity state and the tier's rules, then call JoinChampionGame, which
 * spends one entry and opens the loading scene. The high tier may also offer a car purchase whose
 * result comes back to PayResult, which charges for the car, unlocks it and retries the high tier.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldChampionHall : MonoBehaviour {

    public UILabel[] onLinePlayerNum;
    public UILabel[] canUseNum;
    public UISprite[] activityNoOpen, joinSprite;
    public GameObject lockObj;
    public UISprite integralShopLock, integralSprite;
    public UILabel openLockLevel;
    /// <summary>
    /// Per-tier level data: index 0 is the low tier, 1 the mid tier and 2 the high tier. The
    /// limitLevel of index 1 also drives the lock overlay.
    /// </summary>
    List<LevelData> worldChampionDataList = new List<LevelData>();


    private ChampionShipsSeverData championShipsSeverData = new ChampionShipsSeverData();

    private int dataType = 2;
    private UserCarData userCarData;
    /// <summary>
    /// Filled by OnClickHeighButton and read again by PayResult, so a purchase result depends on
    /// the list that was loaded before the purchase started.
    /// </summary>
    List<UserCarData> userCarDataList = new List<UserCarData>();
    GameObject loadingObj;
	// Use this for initialization
	void Start () {
	}

    void OnEnable()
    {
        worldChampionDataList = LevelDataHelper.getLevelDataList(dataType, "CommonLevelDataTable");

        // Assumes canUseNum has at least as many labels as the list has entries.
        for (int i = 0; i < worldChampionDataList.Count;i++)
        {
            canUseNum[i].text = worldChampionDataList[i].canUseNum.ToString();
        }
        UserHelper userHelper = new UserHelper();
        userHelper.initUserMessage();

        championShipsSeverData = ChampionShipsSeverData.getChampionShipsServerData();

        // Online counts show only when the activity is running and server data was returned;
        // otherwise each tier shows its closed marker, and the points shop is grayed and locked.
        if (ParamsUtil.championshipsActivity_State() && championShipsSeverData != null)
        {
            for (int i = 0; i < onLinePlayerNum.Length; i++)
            {
                onLinePlayerNum[i].transform.parent.gameObject.SetActive(true);
                activityNoOpen[i].gameObject.SetActive(false);
                joinSprite[i].spriteName = "c5_xg_jbs_button1";
            }
            onLinePlayerNum[0].text = championShipsSeverData.juniornum.ToString();
            onLinePlayerNum[1].text = championShipsSeverData.highnum.ToString();
            onLinePlayerNum[2].text = championShipsSeverData.alevelnum.ToString();
            integralShopLock.gameObject.SetActive(false);
            integralSprite.spriteName = "car_gaizhuang3_nanniudi 1";
            integralSprite.color = Color.white;
        }
        else
        {
            for (int i = 0; i < onLinePlayerNum.Length; i++)
            {
                onLinePlayerNum[i].transform.parent.gameObject.SetActive(false);
                activityNoOpen[i].gameObject.SetActive(true);
                joinSprite[i].spriteName = "car_gaizhuang3_nanniudi";
            }
            // This lock state is overridden just below by the level check, which alone decides
            // whether lockObj ends up visible.
            lockObj.SetActive(true);
            integralSprite.spriteName = "car_gaizhuang3_nanniudi";
            integralShopLock.gameObject.SetActive(true);
            integralSprite.color = Color.gray;
        }
        // Compares the player's level with the mid tier's limitLevel. For example, with limitLevel
        // 10 and player level 9, the lock stays and its text is filled with 10.
        if (userHelper.playerLevel >= worldChampionDataList[1].limitLevel)
        {
            lockObj.SetActive(false);
        }
        else
        {
            lockObj.SetActive(true);
            openLockLevel.text = string.Format(MyLocalization.getMessageByKey("NOEOUGHLEVEL", Language.chinese), worldChampionDataList[1].limitLevel);
        }
    }

	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClickLowButton()
    {
        if (ParamsUtil.championshipsActivity_State())
        {
            // The low tier needs only a running activity and at least one remaining entry.
            if (worldChampionDataList[0].canUseNum > 0)
            {
                JoinChampionGame(worldChampionDataList[0]);
            }
            else
            {
                GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHCANUSENUM", Language.chinese), false);
            }
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("ACTIVITYNOOPEN", Language.chinese), false);
        }
    }

    public void OnClickLMidButton()
    {
        if (ParamsUtil.championshipsActivity_State())
        {
            // Player data is reloaded here so the level check uses current values rather than
            // those read in OnEnable.
            UserHelper userHelper = new UserHelper();
            userHelper.initUserMessage();
            if (userHelper.playerLevel >= worldChampionDataList[1].limitLevel)
            {
                if (worldChampionDataList[1].canUseNum > 0)
                {
                    JoinChampionGame(worldChampionDataList[1]);
                }
                else
                {
                    GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHCANUSENUM", Language.chinese), false);
                }
            }
            else
            {
                GeneralUtil.GeneralNotice(string.Format(MyLocalization.getMessageByKey("NOEOUGHLEVEL", Language.chinese), worldChampionDataList[1].limitLevel), false);
            }
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("ACTIVITYNOOPEN", Language.chinese), false);
        }
    }

    public void OnClickHeighButton()
    {
        if (ParamsUtil.championshipsActivity_State())
        {
            int CarId = PlayerPrefs.GetInt("CarId", 0);
            userCarData = UserCarData.getUserCarDataById(CarId.ToString());
            userCarDataList = UserCarData.getUserCarDataList();
            // The high tier needs a car of type A, A+ or A++. The current car is the one whose id
            // is saved under the CarId key, or 0 when that key is unset.
            if (userCarData.getCarDataMessage().carType == "A" || userCarData.getCarDataMessage().carType == "A+" || userCarData.getCarDataMessage().carType == "A++")
            {
                if (worldChampionDataList[2].canUseNum > 0)
                {
                    JoinChampionGame(worldChampionDataList[2]);
                }
                else
                {
                    GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHCANUSENUM", Language.chinese), false);
                }
            }
            else
            {
                // Otherwise the first unlocked A-class car in list order becomes the current car
                // and the tier is tried with it; the return ends the scan after that first match.
                for (int i = 0; i < userCarDataList.Count; i++)
                {
                    if (userCarDataList[i].getCarDataMessage().carType == "A" || userCarDataList[i].getCarDataMessage().carType == "A+" || userCarDataList[i].getCarDataMessage().carType == "A++")
                    {
                        if (!userCarDataList[i].isLocked)
                        {
                            PlayerPrefs.SetInt("CarId", userCarDataList[i].id);
                            if (worldChampionDataList[2].canUseNum > 0)
                            {
                                JoinChampionGame(worldChampionDataList[2]);
                            }
                            else
                            {
                                GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHCANUSENUM", Language.chinese), false);
                            }
                            return;
                        }                        
                    }
                }
                // With no usable car, the car at index Count - 2 is offered for purchase, through
                // a notice dialog when ToolsUtil.isPopup is set and by a direct purchase call
                // otherwise; both report to PayResult. The list must hold at least two cars.
                if (ToolsUtil.isPopup)
                {
                    GameObject generalNoticeObj = GeneralUtil.GeneralNoticeButton();
                    generalNoticeObj.GetComponent<GeneralManager>().SetBuyCarData(userCarDataList[userCarDataList.Count - 2], gameObject.name, "PayResult", true);
                }
                else
                {
                    ToolsUtil.Buy(userCarDataList[userCarDataList.Count - 2].getCarDataMessage().id.ToString(), (int)userCarDataList[userCarDataList.Count - 2].getCarDataMessage().buyPrice, gameObject.name, "PayResult");
                }
            }
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("ACTIVITYNOOPEN", Language.chinese), false);
        }
    }

    void JoinChampionGame(LevelData _levelData)
    {
        // canUseNum never drops below zero here, and the entry is saved even when it was already
        // zero.
        if (_levelData.canUseNum > 0)
        {
            _levelData.canUseNum = _levelData.canUseNum - 1;
        }
        _levelData.updateDataMessage();
        LevelEnsure.levelData = _levelData;
        // Every tier races with the car CarId names; only the high tier had looked it up.
        userCarData = UserCarData.getUserCarDataById(PlayerPrefs.GetInt("CarId", 0).ToString());
        LevelEnsure._userCarData = userCarData;
        loadingObj = GameObject.Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
        // A trackId from 1 to 6 selects the race scene; any other id leaves the loading object
        // with no scene set.
        switch (_levelData.trackId)
        {
            case 1:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map1_LianYouChang");
                break;
            case 2:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map2_HuangYuan");
                break;
            case 3:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map3_KuangYeDuShi");
                break;
            case 4:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map4_BaLi");
                break;
            case 5:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map5_ZhongGuoFeng");
                break;
            case 6:
                loadingObj.GetComponent<Loading>().SetSceneName("GameIn_Map6_TaiHu");
                break;
            default:
                break;
        }
    }

    public void PayResult(string _code)
    {
        string[] result = _code.Split('|');
        // Only a first '|' field of "0" counts as success; anything else shows the payment-failed
        // toast.
        if (result[0].Equals("0"))
        {
            // The price comes from the same Count - 2 car that was offered, and its buyTokenId
            // decides the charge. For 100003 the price is checked against goldNumber and taken
            // from the coin label; for 100002 it is checked against diamondsNumber and taken from
            // the diamond label.
            int price = (int)userCarDataList[userCarDataList.Count - 2].getCarDataMessage().buyPrice;
            UserHelper userHelper = new UserHelper();
            userHelper.initUserMessage();
            if (userCarDataList[userCarDataList.Count - 2].getCarDataMessage().buyTokenId == 100003)
            {
                if (userHelper.goldNumber >= price)
                {
                    MainScreenTopDataManager.instance.UpDateCoinLabel(-price, true);
                }
                else
                {
                    // A short balance stops here, before the car is unlocked.
                    GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHCOIN", Language.chinese), false);
                    return;
                }
            }
            else if (userCarDataList[userCarDataList.Count - 2].getCarDataMessage().buyTokenId == 100002)
            {
                if (userHelper.diamondsNumber >= price)
                {
                    MainScreenTopDataManager.instance.UpDateDiamonLabel(-price, 0);
                }
                else
                {
                    GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHDIAMON", Language.chinese), false);
                    return;
                }
            }
            else
            {
                // Any other token id takes nothing from the in-game balances; the price is added
                // to rechargeMoney and the user data is saved.
                MainScreenTopDataManager.instance.userHelper.rechargeMoney += price;
                MainScreenTopDataManager.instance.userHelper.saveUserMessage(true);
            }
            MissionHelper.UpdateMissionDataByMissionAttribute(new int[] { 9 }, new float[] { 1f });
            ToolsUtil.pushToast(MyLocalization.getMessageByKey("BUYSUCCESS", Language.chinese));
            // The car is unlocked and saved as CarId. If its type is A-class, the retried
            // OnClickHeighButton finds it as the current car and can join the high tier.
            userCarDataList[userCarDataList.Count - 2].isLocked = false;
            userCarDataList[userCarDataList.Count - 2].saveUserCarDataMessage();
            PlayerPrefs.SetInt("CarId", userCarDataList[userCarDataList.Count - 2].id);
            OnClickHeighButton();
        }
        else
        {
            ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED", Language.chinese));
        }
    }
}
