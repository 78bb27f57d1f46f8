/*
 * Drives the main screen's top buttons and a back-navigation stack. Entering the refit screen or
 * the trading hall sets a mode flag, registers panels in panelObj and sets panelNum to 1.
 * OnClickBackButton assumes panelObj[n] holds the panel for depth n: it reopens panelObj[n-1],
 * hides panelObj[n] and lowers panelNum. At depth 0 it calls GeneralUtil.QuitGameAppId, and
 * BackToMainScreen resets everything to the top level. Every frame the left-side button column is
 * shown, hidden and restacked. Other scripts reach this class through the static instance.
 */
using UnityEngine;

public class MainScreenTopButtonManager : MonoBehaviour {
	/// <summary>
	/// Set in Start, so it is null until this component has started.
	/// </summary>
	public static  MainScreenTopButtonManager instance;
	public GameObject DownButtons;
	public GameObject rifitGameObj;
	public GameObject tradingHall;
	public GameObject wareHouse;
	public UIButton leftButton;
	public UIButton rightButton;
	/// <summary>
	/// Depth of the open panel chain: 0 is the main screen and 1 the first panel entered; the back
	/// handler reads it and lowers it.
	/// </summary>
	public int panelNum;
	public bool isRifit;
	public GameObject UiGameObj;
	public GameObject carCamera;
	public UIButton MainScreenCarPortButton;//返回车车视图按钮
	public UISprite carPortSprite;//停车场
	public UISprite backSprite;//返回
	float  localEulerAnglesY;
	GameObject musicObj;

	bool isShop;
	bool isTradingHall;
	public GameObject blackPointObj;
	/// <summary>
	/// Sized to 10 in Start; the back handler reads indexes 0 to 7.
	/// </summary>
	[HideInInspector]
	public GameObject[] panelObj;
	[HideInInspector]
	public GameObject carsObj;
	
	public UIButton chatButton;
	public UIButton sevenDayButton;

	/// <summary>
	/// Camera angles captured in Start and used as the fixed base for the refit camera tweens, so
	/// repeated entries do not drift.
	/// </summary>
	Vector3 engulerCamera;
	void Start () {
		instance = this;
		panelObj = new GameObject[10];

		// Background music is created only when none exists and the Music preference is 0 (on),
		// matching MainScreenSet.
		if(GameObject.FindGameObjectWithTag("BgMusic")==null)
		{
			if(PlayerPrefs.GetInt ("Music",0) == 0)
			{
				musicObj = Resources.Load("Music/BgMusic") as GameObject;
				GameObject BgMusic = (GameObject)Instantiate(musicObj);
				DontDestroyOnLoad(BgMusic);
			}
		}
		effectCamera = GameObject.Find("EffectCamera");

		// Keeps the device screen awake while this scene runs.
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		panelNum = 0;
		engulerCamera = carCamera.transform.localEulerAngles;
		// Cached so the trading hall's first wharf panel can be shown on entry and hidden on back.
		wharfObj = tradingHall.transform.FindChild("Wharf/WharfFirstObject").gameObject;
	}

	void Update ()
	{
		// Runs each frame so the left buttons follow server and config state.
		ShowLeftButtonList();
	}

