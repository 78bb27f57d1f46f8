/*
 * Rows of the integration mall table, loaded once from the SQLite database and then filtered for
 * display. Lookups by id go through the same filtered list.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 积分商城表数据
/// </summary>

public  class IntegrationMallData  {
	public  int id;
	public  int typeId;
	public  int exchangeNumber;
	public  int consumNumber;
	
	
	public  string  ToString()
	{
		return "id="+id+",typeId="+typeId+",exchangeNumber="+exchangeNumber+",consumNumber="+consumNumber;
	}

	/// <summary>
	/// The cache is shared by every caller, and filtering removes entries from it, so removed rows
	/// do not come back later.
	/// </summary>
	private static List<IntegrationMallData> _allIntegrationMallDataList;

	/// <summary>
	/// 得到所有积分商城数据 并剔除没有解锁的车 部件
	/// </summary>
	/// <returns>The all integration mall data list.</returns>
	public static List<IntegrationMallData> getAllIntegrationMallDataList()
	{
		// The table is read only on the first call; the filter below runs on every call.
		if (_allIntegrationMallDataList == null) {
			SQLiteHelper sqlHelper = new SQLiteHelper ("database.db");
			_allIntegrationMallDataList = ToolsUtil.parseDataTableToList<IntegrationMallData> (new IntegrationMallData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqlHelper.ReadFullTable ("IntegrationMallDataTable"), false));
		}
		
		for(int i=0;i<_allIntegrationMallDataList.Count;i++){
			IntegrationMallData _integrationMallData=_allIntegrationMallDataList[i];
			// Rows whose typeId is 100003 or 100002 are always kept. Other rows are kept if the id
			// names a base component or part, or a car whose user data exists and is locked. All
			// remaining rows are removed.
			if(_integrationMallData.typeId!=100003&&_integrationMallData.typeId!=100002){
				ComponentData _componentData=ComponentData.getBaseComponentDataById(_integrationMallData.typeId);
				if(_componentData==null){
					PartData _partData=PartData.getBasePartDataById(_integrationMallData.typeId);
					if(_partData==null){
						UserCarData _userCarData=UserCarData.getUserCarDataByBaseId(_integrationMallData.typeId);
						if(_userCarData==null||(_userCarData!=null&&!_userCarData.isLocked)){
							_allIntegrationMallDataList.Remove(_integrationMallData);
							// Steps back after Remove so the element that shifted into index i is
							// not skipped.
							i--;
						}
					}
				}
			}
		}
		return _allIntegrationMallDataList;
	}

	/// <summary>
	/// 通过id取得 产品 ，还包含多语言描述信息
	/// </summary>
	/// <returns>The integratiom mall data by identifier.</returns>
	/// <param name="needid">Needid.</param>
	public static IntegrationMallData getIntegratiomMallDataById (int needid)
	{
		IntegrationMallData resultData=null;
		List<IntegrationMallData> integrationMallDataList=IntegrationMallData.getAllIntegrationMallDataList();
		for (int i=0;i<integrationMallDataList.Count;i++) {
			resultData=integrationMallDataList[i];
			if (resultData.id==needid) {
				return resultData;
			}
		}
		return null;
	}
}
