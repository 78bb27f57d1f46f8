/*
 * Defines the category flags and display codes for lobby info messages, plus a record that stores
 * an id, message text and type code unchanged.
 */
using UnityEngine;

public class ExchangeDataMessage
{
	/*
	 *  大厅上部需要替换显示的信息界面的数据分类标志
	 */
	public const int SHOW_CARTEAMLEVEL = 0;
	/// <summary>
	/// SHOW_* and EXCHANGE_SHOW_* are separate numberings, so 0 and 1 appear in both.
	/// </summary>
	public const int SHOW_EXCHANGE = 1; 		// 兑换数据消息

	/*
	 * 	兑换数据显示编号处理
	 */
	public const int EXCHANGE_SHOW_DIAMON_0 = 0;		// 兑换钻石消息
	public const int EXCHANGE_SHOW_COIN_1 = 1;		// 兑换金币消息
	public const int EXCHANGE_SHOW_CAR_2 = 2;		// 兑换赛车消息
	public const int EXCHANGE_SHOW_VIP_3 = 3;		// 兑换VIP消息
	public const int EXCHANGE_SHOW_COMPONENT_4 = 4;      // 装备升级消息
	public const int EXCHANGE_SHOW_PART_5 = 5;      // 装备中消息
	public const int EXCHANGE_SHOW_CARLEVEL_6 = 6;    //车队提升信息


	public int _id ;
	public string _infoMessage;
	public int typeId;
	
	public ExchangeDataMessage(int id , string message , int typeid )
	{
		_id = id;
		_infoMessage = message;
		typeId = typeid;
	}
}