	//主场景关闭返回层级
	public void BackToMainScreen()
	{
		//返回车车
		backSprite.gameObject.SetActive(false);
		carPortSprite.gameObject.SetActive(true);
		//删除改装场景
		rifitGameObj.SetActive(false);
		//关闭交易所
		tradingHall.SetActive(false);
		blackPointObj.SetActive(true);
		DownButtons.SetActive(true);
		// Clears both mode flags along with the depth, so the next back press at this level
		// reaches the panelNum 0 branch.
		panelNum = 0;
		isRifit = false;
		isTradingHall = false;
	}
	//Main Screen onClickToTrun
	public void OnClick()
	{
			// The car-view click is ignored while refit or the trading hall is open. Otherwise it
			// sets depth 1 with no mode flag, so back takes the final branch that restores the UI.
			if (isRifit || isTradingHall ) {
					return;
			}
			isShop =false;
			panelNum = 1;
			MainScreenCarPortButton.isEnabled = true;
		
			backSprite.gameObject.SetActive(true);
			carPortSprite.gameObject.SetActive(false);
		
			MainScreenCarPortButton.GetComponent<UIPlayTween>().enabled = true;
		
			UiGameObj.SetActive(false);
			carCamera.GetComponent<CarRotateCamera>().enabled = true;

	}
//进入改装界面
	public void OnClickRifitButton(){	
       DownButtons.SetActive(false);
		rifitGameObj.SetActive(true);
		blackPointObj.SetActive(false);
		//Tutorial 第一个是进入主场景点击的那个按钮
		panelObj[0] = DownButtons;

		// DownButtons at index 0 and the refit root at index 1 are what back case 1 swaps.
		panelObj[1] = rifitGameObj;
		rifitGameObj.GetComponent<MainScreenRefitManager>().refitFirstObj.SetActive (true);
		panelNum = 1;
		isRifit = true;
		isShop = false;
		MainScreenCarPortButton.GetComponent<UIPlayTween>().enabled = true;
		                       
		backSprite.gameObject.SetActive(true);
		carPortSprite.gameObject.SetActive(false);
		// The camera turns from the saved angles by -15 yaw and the barn by +120; back case 1
		// plays the reverse pair.
		carCamera.GetComponent<TweenRotation>().from = engulerCamera;
		carCamera.GetComponent<TweenRotation>().to = engulerCamera + new Vector3(0,-15,0);
		carCamera.GetComponent<UIPlayTween>().Play(true);

		MainScreenObjManager.instance.carBarn.GetComponent<TweenRotation>().from = MainScreenObjManager.instance.carBarn.transform.localEulerAngles;
		MainScreenObjManager.instance.carBarn.GetComponent<TweenRotation>().to = MainScreenObjManager.instance.carBarn.transform.localEulerAngles + new Vector3(0,120,0);
		MainScreenObjManager.instance.carBarn.GetComponent<UIPlayTween>().Play(true);

		// The car id stored under CarId, 0 if unset, picks the car passed to the refit manager.
		int carId=PlayerPrefs.GetInt("CarId",0);
		rifitGameObj.GetComponent<MainScreenRefitManager> ().SetCarData(MainScreenSelectCar.instance.carDataList[carId],MainScreenSelectCar.instance.carDataList);
		NewPlayerGuideFunc.upgradeGuide();
	}
	//进入黑色堡垒
	public void  OnClickTradingHall(){	
		DownButtons.SetActive(false);
			tradingHall.SetActive(true);
		wharfObj.SetActive(true);
		
		// Only index 0 is registered here; back case 2 reads panelObj[1] and panelObj[2], which
		// this method does not set.
		panelObj[0] = DownButtons;
		MainScreenCarPortButton.GetComponent<UIPlayTween>().enabled = true;
		isTradingHall = true;
		isRifit = false;
		isShop = false;
		panelNum = 1;
		
	}
	public void OnClickWareHouse(){
		wareHouse.SetActive(true);
	}
	public void OnClickBackButton()
	{
		// Back order: an open warehouse closes first, then closeSevenDay gets a chance. The panel
		// stack moves only when closeSevenDay returns false or no data manager exists.
		if(WareHouseManager.instance!=null && instance!=null && instance.wareHouse.activeSelf)
		{
			WareHouseManager.instance.OnClickCloseButton();

		}else if(MainScreenTopDataManager.instance==null || !MainScreenTopDataManager.instance.closeSevenDay()){

			if(panelNum == 0 )
			{
				MainScreenCarPortButton.GetComponent<UIPlayTween>().enabled = false;
				GeneralUtil.QuitGameAppId();
			}else if(isRifit) {
			
				// With isnewGuide set at depth 2, refit closes straight to the main buttons and
				// clears both flags without lowering panelNum.
				if(isnewGuide && panelNum ==2)
				{
					DownButtons.SetActive(true);
					rifitGameObj.GetComponent<MainScreenRefitManager>().refitFirstObj.SetActive(true);
					rifitGameObj.SetActive(false);
					isnewGuide=false;
					isRifit = false;
				}else{

					switch(panelNum)
					{
					// Leaving refit restores the down buttons, plays the reverse camera and barn
					// tweens, resets state and refreshes car locks.
					case 1:
						panelObj[0].SetActive(true);
						panelObj[1].SetActive(false);					
						isRifit = false;
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[0];
						carCamera.GetComponent<TweenRotation>().from = engulerCamera-new Vector3(0,15,0);
						carCamera.GetComponent<TweenRotation>().to = engulerCamera;
						carCamera.GetComponent<UIPlayTween>().Play(true);
						
						MainScreenObjManager.instance.carBarn.GetComponent<TweenRotation>().from = MainScreenObjManager.instance.carBarn.transform.localEulerAngles;
						MainScreenObjManager.instance.carBarn.GetComponent<TweenRotation>().to = MainScreenObjManager.instance.carBarn.transform.localEulerAngles - new Vector3(0,120,0);
						MainScreenObjManager.instance.carBarn.GetComponent<UIPlayTween>().Play(true);

						BackToMainScreen();

						MainScreenSelectCar.instance.SetCarIsLock();



						MainScreenCarPortButton.GetComponent<UIPlayTween>().enabled = false;
						
						
						break;
						// Cases 2 to 7 share one pattern: show panelObj[n-1], hide panelObj[n],
						// point the car-port tween at the shown panel and lower panelNum by one.
						// Case 2 also reopens the refit's first object and reruns the upgrade
						// guide.
						case 2:
						panelObj[1].SetActive (true);
						panelObj[2].SetActive (false);
						//Tutorial 返回到型号选择界面
						rifitGameObj.GetComponent<MainScreenRefitManager>().refitFirstObj.SetActive (true);
						MainScreenCarPortButton.GetComponent<UIPlayTween>().enabled = false;
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[1];

						NewPlayerGuideFunc.upgradeGuide();

						panelNum--;
						break;
						case 3:
						panelObj[2].SetActive (true);
						panelObj[3].SetActive (false);
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[2];
						panelNum--;
						break;
					case 4:
						panelObj[3].SetActive (true);
						panelObj[4].SetActive (false);
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[3];

						panelNum--;
						break;
						case 5:
						panelObj[4].SetActive (true);
						panelObj[5].SetActive (false);
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[4];

						panelNum--;
						break;
						
						case 6:
						panelObj[5].SetActive (true);
						panelObj[6].SetActive (false);
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[5];

						panelNum--;
						break;
					case 7:
						panelObj[6].SetActive (true);
						panelObj[7].SetActive (false);
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[6];
						panelNum--;
						break;
					// Depths above 7 are left unchanged, so back does nothing there.
					default : 
						break;
					}
				
				}

				
			
			
			}else if(isTradingHall)
			{
				// In the trading hall, depth 1 returns to the main screen and depth 2 steps back
				// one panel.
				switch(panelNum)
				{
				case 1:
					
						panelObj[0].SetActive(true);
						wharfObj.SetActive(false);
						isTradingHall = false;
						
						BackToMainScreen();
						MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[0];
						MainScreenCarPortButton.GetComponent<UIPlayTween>().enabled = false;
					break;
				case 2:
					panelObj[1].SetActive(true);
					panelObj[2].SetActive(false);
					MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = panelObj[1];
					panelNum--;
					
					break;
					
					// At depth 3 back is ignored.
					case 3:
						return;
				default:
					
					
					break;
				}
				
			}else
			{ 
				// Leaving the free car view stops the rotation, puts the camera back at a fixed
				// local position and starts the parent's tween from the current yaw.
				MainScreenCarPortButton.GetComponent<UIPlayTween>().tweenTarget = carCamera.transform.parent.gameObject;
				localEulerAnglesY = carCamera.transform.parent.transform.localEulerAngles.y;
				
				UiGameObj.SetActive(true);
				carCamera.GetComponent<CarRotateCamera>().enabled = false;
				carCamera.transform.localPosition = new Vector3(0.64f,0.785f,-2.18f);
				
				// Yaw over 180 becomes its negative equivalent so the tween takes the short way;
				// for example 300 becomes -(360-300) = -60.
				if(localEulerAnglesY>180)
				{
					carCamera.transform.parent.GetComponent<TweenRotation>().from.y = -(360-localEulerAnglesY);	
				}else
				{
					carCamera.transform.parent.GetComponent<TweenRotation>().from.y = localEulerAnglesY;
				}

				BackToMainScreen();

				
				
			}}
	}
	
