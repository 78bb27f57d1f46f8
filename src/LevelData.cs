/*
 * Holds one level's configuration and the player's progress on it, and saves that progress to the
 * user database. initLevelDataMessage resolves trackId into the cached TrackData that getTrackData
 * and ToString read. checkLevelDataMessage throws on rows whose paired arrays differ in length or
 * whose card or track ids do not resolve. updateDataMessage first runs the daily reset in
 * checkCanUseDayState, then writes eight progress columns to the row with this id in tableName.
 */
using UnityEngine;
using System;

public class LevelData {

    public int id;

    /// <summary>
    /// 关卡类型
    /// </summary>
    public int LevelType;

    /// <summary>
    /// 第几章
    /// </summary>
    public int LevelChapter;

	/// <summary>
    /// 小关数
    /// </summary>
	public int levelSmallNum;

    /// <summary>
    /// 关卡状态
    /// </summary>
    public int LevelState;

   /// <summary>
    /// 是否是bossLevel
    /// </summary>
    public bool isBoss;

    public int championName;

    /// <summary>
    /// 失败次数
    /// </summary>
    public int loseNum;

    /// <summary>
    /// 需要几颗星才能领取奖励
    /// </summary>
    public int StarNum;

    /// <summary>
    /// 获得星星的数量
    /// </summary>
    public int getStarNum;

    /// <summary>
    /// 进入该关卡时，警车状态（警车解锁状态）
    /// </summary>
    public int PoliceCarState;

    /// <summary>
    /// 进入该关卡时，模式选择解锁状态
    /// </summary>
    public int GameMode;

    public int expertGameMode;

    /// <summary>
    /// 关卡解锁状态
    /// </summary>
    public int ExpertLevelState;

    // The user table the progress is saved in; expert levels use ExpertLevelDataTable.
    public string tableName = "CommonLevelDataTable";

    /// <summary>
    /// 规则描述
    /// </summary>
    public string gameRule;

    /// <summary>
    /// 赛道说明
    /// </summary>
    public string TrackDescription;

    /// <summary>
    /// 达到等级
    /// </summary>
    public int limitLevel;

    /// <summary>
    /// 奖励类型
    /// </summary>
    public int rewardType;

    /// <summary>
    /// 首次奖励数量
    /// </summary>
    public int[] firstRewardNum;

    /// <summary>
    /// 获取首次奖励数量
    /// </summary>
    public int FirstCoinRewardNum
    {
        // firstRewardNum is read by position: index 0 by FirstCoinRewardNum, 1 by
        // FirstAddPlayerExp and 2 by FirstDiamonRewardNum. With fewer than three entries these
        // getters throw IndexOutOfRangeException.
        get{ return firstRewardNum[0];}
    }

    public int FirstDiamonRewardNum
    {
        get{ return firstRewardNum[2];}
    }

    /// <summary>
    /// 重复奖励数量
    /// </summary>
    public int[] repeatRewardNum;

    /// <summary>
    /// 获取重复奖励数量
    /// </summary>
    public int RepeatCoinRewardNum
    {
        // repeatRewardNum uses the same positions: 0 for coins, 1 for experience and 2 for
        // diamonds.
        get {return repeatRewardNum[0];}
    }

    public int RepeatDiamonRewardNum
    {
        get {return repeatRewardNum[2];}
    }

    public int FirstAddPlayerExp
    {
        get { return firstRewardNum[1]; }
    }

    public int RepeatAddPlayerExp
    {
        get { return repeatRewardNum[1]; }
    }

    public override string ToString()
    {
        string levelRewardData = "";
        // This reads every reward getter and calls _trackData.ToString(). It therefore needs
        // initLevelDataMessage to have run with a resolvable trackId and both reward arrays to
        // hold at least three entries; otherwise it throws.
        return "id=" + id + "|LevelType=" + LevelType + "|LevelChapter=" + LevelChapter + "|ExpertLevelState=" + ExpertLevelState + "|getStarNum=" + getStarNum + "|LevelState=" + LevelState + "|isBoss=" + isBoss + "|trackId=" + trackId + "|StarNum="+StarNum+"|GameMode=" + GameMode + "|TrackDescription=" + TrackDescription + "rewardType=" + rewardType + "|firstRewardNum=" + ToolsUtil.paresIntArrayToStringArray(firstRewardNum) + "|repeatRewardNum=" + ToolsUtil.paresIntArrayToStringArray(repeatRewardNum) + "|levelRewardData=" + levelRewardData + "|canUseDay=" + canUseDay + "|PassLevelNum=" + PassLevelNum + "|FirstCoinRewardNum=" + FirstCoinRewardNum + "|FirstDiamonRewardNum=" + FirstDiamonRewardNum + "|RepeatCoinRewardNum=" + RepeatCoinRewardNum + "|RepeatDiamonRewardNum=" + RepeatDiamonRewardNum + "|CoinRate=" + CoinRate + "|_trackData="+_trackData.ToString()+",turnCarCount="+turnCarCount + "|currentChampionDan="+currentChampionDan+"|currentWinPoint="+currentWinPoint+"|PoliceCarState="+PoliceCarState + ",AISpeedIncreaseArray=" + ToolsUtil.paresObjectArrayToString(AISpeedIncreaseArray) + ",AISpeedIncreaseTimeArray=" + ToolsUtil.paresObjectArrayToString(AISpeedIncreaseTimeArray);
    }

