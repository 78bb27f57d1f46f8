/*
 * In-race settings dialog. On enable it mirrors the stored Music, Sound, Shake and CarControl
 * PlayerPrefs onto toggle sprites and steering widgets, and hides the full-nitro effect. Each
 * toggle handler flips its stored value, updates its sprite and, where a road exists, pushes the
 * change to the current road. Closing shows the nitro effect again, re-enables the road and
 * restores time scale. Returning to the main screen instead spawns a loading UI that loads
 * MainScreen. GeneralUtil.isButtonClick is true while the dialog is open and is cleared by both
 * exit paths; GameInUI checks it before allowing pause.
 */
using UnityEngine;

public class GameInSet : DialogParent {
	//加载中界面
	private GameObject loadingObj;
	
	//设置管理
	public UISprite musicToggle;//音乐开关
	public UISprite soundToggle;//音效开关
	public UISprite controlToggle;//操控
	public UISprite shakeToggle;//震动
	public GameObject continueGame;
	
	private bool isSupportAcceleration;
	
	public GameObject leftButton;
	public GameObject rightButton;
	public UIButton driftSprite;
	public UICamera uiCamera;
	public GameObject userObj;
	public GameObject acode;
	
	#region internal functions
	void OnEnable()
	{
		GeneralUtil.isButtonClick = true;
		// The effect is hidden only if it is showing and nitro is full. OnClickCloseButton
		// restores it under the same nitro condition. Requires GameInUI.instance and
		// RoadInfo.g_currentRoad to exist.
		if(GameInUI.instance.maxNitroAccEffect.gameObject.activeSelf == true
			&& RoadInfo.g_currentRoad.GetPlayerNitroCnt() >= 1f)
		{
			GameInUI.instance.maxNitroAccEffect.gameObject.SetActive(false);
		}
		//音乐
		if(PlayerPrefs.GetInt("Music",0) == 1)
		{
			// A stored 1 means off. A visible sprite therefore marks on (value 0, also the
			// default), and the same holds for Sound and Shake.
			musicToggle.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Music",0) == 0)
		{
			musicToggle.gameObject.SetActive(true);
		}
		//音效
		if(PlayerPrefs.GetInt("Sound",0) == 1)
		{
			soundToggle.gameObject.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Sound",0) == 0)
		{
			soundToggle.gameObject.SetActive(true);
		}
		//震动
		if(PlayerPrefs.GetInt("Shake",0) == 0)
		{
			shakeToggle.gameObject.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Shake",0) == 1)
		{
			shakeToggle.gameObject.SetActive(false);
		}
		//操控（键盘和加速感应）
		int controlType = PlayerPrefs.GetInt("CarControl",1);
		// CarControl defaults to 1, which means left/right touch buttons. Any other value, written
		// as 2 by ChangeControl, means accelerometer steering with the drift button. This path
		// does not touch SteerGravity.
		if(controlType == 1)
		{
			controlToggle.gameObject.SetActive(true);
			isSupportAcceleration = false;
			leftButton.SetActive(true);
			rightButton.SetActive(true);
			driftSprite.gameObject.SetActive(false);
		}else
		{
			controlToggle.gameObject.SetActive(false);
			isSupportAcceleration = true;
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			driftSprite.gameObject.SetActive(true);
		}
	}
	
	void Update()
	{
		// The physical key closes the dialog only when its currentDialog_Level matches
		// GeneralUtil.dialog_Level.
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnClickCloseButton();
		}
	}
	#endregion
	
	#region public functions
	/// <summary>
	/// 改变音乐开关状态
	/// </summary>
	public void OnClickMusicToggle()
	{
		if(PlayerPrefs.GetInt("Music",0) == 1)
		{
			PlayerPrefs.SetInt("Music",0);
			musicToggle.gameObject.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("Music",1);
			musicToggle.gameObject.SetActive(false);
		}
		if(RoadInfo.g_currentRoad != null)
		{
			RoadInfo.g_currentRoad.UpdateSoundSet();
		}
	}
	
	/// <summary>
	/// 改变音效开关状态
	/// </summary>
	public void OnClickSoundToggle()
	{
		if(PlayerPrefs.GetInt("Sound",0) == 1)
		{
			// The new volume goes straight into SoundManager.vol, which the countdown scripts pass
			// to PlayClipAtPoint.
			SoundManager.vol = 1;
			PlayerPrefs.SetInt("Sound",0);
			soundToggle.gameObject.SetActive(true);
		}
		else
		{
			SoundManager.vol = 0;
			PlayerPrefs.SetInt("Sound",1);
			soundToggle.gameObject.SetActive(false);
		}
		if(RoadInfo.g_currentRoad != null)
		{
			RoadInfo.g_currentRoad.UpdateSoundSet();
		}
	}
	/// <summary>
	/// 改变震动开关
	/// </summary>
	public void OnShakeToggle()
	{
		if(PlayerPrefs.GetInt("Shake",0) == 0)
		{
			PlayerPrefs.SetInt("Shake",1);
			shakeToggle.gameObject.SetActive(false);
		}			
		else
		{
			PlayerPrefs.SetInt("Shake",0);
			shakeToggle.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// 切换操控
	/// </summary>
	public void ChangeControl()
	{
		// Flips the mode that OnEnable read from CarControl. Choosing 1 turns the touch buttons on
		// and SteerGravity off; choosing 2 does the reverse. The road call at the end has no null
		// check, so a road must be loaded.
		if(isSupportAcceleration)
		{
			isSupportAcceleration = !isSupportAcceleration;
			PlayerPrefs.SetInt("CarControl",1);
			controlToggle.gameObject.SetActive(true);
			leftButton.SetActive(true);
			rightButton.SetActive(true);
			driftSprite.gameObject.SetActive(false);
			uiCamera.GetComponent<SteerGravity>().enabled = false;
		}else
		{
			isSupportAcceleration = !isSupportAcceleration;
			PlayerPrefs.SetInt("CarControl",2);
			controlToggle.gameObject.SetActive(false);
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			driftSprite.gameObject.SetActive(true);
			uiCamera.GetComponent<SteerGravity>().enabled = true;
		}
		RoadInfo.g_currentRoad.UpdateControlMod();
	}
	
	public void OnClickUser()
	{
		userObj.SetActive(true);
	}
	
	public void OnClickAcode()
	{
		acode.SetActive(true);
	}
	
	/// <summary>
	/// 关闭设置界面
	/// </summary>
	public void OnClickCloseButton()
	{
		gameObject.SetActive(false);
		GeneralUtil.isButtonClick = false;
		// This condition mirrors the one in OnEnable.
		if(GameInUI.instance.maxNitroAccEffect.gameObject.activeSelf == false
			&& RoadInfo.g_currentRoad.GetPlayerNitroCnt() >= 1f)
		{
			GameInUI.instance.maxNitroAccEffect.gameObject.SetActive(true);
		}
		if(RoadInfo.g_currentRoad != null)
		{
			RoadInfo.g_currentRoad.RoadSetEnable(true);
			// Time scale returns to 1 only when a road exists.
			Time.timeScale = 1;
		}

	}
	
	public void OnClickBackToMainScreen()
	{
		// Unlike closing, this path resets time scale whether or not a road exists.
		Time.timeScale = 1;
		gameObject.SetActive(false);
		GeneralUtil.isButtonClick = false;
		
		GameInUI.instance.gameOverObj.SetActive(false);
		
		// The loading prefab comes from Resources, and its Loading component is told which scene
		// to load next.
		loadingObj = Instantiate(Resources.Load("Loading/LoadingUIRoot")) as GameObject;
		loadingObj.GetComponent<Loading>().SetSceneName("MainScreen");
		PlayerPrefs.SetInt("SceneOrder",0);//场景加载顺序设置，返回主界面
		if(PlayerPrefs.GetInt("TryDrive",0) != 2)
		{
			PlayerPrefs.SetInt("TryDrive",2);
		}
	}
	#endregion
}