	public void Expect()
	{
		GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("PLEASEEXPECT",Language.chinese),true);
	}

	public void ChatPeopleButton(){
		ToolsUtil.loginCYRIRA(true);
	}


		public void upGradeGuide(){
	}
	
	public void goToEquipMentView()
	{
		ToolsUtil.debugLog("@#$ MainScreenTopButtonManager.goToEquipMentView()");
		// Refit opens first so panelObj and panelNum are set before the part refit screen opens.
		this.OnClickRifitButton();
		rifitGameObj.GetComponent<MainScreenRefitManager>().OnClickPartRefitButton();
	}


	public UIButton componentUnLockGuideButton;

	public GameObject effectCamera;
	
	public GameObject activeButtonObj;
	
	/// <summary>
	/// Stacked top to bottom in index order; ShowLeftButtonList repositions every active entry
	/// after the first.
	/// </summary>
	public GameObject[] leftObjList;
	
	GameObject wharfObj;
	
	bool isnewGuide;

	GameObject obj;
	
	
	void ShowLeftButtonList()
	{
		// The seven-day button follows SevenDayServerData each frame and is switched only when its
		// state differs.
		if(!this.sevenDayButton.gameObject.activeSelf){
			if(SevenDayServerData.isShowSevenDayMissionDataIcon()){
				this.sevenDayButton.gameObject.SetActive(true);
			}
			
		}else{		
			if(!SevenDayServerData.isShowSevenDayMissionDataIcon()){
				this.sevenDayButton.gameObject.SetActive(false);
			}
		}

		// Chat is hidden for the four listed app ids, or when ToolsUtil.isShowScialButton is
		// false.
		if(ToolsUtil.getAppid().Equals("9117") || ToolsUtil.getAppid().Equals("9118")
		   || ToolsUtil.getAppid().Equals("9119") || ToolsUtil.getAppid().Equals("9120") 
		   || !ToolsUtil.isShowScialButton)
		{
			chatButton.gameObject.SetActive(false);
		}else{
			chatButton.gameObject.SetActive(true);
		}
		
		if(ParamsUtil.isShowNoticeButton_State()) {
			activeButtonObj.SetActive(true);
		}else{
			activeButtonObj.SetActive(false);
		}
		
		// Index 0 stays put. Each later active entry goes 100 units below an active predecessor,
		// or takes an inactive predecessor's spot. With three active entries and entry 0 at y 0,
		// entries 1 and 2 end at -100 and -200. If entry 1 is inactive, entry 2 takes entry 1's
		// last position instead.
		for (int i = 0; i < leftObjList.Length; i++) 
		{
			if(leftObjList[i].gameObject.activeSelf && i>0)
			{
				if(!leftObjList[i-1].gameObject.activeSelf)
				{
					leftObjList[i].transform.localPosition = leftObjList[i-1].transform.localPosition;
				}else{
					leftObjList[i].transform.localPosition = leftObjList[i-1].transform.localPosition-new Vector3(0,100,0);
				}
			}
		}
		
	}

	/// <summary>
	/// Opens the web view through ToolsUtil.
	/// </summary>
	public void OnClickActiveButton(){
		ToolsUtil.showWebView();
	}
}
