/*
 * Shows one championship entry and moves it through its states over time. SetCarTeamData draws the
 * state art and the recommended-car names. FixedUpdate then counts a waiting entry down in hours
 * and a running one down to keepTime seconds; at zero it moves the entry to the next state, saves
 * it through updateDataMessage and redraws it.
 */
using UnityEngine;
using System;

public class CarTeamChampionshipSlot : MonoBehaviour {
	private LevelData carTeamLevelData;
	public GameObject timeObj;
	public UISprite[] timeSprites;
	public UILabel openWaitTime;
	public UISprite endSprite,championName,championState;
	public UISprite[] canUseCarName;
	
	private TimeSpan passTime;
	private int minute;
	private int second;
	private int hour;
	private int passtimehour;
	private int beginHourTime=5;
	private int keepTime=6000;
	
	public void SetCarTeamData(LevelData _carTeamLevelData){
		// Digits start at 0 so a running slot shows no stale digits before FixedUpdate redraws
		// them.
		for(int i=0;i<timeSprites.Length;i++){
		timeSprites[i].spriteName="car_xuanguan_yaoqing_shu0";
		}
		carTeamLevelData=_carTeamLevelData;
		for(int i=0;i<canUseCarName.Length;i++){
			// Sprites beyond the number of recommended ids are hidden; with three sprites and two
			// ids, the third is hidden.
			if(i<carTeamLevelData.recommendCarId.Length){
			canUseCarName[i].gameObject.SetActive(true);
			canUseCarName[i].spriteName=ToolsUtil.CARIDTONAME(carTeamLevelData.recommendCarId[i])+"1";
			}else{
			canUseCarName[i].gameObject.SetActive(false);
			}
		}
		Debug.Log("carTeamLevelData.LevelState ="+carTeamLevelData.LevelState);
		switch(carTeamLevelData.LevelState){
			case 0: 
				championState.spriteName="car_xuanguan_jinbiao_yugao";
				openWaitTime.gameObject.SetActive(true);
				timeObj.SetActive(false);
				endSprite.gameObject.SetActive(false);
			break;
			case 1: 
				championState.spriteName="car_xuanguan4_zhengzaijinxing";
				openWaitTime.gameObject.SetActive(false);
				timeObj.SetActive(true);
				endSprite.gameObject.SetActive(false);
			break;
			case 2: 
				championState.spriteName="car_xuanguan_jinbiao_jieshu";
				openWaitTime.gameObject.SetActive(false);
				timeObj.SetActive(false);
				endSprite.gameObject.SetActive(true);
			break;
			default: break;
		}
		switch(carTeamLevelData.championName){
			case 0: championName.spriteName="car_xuanguan4_bmw"; break;
			case 1: championName.spriteName="car_xuanguan4_bmw"; break;
			case 2: championName.spriteName="car_xuanguan4_bmw"; break;
			default: break;
		}
	}
	
	void FixedUpdate () {
			// SetCarTeamData must have run first, since carTeamLevelData is read every step.
			passTime=GeneralUtil.timePass(0);
			int passSeconds=passTime.Hours*3600+passTime.Minutes*60+passTime.Seconds;
			hour=(keepTime-passSeconds)/3600;
			minute=(keepTime-passSeconds)%3600/60;
			second=(keepTime-passTime.Seconds)%60;
			if(carTeamLevelData.LevelState==1){
				timeSprites[0].spriteName="car_xuanguan_yaoqing_shu"+hour/10;
				timeSprites[1].spriteName="car_xuanguan_yaoqing_shu"+hour%10;
				timeSprites[2].spriteName="car_xuanguan_yaoqing_shu"+minute/10;
				timeSprites[3].spriteName="car_xuanguan_yaoqing_shu"+minute%10;
				timeSprites[4].spriteName="car_xuanguan_yaoqing_shu"+second/10;
				timeSprites[5].spriteName="car_xuanguan_yaoqing_shu"+second%10;
				// When the countdown ends, the entry is marked ended, saved and redrawn, which
				// shows the end sprite.
				if(passSeconds>=keepTime){
					carTeamLevelData.LevelState=2;
					carTeamLevelData.updateDataMessage();
					SetCarTeamData(carTeamLevelData);
				}
			}else if(carTeamLevelData.LevelState==0){
				openWaitTime.text=beginHourTime+"小时后开启";
				// Each change in passTime.Hours shifts beginHourTime by the same amount; e.g. 5
				// with passtimehour 0 and a reading of 2 gives 3, and at 0 the entry opens.
				if(passtimehour!=passTime.Hours){
					beginHourTime=beginHourTime+passtimehour-passTime.Hours;
					passtimehour=passTime.Hours;
				}
				if(beginHourTime<=0){
					carTeamLevelData.LevelState=1;
					carTeamLevelData.updateDataMessage();
					SetCarTeamData(carTeamLevelData);
				}
			}
	}
	
	public void OnClick(){
		// Waiting entries ignore clicks; others swap the list for the rank panel, register it in
		// gameModeObjs slot 1 and fill it with this entry.
		if(carTeamLevelData.LevelState!=0){
		CarTeamChampionshipManager.instance.carTeamChampionObj.SetActive(false);
		CarTeamChampionshipManager.instance.carTeamChampionRankObj.SetActive(true);
		GameModeSelectManager.instance.ModeNum=2;
		GameModeSelectManager.instance.gameModeObjs[1]=CarTeamChampionshipManager.instance.carTeamChampionRankObj;
		gameObject.GetComponent<UIPlayTween>().tweenTarget=CarTeamChampionshipManager.instance.carTeamChampionRankObj;
		CarTeamChampionshipManager.instance.carTeamChampionRankObj.GetComponent<CarTeamChampionRank>().SetChampionRankData(carTeamLevelData);
		}
	}
}