    /// <summary>
    /// 翻牌金币倍率
    /// </summary>
    public float CoinRate;

    /// <summary>
    /// 翻牌钻石倍率
    /// </summary>
    public float DiamonRate;

    /// <summary>
    /// 翻牌ID
    /// </summary>
    public int[] TurnCardID;

    /// <summary>
    /// 卡片权重
    /// </summary>
    public int[] CardWeight;

    /// <summary>
    /// 卡片最大数量
    /// </summary>
    public int[] CardMaxNum;

    /// <summary>
    /// 赛道id
    /// </summary>
    public int trackId;

    /// <summary>
    /// 推荐车
    /// </summary>
    public int[] recommendCarId;

    /// <summary>
    /// 总卡片数量
    /// </summary>
    public int cardTotalNum;

    /// <summary>
    /// 开出卡片数量
    /// </summary>
    public int[] cardRewardNum;

    /// <summary>
    /// 翻牌次数
    /// </summary>
    public int turnCarCount;

    /// <summary>
    /// 冠军等级
    /// </summary>
    public int currentChampionDan;

    /// <summary>
    /// 胜点
    /// </summary>
    public int currentWinPoint;

    /// <summary>
    /// 升级下一等级消耗积分
    /// </summary>
    public int addWinPoint;

    /// <summary>
    /// 胜败之外增加的积分
    /// </summary>
    public int riseDanNeedPoint;

    /// <summary>
    /// 胜利之后增加的积分
    /// </summary>
    public int addIntegaral;

    /// <summary>
    /// 竞技力数值
    /// </summary>
    public int competitiveForce;

    #region 生涯赛数据

    /// <summary>
	/// 对手ID
	/// </summary>
	public int[] npcIds;

    /// <summary>
	/// 对手ID
	/// </summary>
	public int[] PositiveNpcIds;

    /// <summary>
    /// 对手ID
    /// </summary>
    public int[] backNpcIds;

    /// <summary>
    /// NPC速度修正
    /// </summary>
    public float[] npcSpeedCorrect;

    /// <summary>
    /// NPC速度修正
    /// </summary>
    public float[] PositiveNpcSpeedCorrect;

    /// <summary>
    /// npc速度修正
    /// </summary>
    public float[] backnpcSpeedCorrect;

    /// <summary>
    /// 超过某一NPC增加积分
    /// </summary>
    public int passNpcAddPoint;

    /// <summary>
    /// 超过某一NPC增加积分
    /// </summary>
    public int passBackNpcAddPoint;

    /// <summary>
    /// 碰撞NPC减少积分
    /// </summary>
    public int colliderNpcSubtractPoint;

    /// <summary>
    /// 碰撞NPC减少积分
    /// </summary>
    public int colliderBackNpcSubtractPoint;

    /// <summary>
    /// NPC加速修正
    /// </summary>
    public float[] npcAcceCorrect;
    #endregion

    /// <summary>
    /// 赛道信息
    /// </summary>
    private TrackData _trackData;

    /// <summary>
    /// 基础规则
    /// </summary>
    public int[] baseRule;

    /// <summary>
    /// 领奖时间
    /// </summary>
    public string canUseDay;

    /// <summary>
    /// 最大领取次数
    /// </summary>
    public int maxCanUseNum;

    /// <summary>
    /// 可领取次数
    /// </summary>
    public int canUseNum;

    /// <summary>
    /// 通过关卡数量
    /// </summary>
    public int PassLevelNum;

    /// <summary>
    /// 增加的速度
    /// </summary>
    public float[] AISpeedIncreaseArray;

    /// <summary>
    /// 增加速度持续的时间
    /// </summary>
    public float[] AISpeedIncreaseTimeArray;

    /// <summary>
    /// 初始化关卡数据
    /// </summary>
    public void initLevelDataMessage()
    {
        ToolsUtil.debugLog("@#$ id=" + id + ",trackId=" + trackId);
        // getTrackData only returns this cached value and does no lookup of its own, so it returns
        // null until this method has run.
        _trackData = TrackData.getTrackDataById(trackId);
    }

    /// <summary>
    /// 获取关卡数据
    /// </summary>
    /// <returns></returns>
    public TrackData getTrackData()
    {
        return _trackData;
    }

