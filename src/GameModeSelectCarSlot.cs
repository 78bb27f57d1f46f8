/*
 * Renders one recommended-car card and handles clicks on it. SetData matches the given car name
 * against the user's car list, keeps the matching UserCarData, and fills the name, class sprite,
 * lock overlay, icon and stars from it. OnClick branches on whether the lock overlay is visible. A
 * locked card checks the balance and opens a purchase confirmation, while an unlocked card returns
 * to the level-confirm panel with this car chosen. PayResult applies a purchase result to the same
 * UserCarData, so SetData must run before either handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameModeSelectCarSlot : MonoBehaviour {
    /// <summary>
    /// 汽车图标
    /// </summary>
    public UISprite carIcon;
    public UILabel carName;
    public UISprite lockSprite;
    public UISprite[] starSprites;
    public UISprite carLevel;

    /// <summary>
    /// 汽车名称
    /// </summary>
    private string recommendCarName;
    /// <summary>
    /// The confirmation dialog from the last purchase click. Each click that passes the balance
    /// check creates a new dialog and overwrites this reference.
    /// </summary>
    private GameObject obj;

    //汽车数组
	public static readonly string [] carNameString = new string[]{"HOTWHEELS","BMWi8","Vulcano","Survolt","Tuatara","HanMaHX","VIPERSRT_10","Furai","NOBLEM15","LMP_F"};

    // 已经解锁车数组
    private List<UserCarData> carDataList = new List<UserCarData>();
    /// <summary>
    /// The entry of carDataList whose carName matches the recommended name. OnClick and PayResult
    /// both read and change it.
    /// </summary>
    private UserCarData userCarData;

    private LevelEnsure levelSure;

    /// <summary>
    /// 序号
    /// </summary>
    private int order;

    // Use this for initialization
    void Start()
    {
        // 赋值给智能引导物体
		this.gameObject.GetComponent<UIPlayTween>().tweenTarget = GameModeSelectManager.instance.levelEnsureObj;
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 外部赋值方法
    /// </summary>
    /// <param name="recommendCar">推荐车名字</param>
    /// <param name="_levelEnsure">关卡确认界面</param>
    public void SetData(string recommendCar, LevelEnsure _levelEnsure)
    {
        levelSure = _levelEnsure;
        // 赋值接收过来的名称，用于推荐车界面更改车显示图标用
        recommendCarName = recommendCar;

        carDataList = UserCarData.getUserCarDataList();

        // 比对所有车名，再把车名和车数据对应是为了赋值车名和车等等数据
        for (int i = 0; i < carDataList.Count; i++)
        {
            // The loop stops at the first car whose carName equals the recommended name. If none
            // matches, the name, class sprite and lock keep whatever they showed before.
            if (recommendCar == carDataList[i].getCarDataMessage().carName)
            {
                userCarData = carDataList[i];
                carName.text = userCarData.getCarDataMessage().carShowName;
                //等级图片
                carLevel.spriteName = "car_xuanche_dengji_" + userCarData.getCarDataMessage().carType;
                // The overlay mirrors isLocked, and OnClick later reads the overlay's visibility
                // rather than isLocked to choose between buying and selecting.
                lockSprite.gameObject.SetActive(userCarData.isLocked);
                break;
            }
        }

        // Icon sprite names are the car name with "1" appended. OnClick puts the same name on the
        // level-confirm icon.
        carIcon.spriteName = recommendCar + "1";
        // 星星亮起
        for (int i = 0; i < 5; i++)
        {
            // Lit stars equal the floor of stoneNumber: 3.7 lights indices 0 to 2 and hides 3 and
            // 4. starSprites needs at least five entries.
            if (i < Mathf.FloorToInt(userCarData.getCarDataMessage().stoneNumber))
            {
                starSprites[i].gameObject.SetActive(true);
            }
            else
            {
                starSprites[i].gameObject.SetActive(false);
            }
        }
    }

    // 打开车菜单键
    public void OnClick()
    {
        // For a locked card, a confirmation opens only when the balance check passes. It receives
        // the car data, this card's GameObject name and the method name PayResult.
        if (lockSprite.gameObject.activeSelf == true)
        {
            // Only token ids 100003, 100002 and 100001 are handled, and any other id on a locked
            // card does nothing. The branches differ only in the toast shown when the balance is
            // short, and 100001 shows none.
            if (userCarData.getCarDataMessage().buyTokenId == 100003)
            {
                if (MainScreenTopDataManager.instance.userHelper.goldNumber >= userCarData.getCarDataMessage().buyPrice)
                {
                    // 调出二次确认
                    obj = GeneralUtil.GeneralNoticeButton();
                    // 传递数据包
                    obj.GetComponent<GeneralManager>().SetBuyCarData(userCarData, this.gameObject.name, "PayResult", false);
                }
                else
                {
                    ToolsUtil.pushToast(MyLocalization.getMessageByKey("NOENOUGHCOIN", Language.chinese));
                }
            }
            else if (userCarData.getCarDataMessage().buyTokenId == 100002)
            {
                if (MainScreenTopDataManager.instance.userHelper.goldNumber >= userCarData.getCarDataMessage().buyPrice)
                {
                    // 调出二次确认
                    obj = GeneralUtil.GeneralNoticeButton();
                    // 传递数据包
                    obj.GetComponent<GeneralManager>().SetBuyCarData(userCarData, this.gameObject.name, "PayResult", false);
                }
                else
                {
                    ToolsUtil.pushToast(MyLocalization.getMessageByKey("NOENOUGHDIAMON", Language.chinese));
                }
            }
            else if (userCarData.getCarDataMessage().buyTokenId == 100001)
            {
                if (MainScreenTopDataManager.instance.userHelper.goldNumber >= userCarData.getCarDataMessage().buyPrice)
                {
                    // 调出二次确认
                    obj = GeneralUtil.GeneralNoticeButton();
                    // 传递数据包
                    obj.GetComponent<GeneralManager>().SetBuyCarData(userCarData, this.gameObject.name, "PayResult", false);
                }
            }
        }
        else
        {
            // For an unlocked card, this switches from car selection back to the level-confirm
            // panel and copies the icon there. It then stores the car id under CarId and sets
            // LevelEnsure's static car.
            GameModeSelectManager.instance.levelEnsureObj.SetActive(true);
            GameModeSelectManager.instance.selectCarObj.SetActive(false);
            levelSure.carIcon.spriteName = recommendCarName + "1";
            // The chosen car is stored under "CarId" and is the car the race drives.
            PlayerPrefs.SetInt("CarId", userCarData.id);
            LevelEnsure._userCarData = userCarData;
        }
    }

    public void PayResult(string _code)
    {
        // The result is split on '|' and only the first field is read. "0|..." counts as success,
        // and any other first field, including an empty string, shows the failure toast.
        string[] sApiResult = _code.Split('|');
        //用户成功付费
        if (sApiResult[0].Equals("0"))
        {
            // buyPrice is cast to int, which drops any fraction, and its negation goes to the coin
            // or diamond label update.
            int tmpPrice = (int)userCarData.getCarDataMessage().buyPrice;
            // The unlock is saved before the overlay is hidden, and the bought car also becomes
            // the stored CarId.
            userCarData.isLocked = false;
            userCarData.saveUserCarDataMessage();
            PlayerPrefs.SetInt("CarId", userCarData.id);
            lockSprite.gameObject.SetActive(false);

            if (userCarData.getCarDataMessage().buyTokenId == 100003)
            {
                MainScreenTopDataManager.instance.UpDateCoinLabel(-tmpPrice, true);
            }
            else if (userCarData.getCarDataMessage().buyTokenId == 100002)
            {
                MainScreenTopDataManager.instance.UpDateDiamonLabel(-tmpPrice, 0);
            }
            else
            {
                // Any token id other than 100003 and 100002 adds the price to rechargeMoney and
                // saves the user message instead of deducting a balance.
                MainScreenTopDataManager.instance.userHelper.rechargeMoney += tmpPrice;
                MainScreenTopDataManager.instance.userHelper.saveUserMessage(true);
            }
            // 购买车数量加1
            MissionHelper.UpdateMissionDataByMissionAttribute(new int[] { 9 }, new float[] { 1 });
            ToolsUtil.pushToast(MyLocalization.getMessageByKey("BUYSUCCESS", Language.chinese));
        }
        //非正常付费途径
        else
        {
            ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED", Language.chinese));
        }
    }
}
