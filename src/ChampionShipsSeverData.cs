/*
 * Holds ranking-match results in static state: a lazily created single instance with counts and
 * the player's points, a static ranking list, RankingData records whose static fields hold the
 * player's total and a time window, and daily-invitation unlock flags stored in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
/*
 * 用于排位赛取出的车手数据
 */
public class ChampionShipsSeverData
{
	/*
	 * 排位赛保存在本地的计算出的奖励
	 * 
	 */
	public string exchangeExType = string.Empty;
	public int juniornum;
	public int highnum;
	public int alevelnum;
	public int mypoint;
	public bool serverResponseState;
    /// <summary>
    /// Starts null, so getChampionShipsServerData returns null until one of the two setters has run
    /// and created the instance.
    /// </summary>
    private static ChampionShipsSeverData _instance;
    private static List<RankingData> allRankingDataList;

	public static ChampionShipsSeverData getChampionShipsServerData(){
		return _instance;
	}

	public static void setChampionShipsServerData(int juniorNum, int hightNum, int alevelNum,int myPoint){
		if (_instance == null) {
			_instance = new ChampionShipsSeverData();
		}
		_instance.juniornum = juniorNum;
		_instance.highnum = hightNum;
		_instance.alevelnum = alevelNum;
		_instance.mypoint = myPoint;
		// Only the full setter notifies GameModeSelectManager, and only when its instance exists;
		// setMyPoint updates the points silently.
		if(GameModeSelectManager.instance)
			GameModeSelectManager.instance.SetWorldChampionData ();
	}
	public static void setMyPoint(int point){
		if (_instance == null) {
			_instance = new ChampionShipsSeverData();
		}
		_instance.mypoint = point;
	}

    public static void setRankingDataList(List<RankingData> dataList)
    {
        // Stores the caller's list reference, so later changes to that list are visible through
        // getRankingDataList.
        allRankingDataList = dataList;
    }
    public static List<RankingData> getRankingDataList()
    {
        return allRankingDataList;
    }

}

public class RankingData
{
    public string imei;
    public string gameType;
    public string nickName;
    public string regionName;
    public string channelId;
    public int point;
    public bool isMe;
    public int isReward;


    /// <summary>
    /// These statics are shared by every RankingData instance rather than stored per record.
    /// </summary>
    public static int mytotalpoint;
    public static int myplace;
    public static DateTime beginTime;
    public static DateTime endTime;


}

public class DayilyInvitationUnlockControl
{
    public static int[] UNLOCK_CHAPTERS = new int[] { 1, 1, 3 };
    public static int[] UNLOCK_LEVELS = new int[] { 2, 5,5 };
    public static int needGuidDayInvaitationId = -1;

    public const string dayilyInvitationLockString = "dayilyInvitationLockString";

    public static bool getDayilyInvitationStateById(int id)
    {
        // The key is the prefix plus the id, e.g. id 2 reads "dayilyInvitationLockString2"; a
        // missing key reads 0, meaning locked.
        if (UnityEngine.PlayerPrefs.GetInt(dayilyInvitationLockString + id, 0) == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static void unLockEqupMentStateById(int id)
    {
        // Records the last unlocked id before persisting the flag.
        needGuidDayInvaitationId = id;
        UnityEngine.PlayerPrefs.SetInt(dayilyInvitationLockString + id, 1);
    }
}
