/*
 * Each frame reads the current road's remaining time and draws seconds and hundredths on four
 * digit sprites. About once per second of decrease it plays a countdown tick, using the ghost clip
 * when the game mode is 2.
 */
using UnityEngine;

public class GameInCountDown : MonoBehaviour 
{
	public UISprite[] timeSprtie;
	
	float ticks_Time;
	
	//实现倒计时声音用
	private float last_ticks_Time;
	private static readonly string[] g_strIndex2Name = new string[]{"c5_time_0","c5_time_1","c5_time_2",
		"c5_time_3","c5_time_4","c5_time_5","c5_time_6","c5_time_7","c5_time_8","c5_time_9"};
	
	#region internal functions 
	void Start () 
	{	
		// Unlike Update, Start does not check for null, so RoadInfo.g_currentRoad must already
		// exist when this component starts.
		last_ticks_Time = RoadInfo.g_currentRoad.GetTime();
	}
	
	void Update () 
	{
		if(RoadInfo.g_currentRoad != null)
		{
			//实现倒计时声音播放
			if(last_ticks_Time - ticks_Time > 1)
			{
				//保证第一次播放时间为距离初始化的时间一秒后
				last_ticks_Time = RoadInfo.g_currentRoad.GetTime();
				//当为鬼怪模式时倒数声音不一样，所以需要判断模式
				if(LevelEnsure.levelData.GameMode == 2)
				{
					AudioSource.PlayClipAtPoint(SoundManager.ghostCountDownClip, transform.localPosition, SoundManager.vol);
				}
				else
				{
					AudioSource.PlayClipAtPoint(SoundManager.normalCountDownClip, transform.localPosition, SoundManager.vol);
				}
			}
			
			// At the comparison above, ticks_Time still holds last frame's value. A tick fires
			// once the time has fallen more than a second below the reference stored at the
			// previous tick. Example: reference 30.0, last value 28.98, the gap is 1.02, so the
			// tick plays and the reference resets.
			ticks_Time = RoadInfo.g_currentRoad.GetTime();
			// The clamp keeps the digit indices below from going negative at the end of the race.
			if (ticks_Time < 0.001)
			{
				//防止结束时出现负数
				ticks_Time = 0f;
			}
			//分
			int m_hour = (int)(ticks_Time / 3600);
			int m_minute =(int)((ticks_Time - m_hour * 3600)/60);
			int m_minute_shi = m_minute / 10;
			int m_minute_ge = m_minute - m_minute_shi * 10;
			
			//秒
			int ticksSec = (int)(ticks_Time - m_hour * 3600 - m_minute * 60);
			// Minutes are removed first, so ticksSec stays in 0–59 and both digits index the
			// ten-entry table.
			int ticksSec_shi = ticksSec/10;
			int ticksSec_ge = ticksSec - ticksSec_shi*10;
			timeSprtie[1].spriteName = g_strIndex2Name[ticksSec_ge];
			timeSprtie[0].spriteName = g_strIndex2Name[ticksSec_shi];
			//毫秒
			int msecAll = (int)((ticks_Time - m_hour * 3600 - m_minute * 60 - ticksSec)*100);
			int msec_shi = msecAll/10;
			int msec_ge = msecAll - msec_shi * 10;
			timeSprtie[3].spriteName = g_strIndex2Name[msec_ge];
			timeSprtie[2].spriteName = g_strIndex2Name[msec_shi % 10];
		}
	}
	#endregion
}
