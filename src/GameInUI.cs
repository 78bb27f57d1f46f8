/*
 * HUD singleton for one race. Awake hides all top-left elements plus the countdown, knockout and
 * game-over objects. It then shows the pieces needed for the level type (0 normal, 1 coin
 * challenge, 2 grand prix) and game mode, and fills the pass-condition label from localized
 * templates. Update polls the current road each frame for player HP and nitro to drive the damage
 * bar, nitro bar and full-nitro effect, and opens pause on Escape. GameOver shows the result panel
 * and hands the outcome to WinGameOverUI. Other scripts use instance to reach shared objects such
 * as countDownTimeObj and maxNitroAccEffect.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameInUI : MonoBehaviour 
{
	public static GameInUI instance;
	
	//左上角元素
	public GameObject[] LeftTopObj;
	public GameObject stopObj;//暂停按钮
	//硬币数量
	public UISprite[] coinNumSprite;
	//钻石数量
	public UISprite[] diamonSprite;
	public GameObject getCoinObj;
	public GameObject getDiamonObj;
	//积分
	public GameObject integralObj;

	public UISprite[] integralSprite;
	//世界冠军名字
	public GameObject worldChampionNameObj;
	public UISprite[] worldChampionName;
	[HideInInspector]
	public int coinNum;
	
	public GameObject carBrokenObj;
	public GameObject gameOverObj;
	
	//加速
	public UISprite nitroYellowSprite;//加速值
	public UISprite nitroWhiteSprite;//加速值
	public UISprite nitroAccSprite;//加速条背景
	public GameObject maxNitroAccEffect;
	public UISprite accBgGround;
	
	//漂移距离
	public GameObject driftDistanceObj;
	[HideInInspector]
	public float totalDriftDistance;
	public UISprite[] driftDistance;
	//冲刺
	public UISprite[] sprintTime;
	public GameObject sprintTimeObj;
	//路点总数与当前路点数
	public UISprite[] totalCheckPoints;
	public UISprite[] getedCheckPoint;
	//击破总数与获得击破数
	public UISprite[] totalKoNum;
	public UISprite[] getedKoNum;
	//我的车血量
	public UISprite carHp;
	private int totalpoint;
	//玩家不可操作的关卡描述
	public UILabel passLevelDescript;
	//设置触屏控制和加速度器的显示按钮
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject driftSprite;
	public UICamera uiCamera;
	//玩家车的级别；
	public UILabel carAttribute;
	private UserCarData userCarData;
	//倒计时～后奖励时间
	public GameObject countDownTimeObj;
	
	//大奖赛淘汰赛计时
	public GameObject eliminateObj;
	
	#region internal functions
	public void Awake()
	{
	   // Set in Awake, ahead of any Start, so other components' Start and Update can reach this
	   // HUD through instance.
	   instance = this;
		//初始化总漂移距离
		totalDriftDistance = totalDriftDistance % 1000;

		userCarData = LevelEnsure._userCarData;
		// The loop starts at 1 so only the first coin digit stays visible; it is set to zero
		// below.
		for(int i = 1;i < coinNumSprite.Length;i ++)
		{
			coinNumSprite[i].gameObject.SetActive(false);
		}
		for(int i = 0; i < LeftTopObj.Length;i ++)
		{
			LeftTopObj[i].SetActive(false);
		}
		coinNumSprite[0].spriteName = "car_youxineizi_shu0";//暂无
		
		countDownTimeObj.SetActive(false);
		
		eliminateObj.SetActive(false);
		
		DateTime time4 = System.DateTime.Now; 
		// LevelType picks the layout. Values other than 0, 1 and 2 leave the integral, coin,
		// champion and nitro objects as the scene has them.
		switch(LevelEnsure.levelData.LevelType)
		{
			case 0://普通赛
				//普通赛
				integralObj.SetActive(false);
				getCoinObj.SetActive(true);
				LeftTopObj[4].SetActive(true);
				worldChampionNameObj.SetActive(false);
				accBgGround.transform.parent.gameObject.SetActive(true);
				// In normal races, gameMode 0 branches on levelData.GameMode and gameMode 1
				// branches on expertGameMode.
				if(LevelEnsure.gameMode == 0)//简单模式
				{
					switch(LevelEnsure.levelData.GameMode)
					{
						case 1://名次
							LeftTopObj[0].SetActive(true);
							// baseRule[1] fills the rank and KO templates; baseRule[3] fills the
							// time templates.
							passLevelDescript.text = string.Format(MyLocalization.getMessageByKey("PASSRANKCONDITION",Language.chinese),LevelEnsure.levelData.baseRule[1]);
							break;
						case 2://时间
							LeftTopObj[1].SetActive(true);
							passLevelDescript.text = string.Format(MyLocalization.getMessageByKey("PASSTIMECONDITION",Language.chinese),LevelEnsure.levelData.baseRule[3]);
							break;
						case 3://KO
							LeftTopObj[3].SetActive(true);
							// The KO target is split into two digit sprites; a target of 12 gives
							// suffixes 1 and 2. The collected counter starts at 00.
							int temp = LevelEnsure.levelData.baseRule[1];
							totalKoNum[0].spriteName = "car_youxinei_zi_" + (temp / 10);
							totalKoNum[1].spriteName = "car_youxinei_zi_" + (temp % 10);
							getedKoNum[0].spriteName = "car_youxinei_zi_0";
							getedKoNum[1].spriteName = "car_youxinei_zi_0";
							passLevelDescript.text = string.Format(MyLocalization.getMessageByKey("PASSKOCONDITION",Language.chinese),LevelEnsure.levelData.baseRule[1]);
							break;
						case 4://讨伐
							LeftTopObj[0].SetActive(true);
							passLevelDescript.text = MyLocalization.getMessageByKey("PASSTAOTAICONDITION",Language.chinese);
							break;
						default:
							break;
					}
				}else if(LevelEnsure.gameMode == 1)//专家模式
				{
					switch(LevelEnsure.levelData.expertGameMode)
					{
						case 0://漂移
							LeftTopObj[0].SetActive(true);
							LeftTopObj[2].SetActive(true);
							break;
						case 1://瞬时奖励
							LeftTopObj[0].SetActive(true);
							break;
						case 2://长距离漂移
							LeftTopObj[0].SetActive(true);
							LeftTopObj[2].SetActive(true);
							break;
						default:
							break;
					}
				}
				break;
			case 1://金币挑战
				integralObj.SetActive(false);
				getCoinObj.SetActive(true);
				LeftTopObj[4].SetActive(true);
				worldChampionNameObj.SetActive(false);
				accBgGround.transform.parent.gameObject.SetActive(true);
				switch(LevelEnsure.levelData.GameMode)
				{
					case 1:
						//金币
						getDiamonObj.SetActive(true);
						passLevelDescript.text = string.Format(MyLocalization.getMessageByKey("SHANGJINSAIPASSDESCRIPT",Language.chinese));
						break;
					case 2://普通模式
						LeftTopObj[0].SetActive(true);
						LeftTopObj[2].SetActive(true);
						passLevelDescript.text = string.Format(MyLocalization.getMessageByKey("PASSRANKCONDITION",Language.chinese),LevelEnsure.levelData.baseRule[1]);
						break;
					case 3://时间竞速模式
						// Sets up the same two-digit KO counter as normal mode 3, but then shows
						// LeftTopObj[1] and the time condition.
						int temp = LevelEnsure.levelData.baseRule[1];
						totalKoNum[0].spriteName = "car_youxinei_zi_" + (temp / 10);
						totalKoNum[1].spriteName = "car_youxinei_zi_" + (temp % 10);
						getedKoNum[0].spriteName = "car_youxinei_zi_0";
						getedKoNum[1].spriteName = "car_youxinei_zi_0";
						LeftTopObj[1].SetActive(true);
						passLevelDescript.text = string.Format(MyLocalization.getMessageByKey("PASSTIMECONDITION",Language.chinese),LevelEnsure.levelData.baseRule[3]);
						break;
					default:
							break;
				}
				break;
			case 2://大奖赛
				// Grand prix hides the pass label and coin display. It shows the score and one of
				// three champion-name sprites chosen by championName; any other value shows none.
				passLevelDescript.gameObject.SetActive(false);
				LeftTopObj[4].SetActive(false);
				integralObj.SetActive(true);
				getCoinObj.SetActive(false);
				worldChampionNameObj.SetActive(true);
				accBgGround.transform.parent.gameObject.SetActive(false);
				switch(LevelEnsure.levelData.championName)
				{
					case 0:
					worldChampionName[0].gameObject.SetActive(true);
					break;
					case 1:
					worldChampionName[1].gameObject.SetActive(true);
					break;
					case 2:
					worldChampionName[2].gameObject.SetActive(true);
					break;
				}
				break;
			default:
				break;
		}
		// Keeps the device screen awake for the whole race.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	
		ToolsUtil.debugLog("@#$ 1 GameInUI.Start()");
		ToolsUtil.debugLog("@#$ 3 GameInUI.Start()");		
	
		gameOverObj.SetActive(false);
		
		TimeSpan timeuse4 = System.DateTime.Now - time4;
		
		// The label is filled above but starts hidden. Other code reveals it with
		// setPassLevelDescriptActive and hides it two seconds later with
		// waitScendToCloseLevelLabel.
		setPassLevelDescriptActive(false);
		float nScreenWidth = (float)Screen.width;
		float nScreenHeight = (float)Screen.height;
		// Scales the effect's position by 1280×720 over the real screen size. Example: x = 640 on
		// a 1920-wide screen becomes 640·1280/1920 ≈ 426.7.
		maxNitroAccEffect.gameObject.transform.localPosition = new Vector3(
			maxNitroAccEffect.gameObject.transform.localPosition.x * 1280 / nScreenWidth,
			maxNitroAccEffect.gameObject.transform.localPosition.y * 720 / nScreenHeight,
			maxNitroAccEffect.gameObject.transform.localPosition.z);
	}
	
	/// <summary>
	/// Applies the stored CarControl scheme to the steering buttons and SteerGravity, following the
	/// same rule as the settings dialog.
	/// </summary>
	public void checkControlMode()
	{
		int controlType = PlayerPrefs.GetInt("CarControl",1);
		if(controlType == 1)
		{
			leftButton.SetActive(true);
			rightButton.SetActive(true);
			driftSprite.gameObject.SetActive(false);
			uiCamera.GetComponent<SteerGravity>().enabled = false;
		}
		else
		{
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			driftSprite.gameObject.SetActive(true);
			uiCamera.GetComponent<SteerGravity>().enabled = true;
		}
	}
	
	public void waitScendToCloseLevelLabel()
	{
		StartCoroutine(ActivePassLevelLabel());
	}
	
	public void setPassLevelDescriptActive(bool active)
	{
		passLevelDescript.gameObject.SetActive(active);
	}
		
	/// <summary>
	/// WaitForSeconds uses scaled time, so the hide is delayed while Time.timeScale is 0.
	/// </summary>
	IEnumerator ActivePassLevelLabel()
	{
		yield return new WaitForSeconds(2);
		passLevelDescript.gameObject.SetActive(false);
	}
	
	void Update ()
	{
		if(RoadInfo.g_currentRoad != null)
		{
			//设置车的损坏状态
			carBrokenObj.transform.GetChild(0).GetComponent<UISprite>().fillAmount = RoadInfo.g_currentRoad.GetRacerHP(0);
			// Escape pauses only when isButtonClick is clear and the start countdown has finished.
			if(Input.GetKeyDown(KeyCode.Escape) && !GeneralUtil.isButtonClick && CameraController.g_pMainCamera.isCountTimeOver())
			{
				OnClickPause();
			}
			//玩家车的加速值
			nitroAccSprite.fillAmount = RoadInfo.g_currentRoad.GetPlayerNitroCnt();
			// GetPlayerNitroCnt is treated as a 0–1 fill fraction. A full bar switches the effect
			// on every frame, and anything less switches it off.
			if(nitroAccSprite.fillAmount >= 1)
			{
				maxNitroAccEffect.SetActive(true);

			}else
			{
				maxNitroAccEffect.SetActive(false);
			}
			// Any nitro plays the background tweens forward. An empty bar plays them in reverse,
			// snaps scale and colour to their resting values and hides the child.
			if(nitroAccSprite.fillAmount > 0)
			{
				accBgGround.GetComponent<TweenColor>().PlayForward();
				accBgGround.GetComponent<TweenScale>().PlayForward();
				accBgGround.transform.GetChild(0).gameObject.SetActive(true);
			}else
			{
				accBgGround.GetComponent<TweenColor>().PlayReverse();
				accBgGround.GetComponent<TweenScale>().PlayReverse();
				accBgGround.transform.localScale = Vector3.one;
				accBgGround.GetComponent<UISprite>().color = Color.white;
				accBgGround.transform.GetChild(0).gameObject.SetActive(false);
			}
			
			
			nitroYellowSprite.gameObject.SetActive(true);
			nitroYellowSprite.fillAmount = RoadInfo.g_currentRoad.GetPlayerNitroCnt();
		}
	}
	
	public void OnClickPause()
	{
		// Pause is refused while the result panel, a guide or a loading screen is up, while
		// isButtonClick is set, or before the start countdown ends. When allowed, it shows stopObj
		// and disables the road.
		if(!gameOverObj.activeSelf && !NewPlayerGuideFunc.isGuideViewShow() && !GeneralUtil.isLoading() && !GeneralUtil.isButtonClick && CameraController.g_pMainCamera.isCountTimeOver())
		{
			stopObj.SetActive(true);
			if( maxNitroAccEffect.activeSelf )
			{
				maxNitroAccEffect.SetActive( false );	
			}
			if(RoadInfo.g_currentRoad != null)
			{
				RoadInfo.g_currentRoad.RoadSetEnable(false);
			}
		}
	}
	
	public void GameOver(bool isWin,GameEndData gameEndData,AchievementInfo achievementInfo)
	{	
		// Hides the time warning before showing results, then passes the win flag, end data and
		// achievements to the WinGameOverUI on the same object.
		countDownTimeObj.SetActive(false);
		gameOverObj.SetActive(true);
		if( maxNitroAccEffect.activeSelf )
		{
			maxNitroAccEffect.SetActive( false );	
		}
		gameOverObj.GetComponent<WinGameOverUI>().SetGameWinAndFail(isWin, gameEndData,achievementInfo);
	}

	public void OnClickAccelButton()
	{
		RacingUI.instance.ToggleSprintState();
	}
	
	public void failGameOverGuide()
	{
		// The guide prefab is loaded from Resources and parented under the object named Container.
		// Scale and position are then reset so it sits at the container's origin.
		GameObject obj = Instantiate(Resources.Load("NewPlayerGuidePrefab/FailedGameOverGuide") as GameObject) as GameObject;
		obj.transform.parent = GameObject.Find("Container").transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
	}
	#endregion
}
