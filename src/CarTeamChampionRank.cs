/*
 * Drives a championship rank panel. Every four seconds it rotates notice text through the dialog
 * array, sliding the old line up and the new one in, and each step it redraws a six-digit
 * countdown from keepTime minus the time returned by GeneralUtil.timePass(2). SetChampionRankData
 * fills the panel from one LevelData. JoinChampion passes that same LevelData to the LevelEnsure
 * panel, so SetChampionRankData must run first.
 */
using UnityEngine;
using System;

public class CarTeamChampionRank : MonoBehaviour {
	private LevelData levelData;
	private int dialogNum;
	public string[] dialog;
	public UILabel noticeLabel,noticeLabel1;
	/// <summary>
	/// Time.time at which the next notice swap is due.
	/// </summary>
	private float timeTag;
	private float changeTimeTag=4f;
	private bool isRoll;
	private float time;
	public UISprite[] timeSprites;
	private int minute;
	private int second;
	private int hour;
	private int passtimehour;
	private int beginHourTime=5;
	/// <summary>
	/// Countdown length in seconds: 6000 is 1 h 40 min, so the hour digits show at most 01.
	/// </summary>
	private int keepTime=6000;
	private TimeSpan passTime;
	public GameObject timeObj;
	public UISprite endSprite,championName;
	public UIButton joinChampionButton;
	public UILabel winPointLabel;
	public UISprite[] currentDanSprite;
	public UILabel intergalLabel;
	private GameObject loadingObj;
	// Use this for initialization
	void Start () {
		timeTag=Time.time;
	}
	
