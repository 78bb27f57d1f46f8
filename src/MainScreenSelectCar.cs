/*
 * Runs the main-screen car picker: Start clones one car model per entry in carDataList into a row,
 * with one page dot each, and the arrow buttons step through them, showing each car's grade,
 * stars, lock state and price. The saved "CarId" preference is the shared state: SetCarIsLock
 * reads it to place the row and fill the panel, and the arrows and purchases write it when they
 * land on or unlock an owned car. Buying goes through currency checks in OnClickBuyButton to a
 * confirmation dialog or a platform payment, and a result string in PayResult unlocks and saves
 * the car and refreshes the panel. Start must run before any arrow click, because it fills
 * carDataList, CarsObj and the row step positioX that the arrows rely on. OnClickStartButton
 * either launches the tutorial race or moves on to level and mode selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/*
选车系统类
 */
public class MainScreenSelectCar : MonoBehaviour
{

    /// <summary>
    /// Static handle assigned in Start once the car row exists; anything reading it before that
    /// sees null or a component from an earlier visit.
    /// </summary>
    public static MainScreenSelectCar instance;

    /// <summary>
    /// Grade letter sprite, set by ShowCarType and directly by OnClickLeftButton.
    /// </summary>
    public UISprite _carType;
    public UILabel carNameLabel;

    public UISprite[] carStarNumSprites;  //星级

    /// <summary>
    /// Plus-mark sprites beside the grade letter; ShowCarType uses entries 0 and 1.
    /// </summary>
    public UISprite[] carTypeAddSprite;   //车级加号

    public GameObject[] CarsObj; //3属性车辆
    /// <summary>
    /// Index into carDataList of the car on display; SetCarIsLock loads it from the CarId
    /// preference and each arrow click moves it by one.
    /// </summary>
    public int carOrder;
    public UIButton leftButton;
    public UIButton rightButton;
    /// <summary>
    /// World-space x gap between the first and second clone, measured once in Start; the arrows
    /// move the whole row by this amount so the next car lands in the same spot.
    /// </summary>
    private float positioX;   //单辆车的位置
    /// <summary>
    /// Reassigned from UserCarData.getUserCarDataList in every SetCarIsLock call; the arrows, the
    /// buy flow and PayResult all index it with carOrder.
    /// </summary>
    public List<UserCarData> carDataList = new List<UserCarData>();

    /// <summary>
    /// Sized and filled in Start with one instantiated dot per car, which replaces whatever the
    /// inspector held.
    /// </summary>
    public GameObject[] carNumPoints;   //小圆点
    public GameObject carNumPointsParent;   //小圆点父物体
    public UISprite yellowPointSprite;    //黄色小圆点

    private TweenPosition transformTweenPosition;
    private TweenPosition characterGirlTweenPosition;

    public UISprite lockCarSprite;    //未拥有或已有
    /// <summary>
    /// Two price labels and two currency icons, always updated as a pair.
    /// </summary>
    public UILabel[] carBuyPrice;  //车价格

    public UISprite[] carPriceTokenSprite;   //价格金币或钻石

    public UIButton buyCarButton;  //购买按钮
    public UIButton refitButton;   //改装按钮


    /// <summary>
    /// Scene object holding the source car models that Start clones by name.
    /// </summary>
    public static GameObject allCars;

    /// <summary>
    /// 开始游戏
    /// </summary>
    public GameObject startButton;

    /// <summary>
    /// The loading object.
    /// </summary>
    GameObject loadingObj;
    AsyncOperation async;
    bool isLoading;

    private GameObject obj;

    /// <summary>
    /// Static, so it survives returning to this screen: serverInit runs once per app run, on the
    /// first Start where the tutorial is off and the guide preference is not 2.
    /// </summary>
    public static bool isFirstStart = true;

