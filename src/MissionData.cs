/*
 * Holds one mission row with its progress and reward fields, a text form for logging, and a check
 * on its reward arrays. checekMissionDataMessage requires rewardType and rewardNum to have equal
 * length; on a mismatch it logs the message and throws UnityException.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class MissionData
{
    public int id;                                  // 任务id
    public int baseId;                              // 关联基础表id
    public int missionState;                        // 任务状态 0 不能接 1 已接动态 2完成
    public string missionDescript;                  // 任务描述
    public int targetNum;                           // 任务达成基数
    public int nextMissionId;                       // 下一个与之代替的任务id 用于玩家完成当前任务后的替换任务  为-1说明已经达到任务上限id
    public float currentTargetNum;                  // 目前达成的数量
    public int[] rewardType;                        // 任务奖励的物品的类型 (0 钻石 1 金币 2 道具或蓝图 3 零件)
    public int[] rewardNum;                         // 任务奖励的物品的数量
    public int missionTotalLength;                  // 总进度
    public int getMissionLength;                    // 目前进度
    public int missionattribute;                    // 任务类型 0 不可替换 1 可替换
    public int missionType;                         // 任务类型 1为一次性任务 2为当日任务
    public bool isCompleteed;                       // 完成情况

    public override string ToString ()
    {
        // Both reward arrays go through ToolsUtil.paresIntArrayToStringArray; nextMissionId is
        // left out.
        return "id=" + id + ",baseId=" + baseId + ",missionState=" + missionState + ",missionDescript=" + missionDescript + ",targetNum =" + targetNum +
                        ",currentTargetNum=" + currentTargetNum + ",missionTotalLength=" + missionTotalLength +
                        ",rewardType=" + ToolsUtil.paresIntArrayToStringArray (rewardType) + ",rewardNum=" + ToolsUtil.paresIntArrayToStringArray (rewardNum) +
                        ",getMissionLength=" + getMissionLength + ",missionType=" + missionType + ",isCompleteed=" + isCompleteed
                        + ",missionattribute=" + missionattribute;
    }

    public string getColumnsName ()
    {
        // Fixed text, not built from the fields, and it leaves out baseId, nextMissionId,
        // currentTargetNum and missionattribute.
        return "id,missionState,missionDescript,targetNum,rewardType,rewardNum,missionTotalLength,getMissionLength,missionType,isCompleteed";
    }


    /// <summary>
    /// 检查 Tables/MissionData.txt 信息是否出错
    /// </summary>
    public void checekMissionDataMessage ()
    {
        // Only the lengths are compared, not the values. Example: two reward types with three
        // reward counts throws, and the message names the mission id and both arrays.
        if (rewardType.Length != rewardNum.Length)
        {
            string message = "MissionDataTable表中id值为" + id +
                             "的奖励rewardType.length=" + rewardType.Length + "与奖励数量rewardNum.Length=" + rewardNum.Length +
                             "长度不一致 rewardType=" + ToolsUtil.paresIntArrayToStringArray (rewardType) +
                             ",rewardNum=" + ToolsUtil.paresIntArrayToStringArray (rewardNum);
            ToolsUtil.debugLog (message);
            throw new UnityException (message);
        }
    }

}