    /// <summary>
    /// 更新数据库
    /// </summary>
    public void updateDataMessage()
    {
        // The daily reset runs first so the refreshed canUseNum is the value written below. When
        // the day has changed, the row is written twice: once by the reset and once here.
        checkCanUseDayState();
        SQLiteUserHelper sql = new SQLiteUserHelper("userdatabase.db");

        // Column names and values are paired by position, so a new column must be added at the
        // same index in both arrays.
        string[] cols = new string[] {"getStarNum","LevelState","ExpertLevelState", "PassLevelNum", "canUseNum", "currentChampionDan", "currentWinPoint", "loseNum" };
        string[] values = new string[] { getStarNum.ToString(),LevelState.ToString(),ExpertLevelState.ToString(), PassLevelNum.ToString(), canUseNum.ToString(), currentChampionDan.ToString(), currentWinPoint.ToString(), loseNum.ToString()};
        sql.UpdateEncryptValuesById(tableName, cols, values, id.ToString());
        // Each call opens its own connection and closes it before returning.
        sql.CloseConnection();
    }

    /// <summary>
    /// 检查最后领取时间
    /// </summary>
    public void checkCanUseDayState()
    {
        // A reset happens whenever canUseDay differs from today's eight-digit year-month-day
        // string. It refills canUseNum to maxCanUseNum and saves both fields, and a second call on
        // the same day does nothing. canUseDay must not be null, because Equals is called on it.
        string currentDateStr = DateTime.Now.ToString("yyyyMMdd");
        if (!this.canUseDay.Equals(currentDateStr))
        {
            canUseDay = currentDateStr;
            SQLiteUserHelper sql = new SQLiteUserHelper("userdatabase.db");

            this.canUseNum = maxCanUseNum;
            string[] cols = new string[] { "canUseDay", "canUseNum"};
            string[] values = new string[] { canUseDay.ToString(), canUseNum.ToString()};
            sql.UpdateEncryptValuesById(tableName, cols, values, id.ToString());
            sql.CloseConnection();
        }
    }

	/// <summary>
	/// 检查关卡数据是否正常
	/// </summary>
    public void checkLevelDataMessage()
    {
        // Validation stops at the first problem, logging the message and throwing UnityException.
        // The checks run in this order: the reward arrays, TurnCardID against CardWeight and then
        // CardMaxNum, the AI speed arrays, each card id, and trackId.
        if (repeatRewardNum.Length != firstRewardNum.Length)
        {
            string message = "CommonLevelDataTable表中id值为" + id + "的奖励firstRewardNum数组firstRewardNum.Length=" + firstRewardNum.Length + "和奖励数量数组repeatRewardNum.Length=" + repeatRewardNum.Length + "长度不对";
            ToolsUtil.debugLog(message);
            throw new UnityException(message);
        }
        if (TurnCardID.Length != CardWeight.Length)
        {
            string message = "CommonLevelDataTable表中id值为" + id + "的翻牌id数组TurnCardID.Length=" + TurnCardID.Length + "和卡片权重数组CardWeight.Length=" + CardWeight.Length + "长度不对";
            ToolsUtil.debugLog(message);
            throw new UnityException(message);
        }
        if (TurnCardID.Length != CardMaxNum.Length)
        {
            string message = "CommonLevelDataTable表中id值为" + id + "的翻牌id数组TurnCardID.Length=" + TurnCardID.Length + "和卡片最大数量数组CardMaxNum.Length=" + CardMaxNum.Length + "长度不对";
            ToolsUtil.debugLog(message);
            throw new UnityException(message);
        }
        if (this.AISpeedIncreaseArray.Length != this.AISpeedIncreaseTimeArray.Length)
        {
            string message = "CommonLevelDataTable表中id值为" + id + "的速度增加数组AISpeedIncreaseArray.Length=" + this.AISpeedIncreaseArray.Length + "和速度增加时间数组AISpeedIncreaseTimeArray.Length=" + AISpeedIncreaseTimeArray.Length + "长度不对";
            ToolsUtil.debugLog(message);
            throw new UnityException(message);
        }
        for (int i = 0; i < TurnCardID.Length; i++)
        {
            int _tmpCardId = TurnCardID[i];
            // Ids 100002 and 100003 pass without a lookup, and every other card id must resolve to
            // a part or a component. For example, TurnCardID {100003, 5} passes only if id 5 is a
            // part or component.
            if (_tmpCardId != 100002 && _tmpCardId != 100003)
            {
                if (PartData.getBasePartDataById(_tmpCardId) == null && ComponentData.getBaseComponentDataById(_tmpCardId) == null)
                {
                    string message = "CommonLevelDataTable表中id值为" + id + "的翻牌id数组TurnCardID[" + i + "]=" + TurnCardID[i] + "不知道是什么东西,请检查";
                    ToolsUtil.debugLog(message);
                    throw new UnityException(message);
                }
            }
        }
        ToolsUtil.debugLog("@#$ checkLevelDataMessage() trackId=" + trackId);
        // Passing this check means initLevelDataMessage will find a track for this row.
        if (TrackData.getTrackDataById(trackId) == null)
        {
            string message = "CommonLevelDataTable表中id值为" + id + "的trackId=" + trackId + "在关卡列表中不存在！";
            ToolsUtil.debugLog(message);
            throw new UnityException(message);
        }
    }
}