    // Use this for initialization
    void Start()
    {
        float screenWidth = Screen.width;
        float screenHeigth = Screen.height;
        ToolsUtil.debugLog("@#$width =" + screenWidth + "height =" + screenHeigth);

        //调整券购买的专家车门
        if (PlayerPrefs.GetInt("StrengthenUpgradeGuide", 1) != 4)
        {
            // Any owned car with a component id other than -1 counts as already strengthened, so
            // the guide preference is set to 4, the value this check skips on.
            List<UserCarData> allCarDatas = UserCarData.getUserCarDataList();
            for (int i = 0; i < allCarDatas.Count; i++)
            {
                UserCarData userCarData = allCarDatas[i];
                if (userCarData.isLocked == false)
                {
                    bool isHaveStrengthData = false;
                    for (int j = 0; j < userCarData.componetIds.Length; j++)
                    {
                        if (userCarData.componetIds[j] != -1)
                        {
                            isHaveStrengthData = true;
                            break;
                        }
                    }
                    if (isHaveStrengthData == true)
                    {
                        PlayerPrefs.SetInt("StrengthenUpgradeGuide", 4);
                        break;
                    }
                }
            }
        }


        //uploadData只调用一次---------------------------------
        //检测是否是刚刚打开游戏
        if (isFirstStart && !NewPlayerGuideFunc.isNewPlayerGuide && PlayerPrefs.GetInt("StrengthenUpgradeGuide", 1) != 2)
        {
            isFirstStart = false;
            ToolsUtil.serverInit();
        }
        //uploadData只调用一次---------------------------------

        LevelDataHelper.getExpertCareerLevelDataList();
        // Loads the four common level tables (indices 0–3) up front; OnClickStartButton later
        // reads entry 15 of table 0.
        LevelDataHelper.getLevelDataList(0, "CommonLevelDataTable");
        LevelDataHelper.getLevelDataList(1, "CommonLevelDataTable");
        LevelDataHelper.getLevelDataList(2, "CommonLevelDataTable");
        LevelDataHelper.getLevelDataList(3, "CommonLevelDataTable");

        startButton.gameObject.SetActive(true);

        if (allCars == null)
        {
            // Looked up only while the static is null; DontDestroyOnLoad keeps it alive across
            // scene loads so later visits reuse it.
            allCars = GameObject.Find("AllCars");
            DontDestroyOnLoad(allCars);
        }

        GameObject gameInAllCarsObj = GameObject.Find("GameInAllCars");
        if (gameInAllCarsObj != null)
        {
            // Hides the GameInAllCars object whenever one is found in the loaded scenes.
            gameInAllCarsObj.SetActive(false);
        }

        instance = this;

        //此处2行---------------------
        DateTime startDateTime = DateTime.Now;
        // Must run before the arrays below: it fills carDataList, whose Count sizes CarsObj and
        // the dots.
        SetCarIsLock();
        TimeSpan span = DateTime.Now - startDateTime;
        ToolsUtil.debugLog("@#$ 1 MainScreenSelectCar.Start() passTime=" + span.TotalMilliseconds);
        //----------------------------

        //此处7行---------------------
        startDateTime = DateTime.Now;
        GameObject[] allCarObjList = new GameObject[carDataList.Count];
        CarsObj = new GameObject[carDataList.Count];
        carNumPoints = new GameObject[carDataList.Count];
        span = DateTime.Now - startDateTime;
        ToolsUtil.debugLog("@#$ 2 MainScreenSelectCar.Start() passTime=" + span.TotalMilliseconds);
        //----------------------------

        //----------------------------
        startDateTime = DateTime.Now;
        for (int i = 0; i < CarsObj.Length; i++)
        {
            //选择载入的物体
            allCarObjList[i] = GameObject.Find("AllCars/" + carDataList[i].getCarDataMessage().carName);
            // Each car is cloned from the AllCars child whose name equals its carName; if no such
            // child exists, Find returns null and Instantiate throws.
            CarsObj[i] = Instantiate(allCarObjList[i]) as GameObject;
            CarsObj[i].transform.parent = transform;
            CarsObj[i].transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            CarsObj[i].tag = "Untagged";
            // The next line spaces clones Count*3 apart along x; with ten cars that is 30 units
            // (car 2 at 59.57), the same 30 that SetCarIsLock multiplies carOrder by to centre a
            // car.
            CarsObj[i].transform.localScale = Vector3.one;
            //初始化位置
            CarsObj[i].transform.localPosition = new Vector3(i * (CarsObj.Length * 3) + -0.43f, 0.012f, 0.0f);
            CarsObj[i].name = allCarObjList[i].name;
            //加载小圆点--
            carNumPoints[i] = Instantiate(Resources.Load("MainScreenPrefabs/MainScreenPointPrefab/PointSprite")) as GameObject;
            carNumPoints[i].transform.parent = carNumPointsParent.transform;
            carNumPoints[i].transform.localPosition = Vector3.zero;
            carNumPoints[i].transform.localScale = Vector3.one;

            // Each dot was placed at zero, so enabling the UIGrid lets it lay them out in a row.
            carNumPoints[i].transform.parent.GetComponent<UIGrid>().enabled = true;
        }
        span = DateTime.Now - startDateTime;
        ToolsUtil.debugLog("@#$ 3 MainScreenSelectCar.Start() passTime=" + span.TotalMilliseconds);
        //----------------------------

        //此处3行---------------------
        startDateTime = DateTime.Now;
        // With ten cars and carOrder 3 this gives 90 - 6*20 = -30, the same as SetCarIsLock's -90
        // + 20*3; the dots are 20 units apart.
        yellowPointSprite.transform.localPosition = new Vector3(90 - ((float)(carNumPoints.Length - carOrder - 1) * 20), 0, 0);
        // Needs at least two cars; the value is negative when car 1 lies to the right of car 0,
        // which the spacing above produces under an unflipped parent.
        positioX = CarsObj[0].transform.position.x - CarsObj[1].transform.position.x;
        //按钮赋值
        leftButton.GetComponent<UIPlayTween>().tweenTarget = this.gameObject;
        rightButton.GetComponent<UIPlayTween>().tweenTarget = this.gameObject;
        span = DateTime.Now - startDateTime;
        ToolsUtil.debugLog("@#$ 4 MainScreenSelectCar.Start() passTime=" + span.TotalMilliseconds);
        //----------------------------

        //----------------------------
        startDateTime = DateTime.Now;
        NewPlayerGuideFunc.FirstMainScreenGuide();
        NewPlayerGuideFunc.BuyCarGuide();
        NewPlayerGuideFunc.strengthUpgradeGuide();
        PackageFrame();
        if (!NewPlayerGuideFunc.isNewPlayerGuide)
        {
            // Outside the tutorial the car on display is forced to owned and saved, and the panel
            // is rebuilt so it shows Refit instead of a price.
            carDataList[carOrder].isLocked = false;
            carDataList[carOrder].saveUserCarDataMessage();
            PlayerPrefs.SetInt("CarId", carDataList[carOrder].id);
            SetCarIsLock();
        }
        //----------------------------
    }
    /// 车的锁定调用
    /// <summary>
    /// 锁定car的位置
    /// </summary>
    public void SetCarIsLock()
    {
        // CarId holds a car's id but is used here, and in CarStarsNumSprite, as a list index, so
        // ids are expected to match list positions; the default 0 picks the first car.
        carOrder = PlayerPrefs.GetInt("CarId",0);//这一句不用传。 

        // Slides the row so the chosen car sits where car 0 started; for example, carOrder 2 gives
        // x = -60.
        this.transform.localPosition = new Vector3(-30 * carOrder, 0.0f, 0.0f);

        // Moves the yellow dot to slot carOrder: -90 for the first car, then 20 units per step.
        yellowPointSprite.transform.localPosition = new Vector3(-90 + 20 * carOrder, 0, 0);

        //----------------------------
        DateTime startDateTime = DateTime.Now;
        carDataList = UserCarData.getUserCarDataList();
        leftButton.gameObject.SetActive(true);
        rightButton.gameObject.SetActive(true);

        // The two checks are exclusive, so at either end only one arrow is hidden.
        if (carOrder >= carDataList.Count - 1)
        {
            rightButton.gameObject.SetActive(false);
        }
        else if (carOrder <= 0)
        {
            leftButton.gameObject.SetActive(false);
        }
        carNameLabel.text = carDataList[carOrder].getCarDataMessage().carShowName;
        TimeSpan span = DateTime.Now - startDateTime;
        ToolsUtil.debugLog("@#$ 0 MainScreenSelectCar.SetCarIsLock passTime=" + span.TotalMilliseconds);
        //----------------------------

        //----------------------------
        startDateTime = DateTime.Now;
        ToolsUtil.debugLog("carDataList count =" + carDataList.Count);
        if (carDataList[carOrder].isLocked)
        {
            lockCarSprite.gameObject.SetActive(true);
            // Id 100001 marks cars bought through ToolsUtil.Buy: the currency icons are hidden,
            // and buyPrice is divided by 100 and shown with the yuan sign.
            if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100001)
            {
                carPriceTokenSprite[0].gameObject.SetActive(false);
                carPriceTokenSprite[1].gameObject.SetActive(false);

                var carPrice = (int)(carDataList[carOrder].getCarDataMessage().buyPrice / 100f);
                // Maps the whole price to a tier label: 1000 → 10 → JINGYINGCAR, 1900 → 19 →
                // MENGHUANCAR, 2900 → 29 → CHUANQICAR; any other value leaves label 0 unchanged.
                switch (carPrice)
                {
                    case 10:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("JINGYINGCAR", Language.chinese);
                        break;
                    case 19:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("MENGHUANCAR", Language.chinese);
                        break;
                    case 29:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("CHUANQICAR", Language.chinese);
                        break;
                }
                carBuyPrice[1].text = ((float)carDataList[carOrder].getCarDataMessage().buyPrice / 100f).ToString() + "元";
            }
            else
            {
                carPriceTokenSprite[0].gameObject.SetActive(true);
                carPriceTokenSprite[1].gameObject.SetActive(true);
                // 100003 is paid in gold (checked against goldNumber when buying) and 100002 in
                // diamonds; any other id keeps the previous icon.
                if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100003)
                {
                    carPriceTokenSprite[0].spriteName = "car_xuanche_jinbi";
                    carPriceTokenSprite[1].spriteName = "car_xuanche_jinbi";
                }
                else if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100002)
                {
                    carPriceTokenSprite[0].spriteName = "car_xuanche_zuanshi";
                    carPriceTokenSprite[1].spriteName = "car_xuanche_zuanshi";
                }
                carBuyPrice[0].text = carDataList[carOrder].getCarDataMessage().buyPrice.ToString();
                carBuyPrice[1].text = carDataList[carOrder].getCarDataMessage().buyPrice.ToString();
            }
            // A locked car shows Buy and an owned car shows Refit; only one of the two is active
            // at a time.
            buyCarButton.gameObject.SetActive(true);
            refitButton.gameObject.SetActive(false);
        }
        else
        {
            lockCarSprite.gameObject.SetActive(false);
            buyCarButton.gameObject.SetActive(false);
            refitButton.gameObject.SetActive(true);
        }
        //显示车品质图片和车级等

        string carType = carDataList[carOrder].getCarDataMessage().carType;
        int starLevel = carDataList[carOrder].getCarDataMessage().stoneNumber;
        ShowCarType(carType, starLevel);
        CarStarsNumSprite(carDataList[carOrder].id);              //车星级
        span = DateTime.Now - startDateTime;
        ToolsUtil.debugLog("@#$ 1 MainScreenSelectCar.SetCarIsLock passTime=" + span.TotalMilliseconds);
        //----------------------------
    }

    /// <summary>
    /// 判断是否出现大礼包等
    /// /// </summary>
    public void PackageFrame()
    {
        //界面跳轉的時候刷新
        if (MainScreenTopDataManager.instance != null)
        {
            // Re-reads the stored user data so the top bar shows the saved experience value.
            UserHelper userHelper = new UserHelper();
            userHelper.initUserMessage();
            MainScreenTopDataManager.instance.UpDatePlayerCurrentExp(userHelper.currentExp);
        }

        // SceneOrder 0 means the picker page is active; OnClickStartButton saves 1 when moving on
        // to level selection, which turns these offers off.
        if (PlayerPrefs.GetInt("SceneOrder", 0) == 0)
        {
            GeneralUtil.bigPackageFrameLimit++;


            // Integer division makes bigPackageFrameLimit / 3 == 0 true only while the counter is
            // 0–2, so once incremented the big pack can show on at most two visits; it also needs
            // a chosen level with id 4 or more, no guide view and no pending button click.
            if (GeneralUtil.bigPackageFrameLimit / 3 == 0 && LevelEnsure.levelData != null && !NewPlayerGuideFunc.isGuideViewShow() && !GeneralUtil.isButtonClick && LevelEnsure.levelData.id >= 4)
            {
                // Uses the fixed slots 7, 8 and 9, so the list needs at least ten cars.
                if (carDataList[7].isLocked)
                {
                    if (carDataList[8].isLocked || carDataList[9].isLocked)
                    {
                        // Random.Range on ints excludes the upper bound, so i is 12 or 13.
                        int i = UnityEngine.Random.Range(12, 14);
                        // With neither flag set a random pack is offered; with only Package_TuHao
                        // set 13 is offered; with only Package_HaoHua set 12 is offered; with both
                        // set nothing appears.
                        if (PlayerPrefs.GetInt("Package_HaoHua", 0) == 0 && PlayerPrefs.GetInt("Package_TuHao", 0) == 0)
                        {
                            GeneralUtil.GetBigPackage(i);
                        }
                        else if (PlayerPrefs.GetInt("Package_HaoHua", 0) == 0 && PlayerPrefs.GetInt("Package_TuHao", 0) != 0)
                        {
                            GeneralUtil.GetBigPackage(13);
                        }
                        else if (PlayerPrefs.GetInt("Package_HaoHua", 0) != 0 && PlayerPrefs.GetInt("Package_TuHao", 0) == 0)
                        {
                            GeneralUtil.GetBigPackage(12);
                        }
                    }
                }
                else
                {
                    // When car 7 is owned, pack 12 appears only while cars 8 and 9 are both locked
                    // and Package_TuHao is unset.
                    if ((carDataList[8].isLocked && carDataList[9].isLocked) && PlayerPrefs.GetInt("Package_TuHao", 0) == 0)
                    {
                        GeneralUtil.GetBigPackage(12);
                    }
                }
            }

            //自动弹出超值打折礼包，playerPrefs受首次打折礼包购买影响
            if (PlayerPrefs.GetInt("Package_Dime", 0) == 0 && !NewPlayerGuideFunc.isGuideViewShow())
            {
                GeneralUtil.DimePackage();
            }

            //充值返利
            if (!NewPlayerGuideFunc.isGuideViewShow())
            {
                GeneralUtil.RechargeBackGift();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
     }

    /// <summary>
    /// Shows the first stoneNumber of the five star sprites and hides the rest; for example, 3
    /// shows stars 0–2. The id argument is used as a list index, so this relies on ids matching
    /// positions and needs at least five star sprites.
    /// </summary>
    private void CarStarsNumSprite(int id)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i < Mathf.FloorToInt(carDataList[id].getCarDataMessage().stoneNumber))
            {
                carStarNumSprites[i].gameObject.SetActive(true);
            }
            else
            {
                carStarNumSprites[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Steps one car left: it refreshes the dot, price panel, grade, name and stars for carOrder -
    /// 1, then slides the row. There is no lower-bound check, so it relies on the left arrow being
    /// hidden at index 0.
    /// </summary>
    public void OnClickLeftButton()
    {
        // Only the pressed arrow is disabled here; ButtonEnable turns both back on.
        leftButton.isEnabled = false;
        StartCoroutine(ButtonEnable()); //防止按钮过快被点击

        //车选框位置--------
        carOrder--;
        // Dots are 20 units apart, matching the 20 per index in SetCarIsLock.
        yellowPointSprite.transform.localPosition -= new Vector3(20f, 0f, 0f);
        //---------------
        if (carDataList[carOrder].isLocked)
        {
            lockCarSprite.gameObject.SetActive(true);

            if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100001)
            {
                carPriceTokenSprite[0].gameObject.SetActive(false);
                carPriceTokenSprite[1].gameObject.SetActive(false);

                var carPrice = (int)(carDataList[carOrder].getCarDataMessage().buyPrice / 100f);
                switch (carPrice)
                {
                    case 10:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("JINGYINGCAR", Language.chinese);
                        break;
                    case 19:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("MENGHUANCAR", Language.chinese);
                        break;
                    case 29:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("CHUANQICAR", Language.chinese);
                        break;
                }
                carBuyPrice[1].text = ((float)carDataList[carOrder].getCarDataMessage().buyPrice / 100f).ToString() + "元";
            }
            else
            {
                carPriceTokenSprite[0].gameObject.SetActive(true);
                carPriceTokenSprite[1].gameObject.SetActive(true);
                if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100003)
                {
                    carPriceTokenSprite[0].spriteName = "car_xuanche_jinbi";
                    carPriceTokenSprite[1].spriteName = "car_xuanche_jinbi";
                }
                else if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100002)
                {
                    carPriceTokenSprite[0].spriteName = "car_xuanche_zuanshi";
                    carPriceTokenSprite[1].spriteName = "car_xuanche_zuanshi";
                }
                carBuyPrice[0].text = carDataList[carOrder].getCarDataMessage().buyPrice.ToString();
                carBuyPrice[1].text = carDataList[carOrder].getCarDataMessage().buyPrice.ToString();
            }
            buyCarButton.gameObject.SetActive(true);
            refitButton.gameObject.SetActive(false);
        }
        else
        {
            lockCarSprite.gameObject.SetActive(false);
            buyCarButton.gameObject.SetActive(false);
            refitButton.gameObject.SetActive(true);
            // Only an owned car becomes the saved selection; moving onto a locked car leaves CarId
            // on the last owned one.
            PlayerPrefs.SetInt("CarId", carDataList[carOrder].id); 
        }

        ToolsUtil.debugLog("id =" + carDataList[carOrder].id);
        // Sets the raw grade sprite first; ShowCarType below replaces it with the letter-only name
        // and the plus marks, so "B+" ends as car_xuanche_dengji_B.
        _carType.spriteName = "car_xuanche_dengji_" + carDataList[carOrder].getCarDataMessage().carType;

        string carType = carDataList[carOrder].getCarDataMessage().carType;
        int starLevel = carDataList[carOrder].getCarDataMessage().stoneNumber;
        ShowCarType(carType, starLevel);

        carNameLabel.text = carDataList[carOrder].getCarDataMessage().carShowName;
        CarStarsNumSprite(carDataList[carOrder].id);

        //车左移
        this.gameObject.transform.localPosition -= new Vector3(positioX, 0f, 0f);

        // Moving left always leaves a car to the right, so the right arrow comes back.
        if (!rightButton.gameObject.activeSelf)
        {
            rightButton.gameObject.SetActive(true);
        }

        if (carOrder <= 0)
        {
            leftButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of OnClickLeftButton: it steps to carOrder + 1, moves the row by +positioX and relies
    /// on the right arrow being hidden on the last car.
    /// </summary>
    public void OnClickRightButton()
    {
        rightButton.isEnabled = false;

        StartCoroutine(ButtonEnable());

        //车选框位置--------
        carOrder++;
        yellowPointSprite.transform.localPosition += new Vector3(20f, 0f, 0f);
        //--------
        if (carDataList[carOrder].isLocked)
        {
            lockCarSprite.gameObject.SetActive(true);
            if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100001)
            {
                carPriceTokenSprite[0].gameObject.SetActive(false);
                carPriceTokenSprite[1].gameObject.SetActive(false);

                var carPrice = (int)(carDataList[carOrder].getCarDataMessage().buyPrice / 100f);
                switch (carPrice)
                {
                    case 10:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("JINGYINGCAR", Language.chinese);
                        break;
                    case 19:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("MENGHUANCAR", Language.chinese);
                        break;
                    case 29:
                        carBuyPrice[0].text = MyLocalization.getMessageByKey("CHUANQICAR", Language.chinese);
                        break;
                }
                carBuyPrice[1].text = ((float)carDataList[carOrder].getCarDataMessage().buyPrice / 100f).ToString() + "元";
            }
            else
            {
                carPriceTokenSprite[0].gameObject.SetActive(true);
                carPriceTokenSprite[1].gameObject.SetActive(true);
                if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100003)
                {
                    carPriceTokenSprite[0].spriteName = "car_xuanche_jinbi";
                    carPriceTokenSprite[1].spriteName = "car_xuanche_jinbi";
                }
                else if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100002)
                {
                    carPriceTokenSprite[0].spriteName = "car_xuanche_zuanshi";
                    carPriceTokenSprite[1].spriteName = "car_xuanche_zuanshi";
                }
                carBuyPrice[0].text = carDataList[carOrder].getCarDataMessage().buyPrice.ToString();
                carBuyPrice[1].text = carDataList[carOrder].getCarDataMessage().buyPrice.ToString();
            }
            buyCarButton.gameObject.SetActive(true);
            refitButton.gameObject.SetActive(false);
        }
        else
        {
            lockCarSprite.gameObject.SetActive(false);
            buyCarButton.gameObject.SetActive(false);
            refitButton.gameObject.SetActive(true);
            PlayerPrefs.SetInt("CarId", carDataList[carOrder].id); 
        }
        ToolsUtil.debugLog("id right =" + carDataList[carOrder].id);

        string carType = carDataList[carOrder].getCarDataMessage().carType;
        int starLevel = carDataList[carOrder].getCarDataMessage().stoneNumber;
        ShowCarType(carType, starLevel);

        carNameLabel.text = carDataList[carOrder].getCarDataMessage().carShowName;
        CarStarsNumSprite(carDataList[carOrder].id);
        this.gameObject.transform.localPosition += new Vector3(positioX, 0f, 0f);
        if (!leftButton.gameObject.activeSelf)
        {
            leftButton.gameObject.SetActive(true);
        }
        // CarsObj.Length equals carDataList.Count because Start sized it from that list, so this
        // hides the arrow on the last car.
        if (carOrder >= CarsObj.Length - 1)
        {
            rightButton.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Splits a grade such as "C+" into the letter sprite plus one plus-mark sprite, using jiahao1
    /// to jiahao4 for D to A. Any unknown grade shows A with both plus marks. For "+" grades sprite
    /// 1 also gets a name but stays hidden.
    /// </summary>
    public void ShowCarType(string str, int starLevel)
    {
        switch (str)
        {
            case "D":
                _carType.spriteName = "car_xuanche_dengji_D";
                carTypeAddSprite[0].gameObject.SetActive(false);
                carTypeAddSprite[1].gameObject.SetActive(false);
                break;
            case "D+":
                _carType.spriteName = "car_xuanche_dengji_D";
                carTypeAddSprite[0].gameObject.SetActive(true);
                carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao1";
                carTypeAddSprite[1].gameObject.SetActive(false);
                carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao1";
                break;
            case "C":
                _carType.spriteName = "car_xuanche_dengji_C";
                carTypeAddSprite[0].gameObject.SetActive(false);
                carTypeAddSprite[1].gameObject.SetActive(false);
                break;
            case "C+":
                _carType.spriteName = "car_xuanche_dengji_C";
                carTypeAddSprite[0].gameObject.SetActive(true);
                carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao2";
                carTypeAddSprite[1].gameObject.SetActive(false);
                carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao2";
                break;
            case "B":
                _carType.spriteName = "car_xuanche_dengji_B";
                carTypeAddSprite[0].gameObject.SetActive(false);
                carTypeAddSprite[1].gameObject.SetActive(false);
                break;
            case "B+":
                _carType.spriteName = "car_xuanche_dengji_B";
                carTypeAddSprite[0].gameObject.SetActive(true);
                carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao3";
                carTypeAddSprite[1].gameObject.SetActive(false);
                carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao3";
                break;
            case "A":
                _carType.spriteName = "car_xuanche_dengji_A";
                carTypeAddSprite[0].gameObject.SetActive(false);
                carTypeAddSprite[1].gameObject.SetActive(false);
                break;
            case "A+":
                _carType.spriteName = "car_xuanche_dengji_A";
                carTypeAddSprite[0].gameObject.SetActive(true);
                carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao4";
                carTypeAddSprite[1].gameObject.SetActive(false);
                carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao4";
                break;
            default:
                _carType.spriteName = "car_xuanche_dengji_A";
                carTypeAddSprite[0].gameObject.SetActive(true);
                carTypeAddSprite[1].gameObject.SetActive(true);
                carTypeAddSprite[0].spriteName = "car_xuanche_dengji_jiahao4";
                carTypeAddSprite[1].spriteName = "car_xuanche_dengji_jiahao4";
                break;
        }
    }


    /// <summary>
    /// Re-enables both arrows together, so a click on one also blocks the other for half a second.
    /// </summary>
    IEnumerator ButtonEnable()
    {
        yield return new WaitForSeconds(0.5f);
        leftButton.isEnabled = true;
        rightButton.isEnabled = true;
    }

    #region 支付
    /// <summary>
    /// Clicking Buy ends the new-player guide by saving Guide 3 and clearing isNewPlayerGuide, then
    /// takes the path that matches the car's currency id.
    /// </summary>
    public void OnClickBuyButton()
    {
        PlayerPrefs.SetInt("Guide", 3);
        NewPlayerGuideFunc.isNewPlayerGuide = false;
        // A new UserHelper supplies the current gold and diamond counts for the affordability
        // checks.
        UserHelper userHelper = new UserHelper();
        userHelper.initUserMessage();

        //监测金币是否足够买车
        if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100003)
        {
            if (userHelper.goldNumber >= carDataList[carOrder].getCarDataMessage().buyPrice)
            {
                if (NewPlayerGuideFunc.isNewPlayerGuide)
                {
                    carDataList[carOrder].isLocked = false;
                    //更新**数据的方法
                    carDataList[carOrder].saveUserCarDataMessage();
                    PlayerPrefs.SetInt("CarId", carDataList[carOrder].id);
                    SetCarIsLock();
                    if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100003)
                    {
                        bool isThree = true;
                        if (carOrder == 0)
                        {
                            isThree = false;
                        }
                        MainScreenTopDataManager.instance.UpDateCoinLabel(-(int)carDataList[carOrder].getCarDataMessage().buyPrice, isThree);
                    }
                    else
                    {
                        MainScreenTopDataManager.instance.UpDateDiamonLabel(-(int)carDataList[carOrder].getCarDataMessage().buyPrice, 0);
                    }
                }
                else
                {
                    // Enough gold: a confirmation dialog receives the car, this object's name and
                    // "PayResult", the name of the method that reads the result string.
                    obj = GeneralUtil.GeneralNoticeButton();
                    obj.GetComponent<GeneralManager>().SetBuyCarData(carDataList[carOrder], gameObject.name, "PayResult", false);
                }
            }
            else
            {
                // Not enough gold: the notice receives the price cast to int.
                GeneralUtil.generalNoCoinNotice((int)carDataList[carOrder].getCarDataMessage().buyPrice);
            }
        }
        else if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100002)
        {
            if (userHelper.diamondsNumber >= carDataList[carOrder].getCarDataMessage().buyPrice)
            {
                obj = GeneralUtil.GeneralNoticeButton();
                obj.GetComponent<GeneralManager>().SetBuyCarData(carDataList[carOrder], gameObject.name, "PayResult", false);
            }
            else
            {
                // Too few diamonds: a diamond pack is offered instead of a confirmation.
                GeneralUtil.GetNoDiamonPackage();
            }
        }
        else if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100001)
        {
            // Cars with id 100001: when isPopup is set a gift pack for this car is offered;
            // otherwise ToolsUtil.Buy starts payment with the car id, the raw buyPrice that
            // SetCarIsLock divides by 100 for display, and the callback target.
            if (ToolsUtil.isPopup)
            {
                GeneralUtil.BuyCarGiftPackage(carDataList[carOrder]);
            }
            else
            {
                ToolsUtil.Buy(carDataList[carOrder].getCarDataMessage().id.ToString(), (int)carDataList[carOrder].getCarDataMessage().buyPrice, gameObject.name, "PayResult");
            }
        }
    }

    /// <summary>
    /// Expects a "|"-separated string whose first field is "0" on success; any other first field,
    /// including an empty input, counts as failure.
    /// </summary>
    public void PayResult(string _code)
    {
        string[] payResults = _code.Split('|');
        if (payResults[0].Equals("0"))
        {
            // The price is read before SetCarIsLock reloads carDataList and re-reads carOrder from
            // CarId.
            int buyMoney = (int)carDataList[carOrder].getCarDataMessage().buyPrice;
            //---
            carDataList[carOrder].isLocked = false;
            carDataList[carOrder].saveUserCarDataMessage();
            PlayerPrefs.SetInt("CarId", carDataList[carOrder].id);
            // Rebuilds the panel so the lock, price and Buy button give way to Refit.
            SetCarIsLock();
            //--
            if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100003)
            {
                // Coins are deducted through the top bar; the flag is false only for the first
                // car.
                MainScreenTopDataManager.instance.UpDateCoinLabel(-buyMoney, !carOrder.Equals(0));
            }
            else if (carDataList[carOrder].getCarDataMessage().buyTokenId == 100002)
            {
                MainScreenTopDataManager.instance.UpDateDiamonLabel(-buyMoney,0);
            }
            else
            {
                // Purchases with id 100001 add the price to rechargeMoney and save the user data
                // instead of deducting a currency.
                MainScreenTopDataManager.instance.userHelper.rechargeMoney += buyMoney;
                MainScreenTopDataManager.instance.userHelper.saveUserMessage(!carOrder.Equals(0));
            }
            // Counts one purchase toward missions tied to attribute 9.
            MissionHelper.UpdateMissionDataByMissionAttribute(new int[] { 9 }, new float[] { 1 });
            ToolsUtil.pushToast(MyLocalization.getMessageByKey("BUYSUCCESS", Language.chinese));
        }
        else
        {
            ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED", Language.chinese));
        }
    }
    #endregion

    /// <summary>
    /// /开始游戏
    /// </summary>
    public void OnClickStartButton()
    {
        //新手引导
        if (NewPlayerGuideFunc.isNewPlayerGuide)
        {
            // Tutorial path: entry 15 of table 0 is switched to mode 1 with a fixed rule set, and
            // its trackId picks the race scene; a track id outside 1–6 leaves the loading screen's
            // scene unset.
            List<LevelData> levelDatas = LevelDataHelper.getLevelDataList(0, "CommonLevelDataTable");
            levelDatas[15].GameMode = 1;
            levelDatas[15].baseRule = new int[] { 7, 1, 7, -1, -1 };

            loadingObj = (GameObject)Instantiate(Resources.Load("Loading/LoadingUIRoot"));
            switch (levelDatas[15].trackId)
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
            }
            // The tutorial race uses the car with id "6" whatever carOrder is, with gameMode 0.
            UserCarData userCarData = UserCarData.getUserCarDataById("6");

            LevelEnsure.levelData = levelDatas[15];
            LevelEnsure._userCarData = userCarData;
            LevelEnsure.gameMode = 0;

            // Returns before the lock check, so the tutorial never opens the buy flow.
            return;
        }

        // Pressing Start on a locked car opens the buy flow and plays the button tween backwards
        // instead of leaving the page.
        if (carDataList[carOrder].isLocked)
        {
            OnClickBuyButton();
            startButton.GetComponent<UIPlayTween>().Play(false);
        }
        else
        {
            // Saving SceneOrder 1 makes PackageFrame skip its offers until the value is set back
            // to 0.
            MainScreenObjManager.instance.sceneOrder = 1;
            PlayerPrefs.SetInt("SceneOrder", 1);
            MainScreenObjManager.instance.selectCarObj.SetActive(false);
            MainScreenObjManager.instance.carsObj.SetActive(false);  //3color car
            MainScreenObjManager.instance.carBarn.SetActive(false);   //car barn
            MainScreenObjManager.instance.gameLevelSelectObj.SetActive(true);   //choose game map
            GameModeSelectManager.instance.modeSelectObj.SetActive(true);  //choose game mode

            startButton.GetComponent<UIPlayTween>().Play(true);
        }
    }
}
