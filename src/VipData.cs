/*
 * Holds one VIP tier row and a static cache of all rows, read once from the SQLite table VIP in
 * database.db.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using UnityEngine;

public class VipData {

	public int 					id;
	public int 					vipLevel;
	public int					gradeMoney;
	public int 					totalMoney;
	public int[] 				rewardTokenId;
	public int[]				rewardNum;
	public float				rewardAdd;//砖石和金币奖励成倍
	public float 				expAdd;//所有经验成倍
	public int 					cardAdd;//选车每天送的卡数量
	public int 					cardDouble;//选车的时候送的多倍卡

	public float 				scoreAdd;//所有比赛排名的积分的成倍

	private static List<VipData> baseVipDataList;

	void Start () {
		
	}

	/// <summary>
	/// Loads the table only on the first call, but logs every tier's level, gradeMoney and
	/// totalMoney on every call, cached or not. The same list instance is returned each time.
	/// </summary>
	public static List<VipData> getAllVipDataList(){
		if(baseVipDataList == null){
			SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");
			baseVipDataList = ToolsUtil.parseDataTableToList<VipData>(new VipData(),ToolsUtil.paresSqliteDataReaderToDataTable(sqliteHelper.ReadFullTable ("VIP"),false));
			sqliteHelper.CloseConnection ();
		}
		for(int i = 0; i < baseVipDataList.Count; i ++){
			Debug.Log("vip等级="+ baseVipDataList[i].vipLevel+",对应消费的钱="+baseVipDataList[i].gradeMoney+",总共的钱="+baseVipDataList[i].totalMoney);
		}
		return baseVipDataList;
	}
	
}
