/*
 * Drives the game-mode screen as a stack of panels, with the current depth held in ModeNum. Each
 * mode opener hides the mode panels through AllObjEnActive, shows its own panel, stores it in
 * gameModeObjs[0] and sets ModeNum to 1. Deeper levels use gameModeObjs[1] to [3] for depths 2 to
 * 4. OnClickBackButton is reached from the back button or the hardware back key in Update, and it
 * undoes one level; at depth 0 it leaves for the car-selection screen. Other scripts reach the
 * panels through the static instance set in Awake.
 */
using UnityEngine;

public class GameModeSelectManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so the most recently woken instance is the one other scripts see.
    /// </summary>
    public static GameModeSelectManager instance;

    public GameObject modeSelectObj;
    public GameObject careerObj;
    public GameObject CoinChallengeObj;
    public GameObject worldChampionObj;
    public GameObject RewardObj;
    public GameObject levelEnsureObj;
    public GameObject selectCarObj;

    public UIButton backButton;

    /// <summary>
    /// One panel per depth. Mode openers write index 0, and OnClickBackButton reads up to index 3,
    /// so the array needs four slots before depth 4 is used.
    /// </summary>
    [HideInInspector]
    public GameObject[] gameModeObjs;

    //记录当前对象处于第几层
    public int ModeNum;

    [HideInInspector]
    /// <summary>
    /// 生涯赛是否被打开
    /// </summary>
    public bool isCareer;
    /// <summary>
    /// 金币挑战是否被打开
    /// </summary>
    private bool isCoinChallenge;
    /// <summary>
    /// 大奖赛是否被打开
    /// </summary>
    private bool isJingJi;
    /// <summary>
    /// 每日奖励是否被打开
    /// </summary>
    private bool isReward;
    private bool isOnClick;

    // 返回键的播放动画
    private UIPlayTween backButtonPlayTween;

    private GameObject loadingObj;

    private AsyncOperation async;

    private bool isLoading;

    private GameObject musicObj;

    void Awake()
    {
        instance = this;
        ModeNum = 0;
    }
    // Use this for initialization
    void Start()
    {
        // Music is spawned only when nothing tagged BgMusic exists and the Music preference is 0.
        // DontDestroyOnLoad keeps the spawned copy alive across scene loads.
        if (GameObject.FindGameObjectWithTag("BgMusic") == null)
        {
            if (PlayerPrefs.GetInt("Music") == 0)
            {
                musicObj = Resources.Load("Music/BgMusic") as GameObject;
                GameObject _music = GameObject.Instantiate(musicObj) as GameObject;

                GameObject.DontDestroyOnLoad(_music);
            }
        }
        // Stops the device screen from sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        backButtonPlayTween = backButton.GetComponent<UIPlayTween>();
        // Each time this screen starts, it records mode type 1 and resets GameModeStarNum to 0.
        PlayerPrefs.SetInt("GameModeType", 1);

        //获取几星级赛车状态
        int _startGameStarNum = 0;
        PlayerPrefs.SetInt("GameModeStarNum", _startGameStarNum);
    }

    // Update is called once per frame
    void Update()
    {
        // 硬件返回键后处理
        if (DataBaseConnectionControl.isPhyicsKeyDown() && NewPlayerGuideFunc.isGuideViewShow() == false && MainScreenObjManager.instance.sceneOrder == 1 && GeneralUtil.isButtonClick == false && GeneralUtil.isLoading() == false && GeneralUtil.dialog_Level == 0)
        {
            // The hardware back key is handled only when there is no guide view, sceneOrder is 1,
            // no button lock is set, no loading screen is up and the dialog level is 0. While a
            // network loading indicator is shown, the key closes it instead of going back.
            if (GeneralUtil.isWlanLoading)
            {
                GeneralUtil.CloseLoading();
            }
            else
            {
                OnClickBackButton();
            }
        }
    }

    // 变掉所有的
    public void AllObjEnActive()
    {
        // Hides the four mode panels, skipping unassigned ones, and clears the four open flags.
        // RewardObj, levelEnsureObj and selectCarObj are left as they are.
        if (modeSelectObj != null)
        {
            modeSelectObj.SetActive(false);
        }
        if (careerObj != null)
        {
            careerObj.SetActive(false);
        }
        if (CoinChallengeObj != null)
        {
            CoinChallengeObj.SetActive(false);
        }
        if (worldChampionObj != null)
        {
            worldChampionObj.SetActive(false);
        }
        isCareer = false;
        isCoinChallenge = false;
        isJingJi = false;
        isReward = false;
    }

    /// <summary>
    /// 生涯赛被点击
    /// </summary>
    public void OnClickCareerButton()
    {
        // Calling AllObjEnActive first leaves only this mode's panel visible before it is
        // registered as the depth-1 panel.
        AllObjEnActive();
        isCareer = true;
        ModeNum = 1;
        careerObj.SetActive(true);

        gameModeObjs[0] = careerObj;

    }

    /// <summary>
    /// 金币挑战赛被点击
    /// </summary>
    public void OnClickCoinChallengeButton()
    {
        AllObjEnActive();
        CoinChallengeObj.SetActive(true);
        isCoinChallenge = true;
        ModeNum = 1;
        // Coin challenge always opens on its first child with the second child hidden. The first
        // child, not the parent, becomes gameModeObjs[0], so going back hides only that child.
        CoinChallengeObj.transform.GetChild(0).gameObject.SetActive(true);
        CoinChallengeObj.transform.GetChild(1).gameObject.SetActive(false);
        gameModeObjs[0] = CoinChallengeObj.transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// 世界冠军杯被点击
    /// </summary>
    public void OnClickWorldChampionButton()
    {
        // There are three outcomes. If the championship activity is running, data is requested
        // from the server; if only the rank-list activity is running, the panel opens at once;
        // otherwise a not-open notice is shown.
        if(ParamsUtil.championshipsActivity_State())
        {
            ServerMidRequestControl.getChampionShipsFromServer();
        }
        else if(ParamsUtil.championshipsRankListActivity_State())
        {
            SetWorldChampionData();
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("ACTIVITYNOOPEN", Language.chinese),false);
        }
    }

    /// <summary>
    /// 设置世界冠军杯数据
    /// </summary>
    public void SetWorldChampionData()
    {
        // Sends the user event for opening the championship view, then opens the panel at depth 1
        // like the other modes.
        ToolsUtil.userEvent("15", "openChampionshipView", "", "0");
        AllObjEnActive();
        worldChampionObj.SetActive(true);
        isJingJi = true;
        ModeNum = 1;
        gameModeObjs[0] = worldChampionObj.gameObject;
    }

    /// <summary>
    /// 大奖赛被点击
    /// </summary>
    void OnClickDaJiangButton()
    {
        // 还未开启
        GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("PLEASEEXPECT", Language.chinese),false);
    }

    /// <summary>
    /// 返回按钮被点击
    /// </summary>
    public void OnClickBackButton()
    {
        // Cases 1 to 4 each show the panel one level up, hide the current one and decrement
        // ModeNum, and any other value does nothing. For example, at depth 3 this shows
        // gameModeObjs[1], hides gameModeObjs[2] and leaves ModeNum at 2.
        switch (ModeNum)
        {
            // 账本模式
            case 0:
                // Depth 0 leaves the mode screen: level select is hidden, the car views return and
                // the back tween plays in reverse. sceneOrder becomes 0, so Update stops handling
                // the back key.
                MainScreenObjManager.instance.gameLevelSelectObj.SetActive(false);

                MainScreenObjManager.instance.selectCarObj.SetActive(true);
                MainScreenObjManager.instance.carsObj.SetActive(true);
                MainScreenObjManager.instance.carBarn.SetActive(true);
                backButtonPlayTween.GetComponent<UIPlayTween>().Play(false);
                modeSelectObj.SetActive(false);
                MainScreenObjManager.instance.sceneOrder = 0;

                // A pending daily-invitation id other than -1 is appended to a localization key.
                // The resulting message is shown with the DayilyInvitationUnLockGuideButton
                // action.
                if (DayilyInvitationUnlockControl.needGuidDayInvaitationId != -1 && MainScreenObjManager.instance.sceneOrder == 0)
                {
                    string _message = MyLocalization.getMessageByKey("UNLOCK_DAYILYINVITATION_PASSNOTICE" + DayilyInvitationUnlockControl.needGuidDayInvaitationId, Language.chinese);
                    GeneralUtil.GeneralButtonClickNotice(_message, "DayilyInvitationUnLockGuideButton");
                }
                break;

            case 1:
                gameModeObjs[0].SetActive(false);
                modeSelectObj.SetActive(true);
                // The back tween is retargeted to the panel being returned to before it plays
                // forward.
                backButtonPlayTween.tweenTarget = modeSelectObj;
                backButtonPlayTween.Play(true);
                ModeNum--;
                break;

            case 2:
                gameModeObjs[0].SetActive(true);
                gameModeObjs[1].SetActive(false);
                // Going back to a visible career panel that has a SpringPanel resets the spring
                // target to careerPanelTargetPos and moves the panel to careerPanelPos. This case
                // plays no tween.
                if (instance.careerObj.activeSelf == true)
                {
                    if (instance.careerObj.GetComponent<CareerDataManager>().careerPanel.GetComponent<SpringPanel>() != null)
                    {
                        Vector3 _tmpVect = instance.careerObj.GetComponent<CareerDataManager>().careerPanelPos;
                        instance.careerObj.GetComponent<CareerDataManager>().careerPanel.GetComponent<SpringPanel>().target = instance.careerObj.GetComponent<CareerDataManager>().careerPanelTargetPos;
                        instance.careerObj.GetComponent<CareerDataManager>().careerPanel.transform.localPosition = new Vector3(_tmpVect.x, _tmpVect.y, _tmpVect.z);
                    }
                }
                ModeNum--;
                break;

            case 3:
                gameModeObjs[1].SetActive(true);
                gameModeObjs[2].SetActive(false);
                backButtonPlayTween.tweenTarget = gameModeObjs[1];
                backButtonPlayTween.Play(true);
                ModeNum--;
                break;

            case 4:
                gameModeObjs[2].SetActive(true);
                gameModeObjs[3].SetActive(false);
                backButtonPlayTween.tweenTarget = gameModeObjs[2];
                backButtonPlayTween.Play(true);
                ModeNum--;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 样图：从主界面进入到每日邀请界面
    /// </summary>
    public void goToDayilyInvitationView()
    {
        // Jumps from the main screen straight to coin challenge at depth 1. It saves SceneOrder 1
        // and swaps the main-screen views for level select before opening the panel.
        PlayerPrefs.SetInt("SceneOrder", 1);
        MainScreenObjManager.instance.carsObj.SetActive(false);
        MainScreenObjManager.instance.selectCarObj.SetActive(false);
        MainScreenObjManager.instance.gameLevelSelectObj.SetActive(true);
        OnClickCoinChallengeButton();
        ToolsUtil.debugLog("@#$ MainScreenTopButtonManager.goToEquipMentView() DayilyInvitationUnlockControl.needGuidDayInvaitationId=" + DayilyInvitationUnlockControl.needGuidDayInvaitationId);
    }
}
