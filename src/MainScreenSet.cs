/*
 * Settings dialog whose four toggles mirror PlayerPrefs keys. Music and Sound use 0 for on and 1
 * for off, CarControl uses 1 for on and 2 for off, and Shake uses 0 for on and 1 for off. Start
 * copies the stored values onto the toggles and each click handler flips its key; the music
 * handler also spawns or destroys the persistent background music object.
 */
using UnityEngine;

public class MainScreenSet :DialogParent {

	public UIToggle	musicToggle;
	public UIToggle	soundToggle;
	public UIToggle	controlToggle;
	public UIToggle	shakeToggle;
public bool isSupportAcceleration=false;//是否支持重力感应		
void Start () {
// A stored value outside the listed ones leaves that toggle at its scene value.
if(PlayerPrefs.GetInt ("Music",0) == 1)
	 {
	 	 musicToggle.value = false;
	 }
	 if(PlayerPrefs.GetInt ("Music",0) == 0)
	 {
	 musicToggle.value = true;
	 }
	  if(PlayerPrefs.GetInt ("Sound",0) == 1)
	 {
	 	 soundToggle.value = false;
	 }
	 if(PlayerPrefs.GetInt ("Sound",0) == 0)
	 {
	 soundToggle.value = true;
	 }

	 if(PlayerPrefs.GetInt("CarControl",1) == 1)
	 {
	 	controlToggle.value = true;

	 }else if(PlayerPrefs.GetInt("CarControl",1) == 2)
	 {
	 	controlToggle.value = false;
	 }
	 if(PlayerPrefs.GetInt("Shake",0) == 0)
	 {
	    shakeToggle.value = true;
	 }else if(PlayerPrefs.GetInt("Shake",0) == 1)
	 {
	 	shakeToggle.value = false;
	 }
}


void Update () {
	// The physical key closes this dialog only when it is the topmost one, matched by dialog
	// level.
	if (DataBaseConnectionControl.isPhyicsKeyDown() && this.currentDialog_Level == GeneralUtil.dialog_Level)
	{
		OnClickCloseButton();
	}
}   

public void OnClickMusicToggle()
{
		if(PlayerPrefs.GetInt ("Music",0) == 1)
		{
			PlayerPrefs.SetInt ("Music",0);
			// The tag lookup keeps a second music object from being spawned, and DontDestroyOnLoad
			// keeps it playing across scene loads.
			if(GameObject.FindGameObjectWithTag("BgMusic")==null)
			{
				GameObject BgMusic = Resources.Load("Music/BgMusic") as GameObject;
            	GameObject BgMusicA = (GameObject)Instantiate(BgMusic);
				DontDestroyOnLoad(BgMusicA);
			}
		}else
		{
		    PlayerPrefs.SetInt ("Music",1);
			if(GameObject.FindGameObjectWithTag("BgMusic")!=null)
			{
				Destroy(GameObject.FindGameObjectWithTag("BgMusic"));
			}
		}
}

public void OnClickSoundToggle()
{
     SoundManager.SetSoundToggle();
}
public void OnShakeToggle()
{
	// Any value other than 0 switches back to 0.
	if(PlayerPrefs.GetInt("Shake",0) == 0)
	{
		PlayerPrefs.SetInt ("Shake",1);
	}else
	{
	    PlayerPrefs.SetInt ("Shake",0);
	}
}

public void ChangeControl()
{
	// Any value other than 2 becomes 2, so an unset key (default 1) flips to 2.
	if(PlayerPrefs.GetInt("CarControl",1) == 2)
	 {
	 	PlayerPrefs.SetInt("CarControl",1);
	 }else
	 {
	 	PlayerPrefs.SetInt("CarControl",2);
	 }
}
//Set cancle
public void OnClickCloseButton()
{
	gameObject.SetActive(false);
	// The effect camera is re-enabled only if the top button manager found one at start.
	if(MainScreenTopButtonManager.instance.effectCamera != null)
	{
	MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
	}
}
}
