/*
 * Drives the level confirmation panel. SetEnsureData stores the chosen level and mode in static
 * fields and fills in the labels, map art, remaining-attempt icons and reward slots; it also
 * decides whether the player must first be offered a power package. OnClickEnsure then records an
 * analytics event, spends an attempt for invitation and championship levels, saves the level and
 * opens the loading screen for the track's scene. Because levelData and gameMode are static, the
 * static getters read whichever level was set last, and they return empty or null results while no
 * level has been set. The back, car-select and difficulty buttons switch panels or cycle a sprite.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LevelEnsure : MonoBehaviour {
	/// <summary>
	/// Values of LevelData.LevelType: Main is the career, Shouyu the world championship.
	/// </summary>
	public enum LevelType { Main = ToolsUtil.LEVEL_Type_Career, Shouyu = ToolsUtil.LEVEL_Type_WorldChamion }
	/// <summary>
	/// Copy of the current level's LevelType: 0 is career, 1 daily invitation and 2 championship,
	/// matching the cases in SetEnsureData, OnClickBackButton and OnClickEnsure.
	/// </summary>
	private int levelType = 0;
	public UIButton levelEnsureBackButton;
	private UIPlayTween backButtonPlayTween;
	
	/// <summary>
	/// Panels to return to, indexed by levelType in OnClickBackButton.
	/// </summary>
	public GameObject[] gameModeObj;
	/// <summary>
	/// The level last passed to SetEnsureData; the static track getters below read it, so it must
	/// be set before gameplay queries them.
	/// </summary>
	public static LevelData levelData;
	/// <summary>
	/// Set by SetEnsureData; for career levels, 1 selects the expert labels and the expert
	/// analytics event.
	/// </summary>
	public static int gameMode;//0代表普通赛车模式，1代表道路生存模式

	private AsyncOperation async;
	private GameObject loadingObj;//loading过渡界面
	private bool isLoading = false;
	private bool isLoadingUIOver = false;
	public GameObject selectCarObj;
	
	public UILabel trackNameLabel;
	public UILabel gameModeLabel;
	public UILabel levelDescriptLabel;
	public UISprite carIcon;
	
	public GameObject leaveNumObj;
	/// <summary>
	/// Attempt icons; SetEnsureData shows the first canUseNum of them and hides the rest.
	/// </summary>
	public UISprite[] leaveNum;
	public UIGrid rewardGrid;
	private GameObject rewardPrefab;
	/// <summary>
	/// Cycles from 0 to 3 in OnClickDifficultButton; here only the sprite shown depends on it.
	/// </summary>
	private int difficultLevel = 0;
	public UISprite difficultSprite;
	public static readonly string[] carNameString = {"HOTWHEELS","BMWi8","Vulcano","Survolt","Tuatara","HanMaHX","VIPERSRT_10","Furai","NOBLEM15","LMP_F"};
	
	public static GameObject UIRootInstance;
	public static GameObject allCarsInstance;
	public GameObject sureButton;
	private bool isBeginLoaingUI = false;
	
	/// <summary>
	/// Record of the car stored under the CarId preference, loaded in SetEnsureData.
	/// </summary>
	public static UserCarData _userCarData = null; 
	[HideInInspector]
	public static bool isPowerPackage = false;
	public UISprite trackSprite;
	public UILabel trackName;
	public UISprite[] gameModeSprite;
	public UILabel mapNameLabel;
	public UITexture mapTexture;
	public UILabel powerNoEnough;
	// Use this for initialization
 void Start () { 
		// Takes the shared car root from the main screen and renames it; OnClickEnsure activates
		// it later.
		allCarsInstance = MainScreenSelectCar.allCars;
		allCarsInstance.name = "GameInAllCars";
		backButtonPlayTween = levelEnsureBackButton.GetComponent<UIPlayTween>();
		isLoadingUIOver = true;
	}
	
	/// <summary>
	/// Both this and ExpertTotalLevelNum return the size of the same career list.
	/// </summary>
	public static int NormalTotalLevelNum() {
		int totalLevelNumber =  CareerDataManager.careerModeDataList.Count;
		return totalLevelNumber;
	}
	
	public static int ExpertTotalLevelNum() {
		int totalLevelNumber =  CareerDataManager.careerModeDataList.Count;
		return totalLevelNumber;
	}
	
	public static int CurrentLevelNum() {
		// Multiplies the chapter by the one-based small number: chapter 3 with small number 1
		// gives 3*2 = 6.
		int CurrentLevelNumber = levelData.LevelChapter*(levelData.levelSmallNum+1);
		return CurrentLevelNumber;
	}
	
	/// <summary>
	/// baseRule[3] holds this time, and -1 there means none, which is returned as 0;
	/// EliminateOtherNPCTime does the same with baseRule[4].
	/// </summary>
	public static int EliminateFirstNPCTime() {
		int num = 0;
		if(levelData.baseRule[3] != -1) {
			num = levelData.baseRule[3];
		}
		return num;
	}
	
	public static int EliminateOtherNPCTime() {	
		int num = 0;
		if(levelData.baseRule[4] != -1) {
			num = levelData.baseRule[4];
		}
		return num;
	}
	
	void Update() {
		
	}
	/// <summary>
	/// Must be called before OnClickEnsure, SelectCar or the back button, since they read the
	/// levelData and levelType set here; the mode passed in becomes the static gameMode.
	/// </summary>
	public void SetEnsureData(int _mode,LevelData _levelEnsureData) {
		levelData = _levelEnsureData;
		levelType = _levelEnsureData.LevelType;
		// The sprite name is the base name followed by trackId.
		trackSprite.spriteName = "car_xuangguanqueren_xiaotu" + levelData.trackId;
		trackName.text = levelData.getTrackData().trackName;
		mapNameLabel.text = levelData.getTrackData().trackName;
		// Tracks 1 to 6 each load their own map texture prefab; any other id falls back to map 6.
		switch (levelData.trackId) {
		case 1:
			GameObject mapTexObj = Resources.Load ("GameModeSelect/MapTexture_1") as GameObject;
			mapTexture.mainTexture = mapTexObj.GetComponent<UITexture>().mainTexture;
			break;
		case 2:
			GameObject mapTexObj2 = Resources.Load ("GameModeSelect/MapTexture_2") as GameObject;
			mapTexture.mainTexture = mapTexObj2.GetComponent<UITexture>().mainTexture;
			break;
		case 3:
			GameObject mapTexObj3 = Resources.Load ("GameModeSelect/MapTexture_3") as GameObject;
			mapTexture.mainTexture = mapTexObj3.GetComponent<UITexture>().mainTexture;
			break;
		case 4:
			GameObject mapTexObj4 = Resources.Load ("GameModeSelect/MapTexture_4") as GameObject;
			mapTexture.mainTexture = mapTexObj4.GetComponent<UITexture>().mainTexture;
			break;
		case 5:
			GameObject mapTexObj5 = Resources.Load ("GameModeSelect/MapTexture_5") as GameObject;
			mapTexture.mainTexture = mapTexObj5.GetComponent<UITexture>().mainTexture;
			break;
		case 6:
			GameObject mapTexObj6 = Resources.Load ("GameModeSelect/MapTexture_6") as GameObject;
			mapTexture.mainTexture = mapTexObj6.GetComponent<UITexture>().mainTexture;
			break;
		default:
			GameObject mapTexObj7 = Resources.Load ("GameModeSelect/MapTexture_6") as GameObject;
			mapTexture.mainTexture = mapTexObj7.GetComponent<UITexture>().mainTexture;
			break;
		}
		gameMode = _mode;
		int currentWearPartId = PlayerPrefs.GetInt("CarId",0);
		int currentCarId = PlayerPrefs.GetInt("CarId",0);
		_userCarData = UserCarData.getUserCarDataById(currentCarId.ToString());
		// The power warning applies only above level id 2 and only while car 8 is still locked. It
		// then shows when the current car's component power is below 68% of the level's
		// competitiveForce: a force of 1000 needs at least 680. Every branch sets isPowerPackage,
		// which OnClickEnsure checks.
		if(levelData.id > 2) {
			if(UserCarData.getUserCarDataById("8").isLocked) {
				if(_userCarData.getComponentPower() < levelData.competitiveForce*0.68f) {
					isPowerPackage = true;
					powerNoEnough.gameObject.SetActive(true);
				}
				else {
					isPowerPackage = false;
					powerNoEnough.gameObject.SetActive(false);
				}
			}
			else {
				isPowerPackage = false;
				powerNoEnough.gameObject.SetActive(false);
			}
		}
		else {
			isPowerPackage = false;
			powerNoEnough.gameObject.SetActive(false);
		}
		switch (levelType) {
		case 0://闯关模式
			// Career levels save their chapter in preferences and show a label such as 2-1 for
			// small number 0.
			PlayerPrefs.SetInt ("LevelChapter", levelData.LevelChapter);
			trackNameLabel.text = levelData.LevelChapter + "-" + (levelData.levelSmallNum+1);
			// With gameMode 0 the label and pass condition come from the level's own GameMode;
			// with gameMode 1 only the label is set, from expertGameMode.
			if (gameMode == 0) {
				switch (_levelEnsureData.GameMode) {
				case 1:
					gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_PAIWEISAI",Language.chinese);
					levelDescriptLabel.text = string.Format(MyLocalization.getMessageByKey("PASSRANKCONDITION",Language.chinese),levelData.baseRule[1]);
					gameModeSprite[0].spriteName = "c5_tc_tubiao1";
					gameModeSprite[1].spriteName = "c5_tc_tubiao1";
					break;
				case 2:
					gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_JISHISAI",Language.chinese);
					// The time condition fills baseRule[3] and baseRule[0] into the message.
					levelDescriptLabel.text = string.Format(MyLocalization.getMessageByKey("PASSTIMECONDITION",Language.chinese),levelData.baseRule[3],levelData.baseRule[0]);
					gameModeSprite[0].spriteName = "c5_tc_tubiao3";
					gameModeSprite[1].spriteName = "c5_tc_tubiao3";
					break;
				case 3:
					gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_ZHUIJISAI",Language.chinese);
					levelDescriptLabel.text = string.Format(MyLocalization.getMessageByKey("PASSKOCONDITION",Language.chinese),levelData.baseRule[1]);
					gameModeSprite[0].spriteName = "c5_tc_tubiao2";
					gameModeSprite[1].spriteName = "c5_tc_tubiao2";
					break;
				case 4:
					gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_TAOTAISAI",Language.chinese);
					levelDescriptLabel.text = MyLocalization.getMessageByKey("PASSTAOTAICONDITION",Language.chinese);
					gameModeSprite[0].spriteName = "c5_tc_tubiao1";
					gameModeSprite[1].spriteName = "c5_tc_tubiao1";
					break;
				default:
					break;
				}
			} else if (gameMode == 1) {
				switch (_levelEnsureData.expertGameMode) {
				case 0:
					gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_PRO_WINERISKING",Language.chinese);
					break;
				case 1:
					gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_PRO_OVERLOND",Language.chinese);
					break;
				case 2:
					gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_PRO_GHOST",Language.chinese);
					break;
				default:
					break;
				}
			}
			leaveNumObj.SetActive(false);
			break;
		case 1://特殊邀请赛模式
			leaveNumObj.SetActive(true);
			switch (_levelEnsureData.GameMode) {
			case 1:
				gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_SHANGJINSAI",Language.chinese);
				levelDescriptLabel.text = MyLocalization.getMessageByKey("SHANGJINSAIPASSDESCRIPT",Language.chinese);
				trackNameLabel.text = MyLocalization.getMessageByKey("INVITE_SHANGJIN",Language.chinese);
				break;
			case 2:
				gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_YOULINGSAI",Language.chinese);
				levelDescriptLabel.text = string.Format(MyLocalization.getMessageByKey("PASSRANKCONDITION",Language.chinese),levelData.baseRule[1]);
				trackNameLabel.text = MyLocalization.getMessageByKey("INVITE_CHESHANG",Language.chinese);
				break;
			case 3:
				gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_POLICCARSAI",Language.chinese);
				levelDescriptLabel.text = string.Format(MyLocalization.getMessageByKey("PASSTIMECONDITION",Language.chinese),levelData.baseRule[3]);
				trackNameLabel.text = MyLocalization.getMessageByKey("INVITE_ZHIZAOSHANG",Language.chinese);
				break;
			default:
				gameModeLabel.text = MyLocalization.getMessageByKey("INVITE_ZHIZAOSHANG",Language.chinese);
				break;
			}
			// Shows one icon per remaining use, capped by the number of icons: canUseNum 2 with
			// three icons shows the first two.
			for(int i=0;i<leaveNum.Length;i++) {
				if(i<_levelEnsureData.canUseNum) {
					leaveNum[i].gameObject.SetActive(true);
					leaveNum[i].spriteName = "car_xuanguan3_cishu0";
				} else {
					leaveNum[i].gameObject.SetActive(false);
				}
			}
			break;
		case 2://锦标赛模式
			gameModeLabel.text = MyLocalization.getMessageByKey("LEVEL_YOULINGSAI",Language.chinese);
			levelDescriptLabel.text = string.Format(MyLocalization.getMessageByKey("PASSRANKCONDITION",Language.chinese),levelData.baseRule[1]);
			leaveNumObj.SetActive(true);
			for(int i=0;i<leaveNum.Length;i++)
			{
				if(i<_levelEnsureData.canUseNum)
				{
					leaveNum[i].gameObject.SetActive(true);
					leaveNum[i].spriteName = "car_xuanguan3_cishu0";
				}
				else
				{
					leaveNum[i].gameObject.SetActive(false);
				}
			}

			break;
		default:
			break;
		}
		// Clears the old reward slots before adding new ones; Unity's Destroy takes effect at the
		// end of the frame, so the old children are still present while the new ones are added.
		for (int i = 0; i < rewardGrid.transform.childCount; i++) {
			Destroy (rewardGrid.GetChild (i).gameObject);
		}
		// Adds one slot per distinct TurnCardID, skipping any id already seen: [5,7,5] makes two
		// slots, one for 5 and one for 7.
		for (int i = 0; i < _levelEnsureData.TurnCardID.Length; i++) {
			bool isDuplicate = false;
			for (int j = 0; j < i; j++) {
				if (_levelEnsureData.TurnCardID [i] == _levelEnsureData.TurnCardID [j]) {
					isDuplicate = true;
					break;
				}
			}
			if (isDuplicate) {
				continue;
			}
			rewardPrefab = UnityEngine.Object.Instantiate (Resources.Load ("Reward/RewardPrefab") as GameObject) as GameObject;
			rewardPrefab.transform.parent = rewardGrid.transform;
			rewardPrefab.transform.localPosition = Vector3.zero;
			rewardPrefab.transform.localScale = Vector3.one;
			rewardPrefab.GetComponent<RewardSlot> ().SetRewardData (_levelEnsureData.TurnCardID [i]);
			rewardGrid.enabled = true;
		}

		// isLoadingUIOver is set here unless loading has not begun and UIRootInstance is null.
		if(!isBeginLoaingUI&&UIRootInstance==null)
		{
		} else {
			isLoadingUIOver = true;
		}
	}
	

	/// <summary>
	/// Hides this panel, shows the mode panel indexed by levelType and makes that panel the back
	/// tween's target. Career also sets ModeNum to 1, and invitation reactivates the panel's first
	/// child. Other types do nothing.
	/// </summary>
	public void OnClickBackButton() {
		switch (levelType) {
		case 0:
			this.gameObject.SetActive(false);
			gameModeObj[0].SetActive(true);
			GameModeSelectManager.instance.ModeNum = 1;
			backButtonPlayTween.tweenTarget = gameModeObj[0];
			break;
		case 1:
			this.gameObject.SetActive(false);
			gameModeObj[1].SetActive(true);
			gameModeObj[1].transform.GetChild(0).gameObject.SetActive(true);
			backButtonPlayTween.tweenTarget = gameModeObj[1];
			break;
		case 2:
			this.gameObject.SetActive(false);
			gameModeObj[2].SetActive(true);
			backButtonPlayTween.tweenTarget = gameModeObj[2];
			break;
		default:
			break;
		}
	}
	void loadingUIInstance() {
		isBeginLoaingUI = true;
		isLoadingUIOver = true;
	}
	/// <summary>
	/// Marks loading as begun, waits two frames, then marks it over.
	/// </summary>
	IEnumerator loadingUI() {
		isBeginLoaingUI = true;
		yield return 0;
		yield return 0;
		isLoadingUIOver = true;
		yield return 0;
	}
	public void OnClickEnsure() {
		// When SetEnsureData flagged low power, the purchase flow for car 8 runs instead of the
		// race starting.
		if(isPowerPackage) {
			GeneralUtil.PowerBuyCarPackage(UserCarData.getUserCarDataById("8"),this.gameObject);
		}
		else {
			switch (levelType) {
			case 0:
				if (LevelEnsure.gameMode == 0) {
					// Event labels use the chapter and the zero-based small number, such as 2-0.
					ToolsUtil.userEvent("1","challenge_normal",levelData.LevelChapter.ToString()+"-"+levelData.levelSmallNum.ToString(),"0");
				}
				else if (LevelEnsure.gameMode == 1) {
					ToolsUtil.userEvent("1","challenge_expert",levelData.LevelChapter.ToString()+"-"+levelData.levelSmallNum.ToString(),"0");
				}
				break;
			case 1:
				// Spends one attempt and never goes below zero; career levels spend nothing.
				if(levelData.canUseNum>0)
				{
					levelData.canUseNum -= 1;
				}
				ToolsUtil.userEvent("2","challenge_dailyinvitation_count",levelData.LevelChapter.ToString()+"-"+levelData.levelSmallNum.ToString(),"0");
				break;
			case 2:
				if(levelData.canUseNum>0)
				{
					levelData.canUseNum -= 1;
				}
				ToolsUtil.userEvent("3","challenge_championships_count",levelData.LevelChapter.ToString()+"-"+levelData.levelSmallNum.ToString(),"0");
				break;
			default:
				break;
			}
			// Saves the level, including any attempt just spent, before the scene loads.
			levelData.updateDataMessage();
			// The loading screen is created only while the confirm button's collider is enabled.
			if(sureButton.GetComponent<BoxCollider>().enabled){
				loadingObj = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
				// Tracks 1 to 6 each map to a scene name; any other id leaves the loading screen
				// without one.
				switch (levelData.trackId) {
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
				ToolsUtil.debugLog("@#$ LevelEnsure.cs OnClickEnsure() allCarsInstance="+allCarsInstance+",UIRootInstance="+UIRootInstance);
				// Reactivates the car root that Start renamed, for use in the race scene.
				allCarsInstance.SetActive(true);

				ToolsUtil.debugLog("@#$ 0 LevelEnsure.cs OnClickEnsure()");
				ToolsUtil.debugLog("@#$ 1 LevelEnsure.cs OnClickEnsure()");
				DateTime a = DateTime.Now;
				ToolsUtil.debugLog ("@#$ LevelEnsure.cs OnClickEnsure()");
				 
				TimeSpan c = DateTime.Now - a;
				ToolsUtil.debugLog ("@#$ LevelEnsure.cs OnClickEnsure() end passtime.TotalMilliseconds="+c.TotalMilliseconds);
			}
		}
	}

	/// <summary>
	/// Career levels register the car panel as mode 3 in slot 2 of gameModeObjs, and other types as
	/// mode 4 in slot 3; the panel then receives this level and this script.
	/// </summary>
	public void SelectCar() {
		this.gameObject.SetActive(false);
		selectCarObj.SetActive(true);
		if (levelData.LevelType == 0) {
			GameModeSelectManager.instance.ModeNum = 3;
			GameModeSelectManager.instance.gameModeObjs[2] = selectCarObj;
		} else {
			GameModeSelectManager.instance.ModeNum = 4;
			GameModeSelectManager.instance.gameModeObjs[3] = selectCarObj;
		}
		selectCarObj.GetComponent<GameModeSelectCar>().SetData(levelData,this);
	}
	public void OnClickDifficultButton() {
		// Wraps after 3, giving 0,1,2,3,0; the sprite name ends with the current value.
		difficultLevel++;
		if(difficultLevel == 4)
		{
			difficultLevel = 0;
		}
		difficultSprite.spriteName = "car_xuanguan_queren_nandu"+difficultLevel;
	}
	public static WayPointID[] getCheckPoints() {
		if (levelData != null) {
			// Builds baseRule[0] checkpoints, with -1 giving none, cycling through the track's
			// checkpoint indices: 5 checkpoints over indices [10,20,30] give 10,20,30,10,20.
			int[] temp = levelData.getTrackData().checkPointIndexArray;
			int tempNum = levelData.baseRule[0];
			if(tempNum == -1)
			{
				tempNum = 0;
			}
			WayPointID[] resultArray = new WayPointID[tempNum];
			for (int i = 0; i < resultArray.Length; i++) {
				resultArray[i] = new WayPointID(0, 0, temp[i%temp.Length]);
			}
			return resultArray;
		}
		return new WayPointID[0];
	}
	/// <summary>
	/// The add time of each line of getCheckPoints, cycled through the track's list the same way.
	/// </summary>
	public static float[] getCheckPointsAddTime() {
		if(levelData != null) {
			float[] temp = levelData.getTrackData ().checkPointAddTime;
			// Sized from getCheckPoints so both arrays line up entry by entry.
			float[] resultArray = new float[getCheckPoints().Length];
			for (int i = 0; i < resultArray.Length; i++) {
				resultArray[i] = temp[i%temp.Length];
			}
			return resultArray;
		}
		return new float[]{};
	}
	/// <summary>
	/// Without a level, the start falls back to waypoint index 0.
	/// </summary>
	public static WayPointID getBeginWayPointID() {
		if (levelData != null) {
			return new WayPointID (0, 0, levelData.getTrackData ().beginPointIndex);
		} else {
			return new WayPointID (0, 0, 0);
		}
	}
	
	/// <summary>
	/// One WayPointID per springboard index, in track order; empty when no level is set.
	/// </summary>
	public static WayPointID[] getSpringBoardWayPointIDs() {
		if (levelData != null) {
			int[] temp = levelData.getTrackData ().springboardIndexArray;
			WayPointID[] resultArray = new WayPointID[temp.Length];
			for (int i = 0; i < temp.Length; i++) {
				resultArray [i] = new WayPointID (0, 0, temp [i]);
			}
			return resultArray;
		} else {
			return new WayPointID[0];
		}
	}
	
	/// <summary>
	/// Same conversion for accelerating zones, but callers must be ready for null when no level is
	/// set.
	/// </summary>
	public static WayPointID[] getAccelertingWayPointIDs() {
		if (levelData != null) {
			int[] temp = levelData.getTrackData ().acceleratingZoneIndexArray;
			WayPointID[] resultArray = new WayPointID[temp.Length];
			for (int i = 0; i < temp.Length; i++) {
				resultArray [i] = new WayPointID (0, 0, temp [i]);
			}
			return resultArray;
		} 
		return null;
	}
	
	/// <summary>
	/// Returns false with both outputs null when no level is set. Otherwise the waypoints follow
	/// the track's coin indices and the styles come straight from the track data. The big-coin and
	/// nitro methods below work the same way on their own arrays.
	/// </summary>
	public static bool GetCoinData(out WayPointID[] pWayPts, out int[] pStyle) {
		if (levelData != null) {
			int[] temp = levelData.getTrackData ().coinIndexArray;
			pWayPts = new WayPointID[temp.Length];
			for(int i=0;i<temp.Length;i++) {
				pWayPts[i] = new WayPointID(0,0,temp[i]);
			}
			pStyle = levelData.getTrackData ().coinStyle;
			return true;
		} else {
			pWayPts = null;
			pStyle = null;
			return false;
		}
	}
	
	public static bool GeBigtCoinData(out WayPointID[] pWayPts, out int[] pStyle) {
		if (levelData != null) {
			int[] temp = levelData.getTrackData ().bigCoinIndexArray;
			pWayPts = new WayPointID[temp.Length];
			for(int i=0;i<temp.Length;i++) {
				pWayPts[i] = new WayPointID(0,0,temp[i]);
			}

			pStyle = levelData.getTrackData ().bigCoinStyle;
			return true;
		} else {
			pWayPts = null;
			pStyle = null;
			return false;
		}
	}
	
	public static bool GetNitroData(out WayPointID[] pWayPts, out int[] pStyle) {
		if (levelData != null) {
			int[] temp = levelData.getTrackData ().nitroIndexArray;
			pWayPts = new WayPointID[temp.Length];
			for (int i = 0; i < temp.Length; i++) {
				pWayPts [i] = new WayPointID (0, 0, temp [i]);
			}
			pStyle = levelData.getTrackData ().nitroStyle;
			return true;
		} else {
			pWayPts = null;
			pStyle = null;
			return false;	
		}
	}
	
	/// <summary>
	/// Reads the nitro indices and nitro styles, so ghost props come out at the nitro positions.
	/// </summary>
	public static bool GetGhostPropsData(out WayPointID[] pWayPts, out int[] pStyle) {
		if (levelData != null) {
			int[] temp = levelData.getTrackData ().nitroIndexArray;
			pWayPts = new WayPointID[temp.Length];
			for (int i = 0; i < temp.Length; i++) {
				pWayPts [i] = new WayPointID (0, 0, temp [i]);
			}
			pStyle = levelData.getTrackData ().nitroStyle;
			return true;
		} else {
			pWayPts = null;
			pStyle = null;
			return false;	
		}
	}
	
	/// <summary>
	/// Works like the coin methods but without styles, over the track's extra time points;
	/// GetExtraCoinPropsData does the same for extra coin points.
	/// </summary>
	public static bool GetExtraTimePropsData(out WayPointID[] pWayPts) {
		if (levelData != null) {
			int[] temp = levelData.getTrackData().extraTimePoints;
			pWayPts = new WayPointID[temp.Length];
			for (int i = 0; i < temp.Length; i++) {
				pWayPts [i] = new WayPointID (0, 0, temp [i]);
			}
			return true;
		} else {
			pWayPts = null;
			return false;	
		}
	}
	
	public static bool GetExtraCoinPropsData(out WayPointID[] pWayPts) {
		if (levelData != null) {
			int[] temp = levelData.getTrackData().extraCoinPoints;
			pWayPts = new WayPointID[temp.Length];
			for (int i = 0; i < temp.Length; i++) {
				pWayPts [i] = new WayPointID (0, 0, temp [i]);
			}
			return true;
		} else {
			pWayPts = null;
			return false;	
		}
	}
}
