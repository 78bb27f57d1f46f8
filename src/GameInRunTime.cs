/*
 * Each frame reads the current road's time and shows it as minutes, seconds and hundredths on six
 * digit sprites. It also turns GameInUI's countdown-warning object on at 10 seconds or less for
 * timed race types and off above that. Start publishes the singleton and decides which of the two
 * timeorCountDownTime displays is visible. Only level type 1 with game mode 1 gets the second
 * display. Other components reach this object through instance.
 */
using UnityEngine;

public class GameInRunTime : MonoBehaviour 
{
	public static GameInRunTime instance;
	
	public UISprite[] runTimeSprite;
	
	private long ticks;
	
	float ticks_Time;
	
	[HideInInspector]
	public string runTimeString;
	
	//游戏模式
	private int LEVEL_INFO;
	
	private float totalUpdateTime;
	
	private static readonly string[] g_strIndex2Name = new string[]{"car_youxinei_zi_0","car_youxinei_zi_1","car_youxinei_zi_2",
		"car_youxinei_zi_3","car_youxinei_zi_4","car_youxinei_zi_5","car_youxinei_zi_6","car_youxinei_zi_7","car_youxinei_zi_8",
		"car_youxinei_zi_9"};
		
	public UISprite[] timeorCountDownTime;
	#region internal functions 
	void Start () 
	{	
		// Assigned in Start, not Awake, so code that reads instance earlier during startup will
		// not see this object yet.
		instance = this;
		LEVEL_INFO = LevelEnsure.levelData.GameMode;
		timeorCountDownTime[0].gameObject.SetActive(true);
		timeorCountDownTime[1].gameObject.SetActive(false);
		if(LevelEnsure.levelData.LevelType == 1 && LevelEnsure.levelData.GameMode == 1)//金币挑战赛
		{
			timeorCountDownTime[0].gameObject.SetActive(false);
			timeorCountDownTime[1].gameObject.SetActive(true);
		}
	}
	
	public void AddTime(float addTicks)
	{
		totalUpdateTime += addTicks;
	}

	void Update () 
	{
		if(RoadInfo.g_currentRoad != null)
		{
			ticks_Time = RoadInfo.g_currentRoad.GetTime();
			//倒计时
			if(LevelEnsure.levelData != null)
			{
				// The warning is driven only for level type 2, type 1 with mode 1, and type 0 with
				// mode 2 or 3. In other combinations countDownTimeObj keeps whatever state it had.
				// LevelType 2 and the coin-challenge case also depend on GameInUI.instance
				// existing.
				if(LevelEnsure.levelData.LevelType == 2)
				{
					if(ticks_Time <= 10)
					{
						GameInUI.instance.countDownTimeObj.SetActive(true);
					}
					else
						GameInUI.instance.countDownTimeObj.SetActive(false);
				}else if(LevelEnsure.levelData.LevelType == 1)
				{
					if(LevelEnsure.levelData.GameMode == 1)
					{
						if(ticks_Time <= 10)
						{
							GameInUI.instance.countDownTimeObj.SetActive(true);
						}
						else
							GameInUI.instance.countDownTimeObj.SetActive(false);
					}
				}else if(LevelEnsure.levelData.LevelType == 0)
				{
					if(LevelEnsure.levelData.GameMode == 2||LevelEnsure.levelData.GameMode == 3)
					{
						if(ticks_Time <= 10)
						{
							GameInUI.instance.countDownTimeObj.SetActive(true);
						}
						else
							GameInUI.instance.countDownTimeObj.SetActive(false);
					}
				}
			}
			
			// Without this clamp a slightly negative time would produce negative digit indices.
			if (ticks_Time < 0.001)
			{
				//防止结束时出现负数
				ticks_Time = 0f;
			}
			//分
			int m_hour = (int)(ticks_Time / 3600);//小时（不用）
			// Hours are removed first, so minutes stay in 0–59 and each digit is in range.
			// Example: 75.5 s gives minutes 01, seconds 15 and hundredths 50.
			int m_minute =(int)((ticks_Time - m_hour * 3600)/60);
			int m_minute_shi = m_minute / 10;
			int m_minute_ge = m_minute - m_minute_shi * 10;
			runTimeSprite[0].spriteName = g_strIndex2Name[m_minute_shi];
			runTimeSprite[1].spriteName = g_strIndex2Name[m_minute_ge];
			//秒
			int ticksSec = (int)(ticks_Time - m_hour * 3600 - m_minute * 60);
			int ticksSec_shi = ticksSec/10;
			int ticksSec_ge = ticksSec - ticksSec_shi*10;
			runTimeSprite[3].spriteName = g_strIndex2Name[ ticksSec_ge];
			runTimeSprite[2].spriteName = g_strIndex2Name[ ticksSec_shi];
			//毫秒
			int msecAll = (int)((ticks_Time - m_hour * 3600 - m_minute * 60 - ticksSec)*100);
			int msec_shi = msecAll/10;
			int msec_ge = msecAll - msec_shi * 10;
			runTimeSprite[5].spriteName = g_strIndex2Name[msec_ge];
			runTimeSprite[4].spriteName = g_strIndex2Name[msec_shi];
		}
	}
	#endregion
}
