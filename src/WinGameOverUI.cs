/*
 * Runs the end-of-race result screen. SetGameWinAndFail feeds race statistics to mission trackers,
 * then tests the end data against the level's type and mode rules and opens card selection through
 * OnClickContinueButton, the loss panel through SetLose, or, for level type 2,
 * SetWinGameOverReward directly. SetWinGameOverReward grants experience and rewards, advances
 * level progress, saves, and starts the first count-up. Update then counts four digit-sprite rows
 * up in turn through the isStrack, isPerformance, isAdd and isTotal flags. The button handlers
 * reload the track or return to the main screen through a loading prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinGameOverUI : MonoBehaviour
{
    //win和fail的gameobject
    public GameObject winTopSprite;
    public GameObject failureTopSprite;
    public GameObject selectCardObj;
    public AudioClip winMusic;
    public AudioClip failMusic;
    public AudioClip numRollMusic;

    public GameObject winSprite;
    public GameObject loseSprite;

    /// <summary>
    /// Digit sprites for the first counted row, left to right; Update shows one per digit of the
    /// running value and hides the rest.
    /// </summary>
    public UISprite[] strackReward;
    public  GameObject strackRewardObj;
    /// <summary>
    /// Index 0 is the coin icon and index 1 the integral icon; level type 2 hides the first and
    /// shows the second, and addCoinOrIntegral and totalCoinOrintegral use the same layout.
    /// </summary>
    public UISprite[] strackCoinOrIntegral;
    public GameObject performanceRewardObj;
    public GameObject addRewardObj;
    public UISprite[] addCoinOrIntegral;
    public UISprite twoRewardTokenSprite;
    public UILabel twoRewardLabel;
    public GameObject totalRewardObj;
    public UISprite[] totalCoinOrintegral;
    public GameObject totalDiamonObj;
    /// <summary>
    /// Digit row for the diamond total, filled by Update only while the total phase runs and the
    /// level's GameMode is 1.
    /// </summary>
    public UISprite[] totalDiamonNumSprite;
    /// <summary>
    /// Target values for the strack, performance and add rows, set by SetWinGameOverReward and
    /// counted up to by Update.
    /// </summary>
    int strackRewardNum;
    public UISprite[] performanceReward;
    int performanceRewardNum;
    public UISprite[] addReward;
    int addRewardNum;
    public UISprite[] totalReward;

    public UIButton continueChallengeButton;
    public UIButton backButton;
    /// <summary>
    /// Time.time when the current count-up phase began; each phase change in Update resets it so
    /// the next row starts from zero.
    /// </summary>
    private float time;
    /// <summary>
    /// Target of the last row; in level type 2 it is also the value passed to upLoadIntegral and to
    /// the mission update.
    /// </summary>
    private int totalNum;
    private LevelData _levelData;
    List<LevelData> careerLevelDataList = new List<LevelData> ();
    List<LevelData> careerExpertDataList = new List<LevelData> ();
    /// <summary>
    /// Set from the caller's result and forced to false by SetLose; OnClickContinueButton and
    /// GameOverGuide branch on it.
    /// </summary>
    bool iswin;
    /// <summary>
    /// Clip volume: 1 while the "Music" preference is 0, otherwise 0.
    /// </summary>
    float volume;
    private UserHelper userHelper = new UserHelper ();
    private VipData vipData = new VipData ();
    /// <summary>
    /// Count-up phase flags read by Update in this order; finishing one phase switches on the next
    /// within the same frame, and isTotal stays on once reached, so the total row is redrawn every
    /// frame.
    /// </summary>
    private bool isStrack = false;
    private bool isPerformance = false;
    private bool isAdd = false;
    private bool isTotal = false;
    private GameObject loadingObj;
    /// <summary>
    /// Race statistics from the caller, used for mission progress and for the daily and
    /// championship rewards.
    /// </summary>
    private AchievementInfo achievementInfo;
    // Use this for initialization
    void Start ()
    {
    }

    public void initGameOverUI ()
    {
        winTopSprite.SetActive (false);
        failureTopSprite.SetActive (false);
        selectCardObj.SetActive (false);
    }

    /// <summary>
    /// 设置游戏失败和胜利
    /// </summary>
    /// <param name="_isWin">If set to <c>true</c> is win.</param>
    public void SetGameWinAndFail (bool _isWin, GameEndData gameEndData, AchievementInfo _achievementInfo)
    {
        achievementInfo = _achievementInfo;
        //初始化UI页面
        initGameOverUI ();
        float musicState = PlayerPrefs.GetInt ("Music", 0);
        iswin = _isWin;
        // A "Music" value of 0 means sound on; any other stored value mutes the clips this class
        // plays with volume.
        if (musicState == 0) {
            volume = 1f;
        } else {
            volume = 0f;
        }

        // The two lists are the CareerDataManager lists themselves, and LevelData must be a class
        // for the state assignments below to compile, so changes made to these entries and to
        // _levelData are seen by LevelEnsure and CareerDataManager.
        _levelData = LevelEnsure.levelData;
        careerLevelDataList = CareerDataManager.careerModeDataList;
        careerExpertDataList = CareerDataManager.careerExpertDataList;
        
        // Each mission id pairs with the value at the same index in the next array; the two drift
        // entries and the mileage are divided by 1000, so 2500 becomes 2.5. GameInUI.instance and
        // achievementInfo must be non-null here.
        int[] missionidArray = new int[]{7,14,4,2,5,12,3};
        float[] missionParameterArray = new float[]{1f,GameInUI.instance.totalDriftDistance/1000f,GameInUI.instance.totalDriftDistance/1000f,achievementInfo.m_fFlyTimeTotal,achievementInfo.m_nNpcDestroyedCnt,achievementInfo.m_fMileage/1000f, achievementInfo.m_fJumpNum};
        //普通模式_完成关卡进度
        MissionHelper.UpdateMissionDataByMissionAttribute(missionidArray,missionParameterArray);

        // The destroyed-NPC count is truncated to int before it is passed.
        SevenDayMissionData.updateMessionProgress(2,(int)achievementInfo.m_nNpcDestroyedCnt);
        // A winning result still has to meet the level's own rule: passing leads to card selection
        // through OnClickContinueButton, failing leads to SetLose, and a mode value with no case
        // shows neither panel.
        if (_isWin) {
            switch (_levelData.LevelType) {
            case 0:
                SevenDayMissionData.updateMessionProgress (1, 1);
                #region
                if (LevelEnsure.gameMode == 0) {
                    switch (_levelData.GameMode) {
                    case 1:

                        // baseRule[1] is the worst rank that still passes, so with 3 a rank of 2
                        // or 3 passes and 4 loses.
                        if (gameEndData.carRank <= _levelData.baseRule [1]) {
                            OnClickContinueButton ();
                        } else {
                            SetLose ();
                        }
                        break;
                    case 2:
                        if (gameEndData.timeRest > 0) {
                            OnClickContinueButton ();
                        } else {
                            SetLose ();
                        }
                        break;
                    case 3:
                        if (gameEndData.koTimeRest > 0) {
                            OnClickContinueButton ();
                        } else {
                        SetLose ();
                        }
                        break;
                    case 4:
                        if (iswin) {
                            OnClickContinueButton ();
                        } else {
                            SetLose ();
                        }
                        break;
                    default:
                        break;
                    }
                } else if (LevelEnsure.gameMode == 1) {
                    switch (_levelData.expertGameMode) {
                    case 0:
                        // Expert mode 0 passes only with health left above zero.
                        if (gameEndData.fHP > 0) {
                            OnClickContinueButton ();
                        } else {
                            SetLose ();
                        }

                        break;
                    case 1:
                        if (gameEndData.carRank <= _levelData.baseRule [1]) {
                            OnClickContinueButton ();
                        } else {
                            SetLose ();
                        }
                        break;
                    case 2:

                        if (gameEndData.carRank <= _levelData.baseRule [1]) {
                            OnClickContinueButton ();
                        } else {
                            SetLose ();
                        }

                        break;
                    default:
                        break;
                    }
                }
                #endregion
                break;
            // Level type 1 uses its own mode numbering, and mode 1 passes with no check.
            case 1:
                SevenDayMissionData.updateMessionProgress (7, 1);
                #region
                switch (_levelData.GameMode) {
                case 1:
                    OnClickContinueButton ();
                    break;
                case 2:
                    if (gameEndData.carRank <= _levelData.baseRule [1]) {
                        OnClickContinueButton ();
                    } else {
                        SetLose ();
                    }
                    break;
                case 3:
                    if (gameEndData.timeRest > 0) {
                        OnClickContinueButton ();
                    } else {
                        SetLose ();
                    }
                    break;
                default:
                    break;
                }
                #endregion
                break;
            // Level type 2 skips the rule checks and card selection and opens the reward panel
            // directly.
            case 2:
                SetWinGameOverReward(); 
                break;
            }
        } else {
            SetLose (); 
        }
    }
    //胜利UI弹出
    public void SetWinGameOverReward ()
    {
        // Opens the win panel, grants experience and the rewards for the level type, updates level
        // progress, saves level and user data, and arms the first count-up row for Update.
        GameOverGuide ();
        winTopSprite.SetActive (true);
        selectCardObj.SetActive (false);
        AudioSource.PlayClipAtPoint(SoundManager.Fail_wooshClip,transform.position,SoundManager.vol);
        // Resets the performance and add rows to a single "0" digit before counting starts;
        // addReward must be at least as long as performanceReward.
        for (int i = 0; i < performanceReward.Length; i++) {
            if (i <= 0) {
                performanceReward [i].gameObject.SetActive (true);
                addReward [i].gameObject.SetActive (true);
                performanceReward [i].spriteName = "car_jiesuan_shu0";
                addReward [i].spriteName = "car_jiesuan_shu0";
            } else {
                performanceReward [i].gameObject.SetActive (false);
                addReward [i].gameObject.SetActive (false);
            }
        }

        // The total row likewise starts at one "0", and isTotal is cleared so it is not redrawn
        // until the add phase finishes.
        for (int i = 0; i < totalReward.Length; i++) {
            if (i <= 0) {
                totalReward [i].gameObject.SetActive (true);
                totalReward [i].spriteName = "car_jiesuan_shu0";
            } else {
                totalReward [i].gameObject.SetActive (false);
            }
        }
        isTotal = false;
        winSprite.SetActive (true);
        loseSprite.SetActive (false);

        AudioSource.PlayClipAtPoint (winMusic, transform.position, volume);
        AudioSource.PlayClipAtPoint (numRollMusic, transform.position, volume);

        // Picks the VIP record whose vipLevel matches the user's; the last match wins, and with no
        // match vipData keeps its earlier value, which starts as a new VipData.
        List<VipData> vipLevelList = VipData.getAllVipDataList ();
        userHelper.initUserMessage ();
        for (int i = 0; i < vipLevelList.Count; i++) {
            if (userHelper.vipLevel == vipLevelList [i].vipLevel) {
                vipData = vipLevelList [i];
            }
        }

        float _addexpNum = 0;
        // A first clear (PassLevelNum 0 or lower) uses the first-time experience and later clears
        // use the repeat value. The VIP bonus scales it and the result is floored, so 100 with
        // expAdd 0.25 adds 125.
        if (_levelData.PassLevelNum <= 0) {
            _addexpNum = _levelData.FirstAddPlayerExp;
        } else {
            _addexpNum = _levelData.RepeatAddPlayerExp;
        }
        _addexpNum = (1 + vipData.expAdd) * _addexpNum;
        userHelper.currentExp = userHelper.currentExp + Mathf.FloorToInt(_addexpNum);
        
        MissionHelper.UpdateMissionDataByMissionAttribute(new int[]{8,1},new float[]{1f,1f});

        SevenDayMissionData.updateMessionProgress(3,1);
        
        // Each case sets its own labels, buttons and targets; for any other level type only the
        // save at the end runs.
        switch (_levelData.LevelType) {
        case 0:
            twoRewardLabel.text = MyLocalization.getMessageByKey ("PERFORMANCE", Language.chinese);
            twoRewardTokenSprite.SetDimensions (40, 38);
            // Continue is offered only when a non-null next career entry exists; otherwise the
            // back button is shown.
            if (_levelData.id + 1 < careerLevelDataList.Count) {
                if (careerLevelDataList [_levelData.id + 1] != null) {
                    continueChallengeButton.gameObject.SetActive (true);
                    backButton.gameObject.SetActive (false);
                } else {
                    continueChallengeButton.gameObject.SetActive (false);
                    backButton.gameObject.SetActive (true);
                }
            } else {
                continueChallengeButton.gameObject.SetActive (false);
                backButton.gameObject.SetActive (true);
            }

            // The unlock tables are matched by index: a level unlocks daily invitation id i+1 (ids
            // start at 1) when its chapter and small number equal entry i, and only the first
            // still-locked match is unlocked.
            for (int i = 0; i < DayilyInvitationUnlockControl.UNLOCK_CHAPTERS.Length; i++) {

                if (_levelData.LevelChapter == DayilyInvitationUnlockControl.UNLOCK_CHAPTERS [i] && _levelData.levelSmallNum == DayilyInvitationUnlockControl.UNLOCK_LEVELS [i] && !DayilyInvitationUnlockControl.getDayilyInvitationStateById (i + 1)) {
                    DayilyInvitationUnlockControl.unLockEqupMentStateById (i + 1);
                    break;
                }

            }

            if (LevelEnsure.gameMode == 0) {
                //通关以后更新关卡通关数据
                ToolsUtil.userEvent("1","challenge_normal_state",_levelData.LevelChapter.ToString()+"-"+_levelData.levelSmallNum.ToString(),"0");
                // Progress moves only when the next level's state is 0: this level becomes 1, the
                // next becomes 2, and the next level's chapter is saved as "LevelChapter".
                // Replaying a level whose successor already has another state leaves both
                // unchanged.
                if (_levelData.id + 1 < careerLevelDataList.Count) {
                    if (careerLevelDataList [_levelData.id + 1].LevelState == 0) {
                        careerLevelDataList [_levelData.id].LevelState = 1;
                        careerLevelDataList [_levelData.id + 1].LevelState = 2;
                        PlayerPrefs.SetInt ("LevelChapter", careerLevelDataList [_levelData.id + 1].LevelChapter);
                        careerLevelDataList [_levelData.id].updateDataMessage ();
                        careerLevelDataList [_levelData.id + 1].updateDataMessage ();
                    }
                }
             
                if (_levelData.PassLevelNum <= 0) {
                    // FloorToInt drops any fraction of the VIP-scaled reward. For example,
                    // 100 * 1.5 gives 150, while 101 * 1.25 gives 126.25, which is shown as 126.
                    strackRewardNum = Mathf.FloorToInt (LevelEnsure.levelData.FirstCoinRewardNum * (1 + vipData.rewardAdd));
                    // Performance is the coin count collected in the race, added to the VIP-scaled
                    // base: with base 100, rewardAdd 0.5 and 37 coins, the rows count to 150, 37
                    // and 0, with a total of 187.
                    performanceRewardNum = GameInUI.instance.coinNum;
                    addRewardNum = 0;
                    totalNum = Mathf.FloorToInt (LevelEnsure.levelData.FirstCoinRewardNum * (1 + vipData.rewardAdd) + GameInUI.instance.coinNum);
                    isStrack = true;
                    time = Time.time;

                    // Rewards change the in-memory user here and are written by saveUserMessage at
                    // the end; PassLevelNum rising to 1 sends the next clear to the repeat branch.
                    userHelper.goldNumber = userHelper.goldNumber + totalNum;
                    userHelper.diamondsNumber += LevelEnsure.levelData.FirstDiamonRewardNum;
                    _levelData.PassLevelNum += 1;
                } else {
                    strackRewardNum = Mathf.FloorToInt (LevelEnsure.levelData.RepeatCoinRewardNum * (1 + vipData.rewardAdd));
                    performanceRewardNum = GameInUI.instance.coinNum;
                    addRewardNum = 0;
                    totalNum = Mathf.FloorToInt (LevelEnsure.levelData.RepeatCoinRewardNum * (1 + vipData.rewardAdd) + GameInUI.instance.coinNum);
                    isStrack = true;
                    time = Time.time;

                    userHelper.goldNumber = userHelper.goldNumber + totalNum;
                    userHelper.diamondsNumber += LevelEnsure.levelData.RepeatDiamonRewardNum;
                }

            } else if (LevelEnsure.gameMode == 1) {
                ToolsUtil.userEvent("1","challenge_expert_state",_levelData.LevelChapter.ToString()+"-"+_levelData.levelSmallNum.ToString(),"0");
                //关卡通关状态+1
                if (_levelData.id + 1 < careerExpertDataList.Count && LevelEnsure.levelData.LevelChapter == careerExpertDataList[_levelData.id + 1].LevelChapter) {
                    if (careerExpertDataList [_levelData.id + 1].ExpertLevelState == 0) {
                        careerExpertDataList [_levelData.id].ExpertLevelState = 1;
                        careerExpertDataList [_levelData.id].updateDataMessage ();
                        careerExpertDataList [_levelData.id + 1].ExpertLevelState = 2;
                        careerExpertDataList [_levelData.id + 1].updateDataMessage ();
                    }
                }

                //关卡通关以后更新金币钻石
                if (_levelData.PassLevelNum <= 0) {
                    strackRewardNum = Mathf.FloorToInt (LevelEnsure.levelData.FirstCoinRewardNum * (1 + vipData.rewardAdd));
                    performanceRewardNum = GameInUI.instance.coinNum;
                    addRewardNum = 0;
                    totalNum = Mathf.FloorToInt (LevelEnsure.levelData.FirstCoinRewardNum * (1 + vipData.rewardAdd) + GameInUI.instance.coinNum);
                    isStrack = true;
                    time = Time.time;
                    userHelper.goldNumber = userHelper.goldNumber + totalNum;
                    userHelper.diamondsNumber += LevelEnsure.levelData.FirstDiamonRewardNum;
                    _levelData.PassLevelNum += 1;
                } else {
                    strackRewardNum = int.Parse ((LevelEnsure.levelData.RepeatCoinRewardNum * (1 + vipData.rewardAdd)).ToString ());
                    performanceRewardNum = GameInUI.instance.coinNum;
                    addRewardNum = 0;
                    totalNum = Mathf.FloorToInt (LevelEnsure.levelData.RepeatCoinRewardNum * (1 + vipData.rewardAdd) + GameInUI.instance.coinNum);
                    isStrack = true;
                    time = Time.time;
                    userHelper.goldNumber = userHelper.goldNumber + totalNum;
                    userHelper.diamondsNumber += LevelEnsure.levelData.RepeatDiamonRewardNum;
                }
            }

            break;
        case 1:
            ToolsUtil.userEvent("2","challenge_dailyinvitation_state",_levelData.LevelChapter.ToString()+"-"+_levelData.levelSmallNum.ToString(),"0");
            continueChallengeButton.gameObject.SetActive(true);
            backButton.gameObject.SetActive(false);
            // Daily mode 1 switches the add icon to diamonds and shows the diamond total; its
            // first two rows come from m_fCoinCntX1 and m_fCoinCntX2, truncated to int.
            if (_levelData.GameMode == 1) {
                twoRewardLabel.text = MyLocalization.getMessageByKey ("TWOREWARD", Language.chinese);
                twoRewardTokenSprite.SetDimensions (58, 46);

                addCoinOrIntegral [0].spriteName = "car_xuanche_zuanshi";
                totalDiamonObj.SetActive (true);
                performanceRewardNum = (int)achievementInfo.m_fCoinCntX2;
                strackRewardNum = (int)(achievementInfo.m_fCoinCntX1);
            } else {
                strackRewardNum = Mathf.FloorToInt (LevelEnsure.levelData.FirstCoinRewardNum * (1 + vipData.rewardAdd));
                performanceRewardNum = GameInUI.instance.coinNum;
            }
            // The add row counts diamonds: the level's first-clear diamond reward plus the
            // diamonds collected, so 5 plus 3 collected gives 8, and the same sum is added to the
            // user.
            addRewardNum =  LevelEnsure.levelData.FirstDiamonRewardNum+(int)achievementInfo.m_fDiamondCnt;
                // In both branches above, the gold total is FirstCoinRewardNum scaled by VIP plus
                // the race coins.
                totalNum = Mathf.FloorToInt (LevelEnsure.levelData.FirstCoinRewardNum * (1 + vipData.rewardAdd) + GameInUI.instance.coinNum);
                isStrack = true;
                time = Time.time;

                userHelper.goldNumber += totalNum;

                userHelper.diamondsNumber += addRewardNum;


                break;
            case 2:

                // Championship results are counted in integral instead of coins: icons and row
                // labels are switched, and no gold or diamonds are granted.
                ToolsUtil.userEvent("3","challenge_championships_state",_levelData.LevelChapter.ToString()+"-"+_levelData.levelSmallNum.ToString(),"0");
                continueChallengeButton.gameObject.SetActive(true);
                backButton.gameObject.SetActive(false);
                performanceRewardObj.SetActive(false);
                strackCoinOrIntegral [0].gameObject.SetActive (false);
                strackCoinOrIntegral [1].gameObject.SetActive (true);
                addCoinOrIntegral [0].gameObject.SetActive (false);
                addCoinOrIntegral [1].gameObject.SetActive (true);
                totalCoinOrintegral [0].gameObject.SetActive (false);
                totalCoinOrintegral [1].gameObject.SetActive (true);
                strackRewardObj.transform.GetChild (0).GetComponent<UILabel> ().text = MyLocalization.getMessageByKey ("GETINTEGRAL", Language.chinese);
                addRewardObj.transform.GetChild (0).GetComponent<UILabel> ().text = MyLocalization.getMessageByKey ("BIAOXIANINTEGRAL", Language.chinese);
                totalRewardObj.transform.GetChild (0).GetComponent<UILabel> ().text = MyLocalization.getMessageByKey ("TOTALINTEGRAL", Language.chinese);
                // A bonus of 250.7 gives a first row of 250. Random.Range with int bounds excludes
                // the upper bound, so the add row is 101 to 1998, and with 500 the total is
                // floor(750.7) = 750.
                strackRewardNum = (int)achievementInfo.m_fExtBonus;
                addRewardNum = (Random.Range (101, 1999));
                totalNum = Mathf.FloorToInt (addRewardNum + achievementInfo.m_fExtBonus);
                if(_levelData.LevelType == 2){
                    MissionHelper.UpdateMissionDataByMissionAttribute(new int[]{6,16},new float[]{1f,totalNum});
                }

                // The total is passed on with the level's GameMode, and the count-up starts right
                // after.
                ServerMidRequestControl.upLoadIntegral (totalNum, _levelData.GameMode);
                isStrack = true;
                time = Time.time;

                break;
            default:
                break;
        }
        // Runs for every level type after the rewards above, so the level and user changes are
        // written together.
        _levelData.updateDataMessage ();
        userHelper.saveUserMessage (true);
    }

    //失败UI弹出
    void SetLose ()
    {
        // Forces a loss even if the caller reported a win, so a later OnClickContinueButton call
        // opens the failure panel.
        iswin = false;
        GameOverGuide ();
        switch (_levelData.LevelType) {
        case 0:
            // The last argument is "1" for a loss, where the win paths pass "0".
            ToolsUtil.userEvent("1","challenge_normal_state",_levelData.LevelChapter.ToString()+"-"+_levelData.levelSmallNum.ToString(),"1");
            break;
        case 1:
            ToolsUtil.userEvent("2","challenge_dailyinvitation_state",_levelData.LevelChapter.ToString()+"-"+_levelData.levelSmallNum.ToString(),"1");
            break;
        case 2:
            ToolsUtil.userEvent("3","challenge_championships_state",_levelData.LevelChapter.ToString()+"-"+_levelData.levelSmallNum.ToString(),"1");
            break;
        default:
            break;
        }
        AudioSource.PlayClipAtPoint(failMusic, transform.position, volume);
        AudioSource.PlayClipAtPoint(SoundManager.Fail_wooshClip,transform.position,SoundManager.vol);
        // The loss reuses the win top panel, with loseSprite shown in place of winSprite.
        winTopSprite.SetActive (true);
        winSprite.SetActive (false);
        loseSprite.SetActive (true);

        // Package offers appear only once the "StrengthenUpgradeGuide" preference is no longer 1
        // and no guide view is showing. They read entries 7, 8 and 9 of the car list, which must
        // have at least ten entries.
        if (PlayerPrefs.GetInt ("StrengthenUpgradeGuide", 1) != 1) {
            if (!NewPlayerGuideFunc.isGuideViewShow ()) {
                List<UserCarData> userCarDataList = UserCarData.getUserCarDataList (); 
                //通关免费skyking或者bnb以后弹出
                if (userCarDataList[7].isLocked) {
                    if (userCarDataList[8].isLocked || userCarDataList[9].isLocked) {
                        if (PlayerPrefs.GetInt ("TryDrive", 0) == 0) {
                            GeneralUtil.GetBigPackage(12);
                        }else if (PlayerPrefs.GetInt ("Package_HaoHua", 0) == 0) {
                            GeneralUtil.GetBigPackage(13);
                        }
                    }
                } else {
                    //试驾了skyking和bnb以后弹出
                    if (userCarDataList [8].isLocked && userCarDataList [9].isLocked) {
                        if (PlayerPrefs.GetInt ("Package_TuHao", 0) == 0) {
                            GeneralUtil.GetBigPackage(12);
                        }
                    }
                }

                //通关phantom和sala以后弹出
                if (!userCarDataList [8].isLocked || !userCarDataList [9].isLocked) {
                    
                    if (PlayerPrefs.GetInt ("Package_BuJian", 0) == 0) {
                        GeneralUtil.GetBigPackage(14);
                    }
                }
            }

        }
    }

    // Update is called once per frame

    void Update ()
    {
        //数值动态变化
        if (isStrack) {
            // Mathf.Lerp clamps its factor to 0..1 and the factor grows by 0.5 per second, so each
            // row reaches its target in two seconds; with a target of 150, one second in shows 75.
            // Each digit maps to the sprite "car_jiesuan_shu" plus that digit, and digits beyond
            // the sprite count are not drawn.
            int tempNum = (int)Mathf.Lerp (0, strackRewardNum, (Time.time - time) * .5f);
            char[] numStr = tempNum.ToString ().ToCharArray ();
            for (int i = 0; i < strackReward.Length; i++) {
                if (i < numStr.Length) {
                    strackReward [i].gameObject.SetActive (true);
                    strackReward [i].spriteName = "car_jiesuan_shu" + numStr [i];
                } else {
                    strackReward [i].gameObject.SetActive (false);
                }

            }
            // A phase ends once its value reaches the target, so a target of 0 ends on the first
            // frame, and the next phase then runs in this same frame from a fresh start time.
            if (tempNum >= strackRewardNum) {
                isPerformance = true;
                isStrack = false;
                time = Time.time;
            }
        }
        if (isPerformance) {
            int tempNum = (int)Mathf.Lerp (0, performanceRewardNum, (Time.time - time) * .5f);
            // The performance and total rows pad to two digits (7 shows as "07"); the strack and
            // add rows do not.
            char[] numStr = string.Format ("{0:00}", tempNum).ToCharArray ();
            for (int i = 0; i < performanceReward.Length; i++) {
                if (i < numStr.Length) {
                    performanceReward [i].gameObject.SetActive (true);
                    performanceReward [i].spriteName = "car_jiesuan_shu" + numStr [i];
                } else {
                    performanceReward [i].gameObject.SetActive (false);
                }

            }
            if (tempNum >= performanceRewardNum) {
                isAdd = true;
                isPerformance = false;
                time = Time.time;
            }
        }
        if (isAdd) {
            int tempNum = (int)Mathf.Lerp (0, addRewardNum, (Time.time - time) * .5f);
            char[] numStr = string.Format ("{0:0}", tempNum).ToCharArray ();
            for (int i = 0; i < addReward.Length; i++) {
                if (i < numStr.Length) {
                    addReward [i].gameObject.SetActive (true);
                    addReward [i].spriteName = "car_jiesuan_shu" + numStr [i];
                } else {
                    addReward [i].gameObject.SetActive (false);
                }

            }
            if (tempNum >= addRewardNum) {
                isTotal = true;
                isAdd = false;
                time = Time.time;
            }
        }
        // isTotal is never cleared here, so the total row keeps being redrawn at its final value.
        if (isTotal) {
            int tempNum = (int)Mathf.Lerp (0, totalNum, (Time.time - time) * .5f);
            char[] numStr = string.Format ("{0:00}", tempNum).ToCharArray ();
            for (int i = 0; i < totalReward.Length; i++) {
                
                
                
                if (i < numStr.Length) {
                    totalReward [i].gameObject.SetActive (true);
                    totalReward [i].spriteName = "car_jiesuan_shu" + numStr [i];
                } else {
                    totalReward [i].gameObject.SetActive (false);
                }
                
            }
            // GameMode is checked whatever the level type, and the diamond row counts up to
            // addRewardNum on the total phase's timer.
            if (_levelData.GameMode == 1) {
                int tParomNum = (int)Mathf.Lerp (0, addRewardNum, (Time.time - time) * .5f);
                char[] tParomnumStr = string.Format ("{0:0}", tParomNum).ToCharArray ();
                for (int i = 0; i < totalDiamonNumSprite.Length; i++) {
                    
                    if (i < tParomnumStr.Length) {
                        totalDiamonNumSprite [i].gameObject.SetActive (true);
                        totalDiamonNumSprite [i].spriteName = "car_jiesuan_shu" + tParomnumStr [i];
                    } else {
                        totalDiamonNumSprite [i].gameObject.SetActive (false);
                    }
                    

                }
            }
        }
    }

    //点击选牌界面
    public void OnClickContinueButton ()
    {
        
        // Every level type except 2 goes to card selection on a win or to the failure panel on a
        // loss; type 2 returns to the main screen.
        switch (LevelEnsure.levelData.LevelType) {
        default:
            
            if (iswin) {
                // A "TryDrive" value of 1 may request package 12 once; it is then set to 2, so
                // later wins skip this step.
                if (PlayerPrefs.GetInt ("TryDrive", 0) == 1) {
                    if (PlayerPrefs.GetInt ("Package_TuHao", 0) == 0) {
						GeneralUtil.GetBigPackage(12);
                    }
                    PlayerPrefs.SetInt ("TryDrive", 2);
                }

                winTopSprite.SetActive (false);
                selectCardObj.SetActive (true);
                // The card panel gets the VIP record and level data that this class holds at this
                // point.
                selectCardObj.GetComponent<WinGameOverReward> ().SetRewardData (vipData, LevelEnsure.levelData);
            } else {
                
                winTopSprite.SetActive (false);
                failureTopSprite.SetActive (true);
            }
            break;
        case 2:
            BackToMainScreen();
            break;
        }
    }

    public void GameOverGuide ()
    {

        // The guide step runs only during the new-player guide, on level type 0, chapter 1, small
        // number 1 or lower, with "StrengthenUpgradeGuide" still 1. A win on small number 1 goes
        // to GameInUI and a loss to NewPlayerGuideFunc.
        if (NewPlayerGuideFunc.isNewPlayerGuide) {
            if (LevelEnsure.levelData.LevelType == 0 && LevelEnsure.levelData.LevelChapter == 1 && LevelEnsure.levelData.levelSmallNum <= 1 && PlayerPrefs.GetInt ("StrengthenUpgradeGuide", 1) == 1) {
                if (iswin) {
                    if (GameInUI.instance != null) {
                        if (LevelEnsure.levelData.levelSmallNum == 1) {
                            GameInUI.instance.failGameOverGuide ();
                        }

                    }
                } else {
                    NewPlayerGuideFunc.failedGameOverGuide ();
                }
            }
        }
    }

    public void AgainOneTime ()
    {
        // Retrying a level of type 1 uses up one of its canUseNum and saves that before the
        // reload.
        if (_levelData.LevelType == 1) {
            _levelData.canUseNum--;
            _levelData.updateDataMessage();
        }
        gameObject.SetActive (false);
        // Track ids 1 to 6 each pick one scene; for any other id the loading root is still
        // created, but SetSceneName is not called.
        loadingObj = Instantiate (Resources.Load ("Loading/LoadingUIRoot")) as GameObject;
        switch (LevelEnsure.levelData.trackId) {
        case 1:
            loadingObj.GetComponent <Loading> ().SetSceneName ("GameIn_Map1_LianYouChang");
            break;
        case 2:
            loadingObj.GetComponent <Loading> ().SetSceneName ("GameIn_Map2_HuangYuan");
            break;
        case 3:
            loadingObj.GetComponent <Loading> ().SetSceneName ("GameIn_Map3_KuangYeDuShi");
            break;
        case 4:
            loadingObj.GetComponent <Loading> ().SetSceneName ("GameIn_Map4_BaLi");
            break;
        case 5:
            loadingObj.GetComponent <Loading> ().SetSceneName ("GameIn_Map5_ZhongGuoFeng");
            break;
        case 6:
            loadingObj.GetComponent <Loading> ().SetSceneName ("GameIn_Map6_TaiHu");
            break;
        default:
            break;
        }
    }

    public void ContinueChallenge ()
    {
       
        // ContinueChallenge and BackToMainScreen both log the level id and load "MainScreen"; they
        // differ only in the "SceneOrder" value, which is 1 here and 0 there.
        ToolsUtil.userEvent("8","gameover_strengthen_count",_levelData.id.ToString(),"0");
        loadingObj = Instantiate (Resources.Load ("Loading/LoadingUIRoot")) as GameObject;
        loadingObj.GetComponent<Loading> ().SetSceneName ("MainScreen");
        gameObject.SetActive (false);
        PlayerPrefs.SetInt ("SceneOrder", 1);
    }

    public void BackToMainScreen ()
    {
        // OnClickContinueButton also calls this for level type 2 results.
        ToolsUtil.userEvent("8","gameover_strengthen_count",_levelData.id.ToString(),"0");
        loadingObj = Instantiate (Resources.Load ("Loading/LoadingUIRoot")) as GameObject;
        loadingObj.GetComponent<Loading> ().SetSceneName ("MainScreen");
        PlayerPrefs.SetInt ("SceneOrder", 0);
        gameObject.SetActive (false);
    }

}
