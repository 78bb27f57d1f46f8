using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Crate definition read from ContainerDataTable; containerIds and containerPows are read as
/// parallel arrays of item ids and weights.
/// </summary>
public class ContainerData {
	public int id;
	/// <summary>
	/// The type of the container.
	/// 箱子类型 1：付费箱子 2：免费箱子
	/// </summary>
	public int containerType;
	/// <summary>
	///container 箱子名字
	/// </summary>
	public string containerName;
	/// <summary>
	///container 简介
	/// </summary>
	public string containerDescription;
	/// <summary>
	/// 从箱子中能购买到的物品的id集合
	/// </summary>
	public int[] containerIds;

	/// <summary>
	///containerPows 在箱子中能购买到的物品的权重
	/// </summary>
	public float[] containerPows;

	public int[] containerRewardTotalNum;

	/// <summary>
	///containerPrice 购买一次箱子需要花费的钱
	/// </summary>
	public int containerPrice;
	/// <summary>
	///containerMorePrice 连续购买10次箱子需要花费的钱
	/// </summary>
	public int containerMorePrice;

	public int containerPriceToken;
	/// <summary>
	/// The container free time.
	/// 每天免费开启箱子的次数
	/// </summary>
	public int containerFreeTime;
	/// <summary>
	/// 所有可购买箱子的数据
	/// </summary>
	static List<ContainerData> _allContainerDataList;


	public ContainerData ()
	{
	}
	/// <summary>
	/// 
	///container 重写toString函数，便于数据库测试打印日志
	/// </summary>
	/// 
	public string ToString ()
	{
		return "id=" + id + ",containerType=" + containerType + ",containerName=" + containerName 
				+ ",containerDescription=" + containerDescription
				+ ",containerIds=" + ToolsUtil.paresObjectArrayToString<int> (containerIds) 
				+ ",containerPows=" + ToolsUtil.paresObjectArrayToString<float> (containerPows)
				+ ",containerPrice=" + containerPrice + ",containerMorePrice=" + containerMorePrice				
				;
		
	}
	/// <summary>
	/// Gets the container list.
	/// </summary>
	/// <returns>
	/// The container list.
	/// </returns>
	/// 获取所有箱子对象
	public static List<ContainerData> getAllContainerDataList ()
	{
		// Loaded once and cached for the session; later database changes are not seen.
		if (null == _allContainerDataList) {
			SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");
			_allContainerDataList = ToolsUtil.parseDataTableToList<ContainerData> (new ContainerData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqliteHelper.ReadFullTable ("ContainerDataTable"), false));
			sqliteHelper.CloseConnection ();
		}
		return _allContainerDataList;
	}

}