	void FixedUpdate () {
		if(timeTag<Time.time){
			// Adding the interval, not resetting to Time.time, keeps swaps on a fixed four-second
			// grid.
			timeTag+=changeTimeTag;
			time=Time.time;
			isRoll=true;
			dialogNum+=1;
			if(dialogNum>=dialog.Length){
				dialogNum=0;
			}
			// The incoming line becomes the top line and the next dialog entry goes below, so both
			// labels slide together.
			noticeLabel.text=noticeLabel1.text;
			noticeLabel1.text=dialog[dialogNum];
		
		}
		if(isRoll){
		if(noticeLabel.transform.localPosition.y>=0){
			// Time.time-time goes from 0 to 1 over one second, moving the top label from y 0 to 50
			// and the lower one from -50 to 0; Lerp clamps at 1, so y reaches 50 and rolling
			// stops.
			noticeLabel.transform.localPosition=Vector3.Lerp(new Vector3(0,0,0),new Vector3(0,50,0),Time.time-time);
			noticeLabel1.transform.localPosition=Vector3.Lerp(new Vector3(0,-50,0),new Vector3(0,0,0),Time.time-time);
				if(noticeLabel.transform.localPosition.y>=50){
					isRoll=false;
				}
		}
		}
		passTime=	GeneralUtil.timePass(2);
		int passSeconds=passTime.Hours*3600+passTime.Minutes*60+passTime.Seconds;
		// Example: 4000 seconds passed leaves 2000, giving hour 0 and minute 33.
		hour=(keepTime-passSeconds)/3600;
		minute=(keepTime-passSeconds)%3600/60;
		second=(keepTime-passTime.Seconds)%60;
		if(passSeconds>=keepTime){
			timeObj.SetActive(false);
			endSprite.gameObject.SetActive(true);
		}
		// Each digit is its own sprite whose name ends in that digit.
		timeSprites[0].spriteName="car_xuanguan_yaoqing_shu"+hour/10;
		timeSprites[1].spriteName="car_xuanguan_yaoqing_shu"+hour%10;
		timeSprites[2].spriteName="car_xuanguan_yaoqing_shu"+minute/10;
		timeSprites[3].spriteName="car_xuanguan_yaoqing_shu"+minute%10;
		timeSprites[4].spriteName="car_xuanguan_yaoqing_shu"+second/10;
		timeSprites[5].spriteName="car_xuanguan_yaoqing_shu"+second%10;
	}
	public void SetChampionRankData(LevelData _levelData){
		levelData=_levelData;
		intergalLabel.text=MainScreenTopDataManager.instance.userHelper.integral.ToString();
		winPointLabel.text=levelData.currentWinPoint.ToString()+"/"+levelData.riseDanNeedPoint.ToString();
		int dan=levelData.currentChampionDan;
		// Layout by digit count: dan from 100 to 199 uses three sprites at x -25, 0 and 25; dan 45
		// uses two at -12 and 12; dan 7 uses one, centered.
		if(dan/100==1){
			currentDanSprite[0].gameObject.SetActive(true);
			currentDanSprite[0].transform.localPosition=new Vector3(-25,5,0);
			currentDanSprite[0].spriteName="car_xuanche_tanchuang_dengji_jinshu"+dan/100;
			
			currentDanSprite[1].gameObject.SetActive(true);
			currentDanSprite[1].transform.localPosition=new Vector3(0,5,0);
			currentDanSprite[1].spriteName="car_xuanche_tanchuang_dengji_jinshu"+(dan%100)/10;
			
			currentDanSprite[2].gameObject.SetActive(true);
			currentDanSprite[2].transform.localPosition=new Vector3(25,5,0);
			currentDanSprite[2].spriteName="car_xuanche_tanchuang_dengji_jinshu"+(dan%100)%10;
		}else if(dan/10>=1){
			currentDanSprite[0].gameObject.SetActive(true);
			currentDanSprite[0].transform.localPosition=new Vector3(-12,5,0);
			currentDanSprite[0].spriteName="car_xuanche_tanchuang_dengji_jinshu"+dan/10;
			
			currentDanSprite[1].gameObject.SetActive(true);
			currentDanSprite[1].transform.localPosition=new Vector3(12,5,0);
			currentDanSprite[1].spriteName="car_xuanche_tanchuang_dengji_jinshu"+dan%10;
			
			currentDanSprite[2].gameObject.SetActive(false);
		}else{
			currentDanSprite[0].gameObject.SetActive(true);
			currentDanSprite[0].transform.localPosition=new Vector3(0,5,0);
			currentDanSprite[0].spriteName="car_xuanche_tanchuang_dengji_jinshu"+dan;
			
			currentDanSprite[1].gameObject.SetActive(false);
			currentDanSprite[2].gameObject.SetActive(false);
		}
		switch(levelData.championName){
		case 0: championName.spriteName="car_xuanguan_jinbiao_zi0"; break;
		case 1: championName.spriteName="car_xuanguan_jinbiao_zi1"; break;
		case 2: championName.spriteName="car_xuanguan_jinbiao_zi2"; break;
		default: break;
		}
		// State 0 hides timer, end sprite and join button; 1 shows timer and join button; 2 shows
		// only the end sprite; other values change nothing.
		switch(levelData.LevelState){
		case 0: 
			timeObj.SetActive(false);
			endSprite.gameObject.SetActive(false);
			joinChampionButton.gameObject.SetActive(false);
			break;
		case 1: 
			timeObj.SetActive(true);
			endSprite.gameObject.SetActive(false);
			joinChampionButton.gameObject.SetActive(true);
			break;
		case 2: 
			timeObj.SetActive(false);
			
			endSprite.gameObject.SetActive(true);
			joinChampionButton.gameObject.SetActive(false);
			
			break;
		default: break;
		}
	}
	public void JoinChampion(){
		gameObject.SetActive(false);
		GameModeSelectManager.instance.levelEnsureObj.SetActive(true);
		GameModeSelectManager.instance.ModeNum=3;
		// Registers the confirm panel in gameModeObjs slot 2, then hands it the stored LevelData
		// with first argument 0.
		GameModeSelectManager.instance.gameModeObjs[2]=GameModeSelectManager.instance.levelEnsureObj;
		GameModeSelectManager.instance.levelEnsureObj.GetComponent<LevelEnsure>().SetEnsureData(0,levelData);
	}
	public void OnClickCloseButton(){
		gameObject.SetActive(false);
		CarTeamChampionshipManager.instance.carTeamChampionObj.SetActive(true);
		
	}
	public void OnClickIntegralButton(){
		// Only instantiates the loading UI and names MainScreen as its target; the Loading
		// component does the scene change.
		loadingObj=Instantiate (Resources.Load ("Loading/LoadingUIRoot")) as GameObject;
		loadingObj.GetComponent<Loading>().SetSceneName("MainScreen");
	}
}
