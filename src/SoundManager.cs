/*
 * Keeps the game's audio clips, one effect prefab and a volume value in static fields, so any
 * script can read them without holding a component. LoadSound must run before any clip is used: it
 * sets vol from the stored "Sound" preference and then loads every clip field from a Resources
 * path. SetSoundToggle flips the preference and vol together, so the two stay consistent after
 * each toggle.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static AudioClip openAudioClip;
	public static AudioClip closeAudioClip;
	public static AudioClip selectAudioClip;
	public static AudioClip openBoxAudioClip;
	public static AudioClip getBoxAudioClip;
	public static AudioClip buyClip;
	public static AudioClip hitBoxAudioClip;
	public static AudioClip hitEnclosureAudioClip;
	public static AudioClip strengtheningClip;
	public static AudioClip successEquipClip;
	public static AudioClip fireWork;
	public static AudioClip sprintClip;//加速上浮
	public static AudioClip normalCountDownClip;//倒计时
	public static AudioClip ghostCountDownClip;//倒计时
	public static AudioClip gameOverBoostDownClip;//游戏结束
	public static AudioClip Fail_wooshClip;//失败
	public static AudioClip time_readyClip;//启动

	/// <summary>
	/// Stays 0 until LoadSound or SetSoundToggle runs, so sounds scaled by it are silent before
	/// then.
	/// </summary>
	public static float vol = 0f;
	public static GameObject openBox;

	/// <summary>
	/// A stored "Sound" of 1 means muted. A call from 1 sets vol to 1 and stores 0; a call from 0
	/// sets vol to 0 and stores 1.
	/// </summary>
	public static void SetSoundToggle(){
		if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			vol = 1;
			PlayerPrefs.SetInt ("Sound", 0);
		}else{
			vol = 0;
			PlayerPrefs.SetInt ("Sound", 1);
		}
	}

	/// <summary>
	/// A missing key reads as 0, so a fresh install starts with vol at 1. Each "as" cast gives null
	/// when the path is absent or holds another asset type.
	/// </summary>
	public static void LoadSound(){
		if (PlayerPrefs.GetInt ("Sound", 0) == 1) {
			vol = 0;
		}else{
			vol = 1;
		}

		openAudioClip = Resources.Load("Music/button_open") as AudioClip;
		closeAudioClip = Resources.Load("Music/button_close") as AudioClip;
		selectAudioClip = Resources.Load("Music/button_select") as AudioClip;
		openBoxAudioClip = Resources.Load("Music/prize_Boxopen") as AudioClip;
		getBoxAudioClip = Resources.Load("Music/prize_Boxget") as AudioClip;
		hitBoxAudioClip = Resources.Load("Music/hit_box") as AudioClip;
		hitEnclosureAudioClip = Resources.Load("Music/hit_Enclosure") as AudioClip;
		strengtheningClip = Resources.Load("Music/strengthening") as AudioClip;
		successEquipClip = Resources.Load("Music/Successfulinstallation") as AudioClip;
		fireWork = Resources.Load("Music/Fireworks_01") as AudioClip;
		// The one GameObject loaded here; every other field in this method is an AudioClip.
		openBox = Resources.Load ("Effect/c5_baoxiang") as GameObject;
		sprintClip= Resources.Load("Music/boost_caiyoumen") as AudioClip;
		normalCountDownClip= Resources.Load("Music/daojishi_TY") as AudioClip;
		ghostCountDownClip= Resources.Load("Music/daojishi_YL") as AudioClip;
		gameOverBoostDownClip= Resources.Load("Music/Over_boost_down") as AudioClip;
		Fail_wooshClip= Resources.Load("Music/Fail_woosh") as AudioClip;
		time_readyClip= Resources.Load("Music/time_ready") as AudioClip;
		buyClip = Resources.Load ("Music/buy") as AudioClip;
	}
}
