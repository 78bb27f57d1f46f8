/*
 * Maps rows of levelpackageTable and joins the user's progress rows onto the static base
 * definitions. Base rows are read once from database.db into a static cache, and lookups hand out
 * shallow clones so a caller can change a clone's id without touching the cache. User rows from
 * the encrypted userdatabase.db are each replaced by a clone of the base row named by their
 * baseId, carrying the user row's id. Claiming a package moves the user row to nextId and returns
 * the re-read result.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelPackageData {//数据表levelpackageTable的对应类
	public int id;
	public int baseId;
	public int needLevel;
	public int[] packageIds;
	public int[] packageNums;
	public int nextId;
	
	public string ToString(){
		return "id="+id
			+",baseId="+baseId
			+",needLevel="+needLevel
			+",packageIds="+ToolsUtil.paresIntArrayToStringArray(packageIds)
			+",packageNums="+ToolsUtil.paresIntArrayToStringArray(packageNums)
			+",nextId="+nextId;
	}
	
	public LevelPackageData Clone(){
		// MemberwiseClone copies the array references, so packageIds and packageNums stay shared
		// with the cached base row.
		return (LevelPackageData)this.MemberwiseClone();
	}
	
	private static List<LevelPackageData> _allBaseLevelPackageDataList = null;
	public static List<LevelPackageData> getAllBaseLevelPackageDataList(){
		// Filled on first use and never refreshed, so later edits to levelpackageTable in
		// database.db are not seen while the process runs.
		if(_allBaseLevelPackageDataList == null){
			SQLiteHelper sqliteHelper = new SQLiteHelper("database.db");
			System.Data.DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteHelper.ReadFullTable("levelpackageTable"));
			_allBaseLevelPackageDataList = ToolsUtil.parseDataTableToList(new LevelPackageData(), dataTable);
			sqliteHelper.CloseConnection();
		}
		return _allBaseLevelPackageDataList;
	}
	
	public static LevelPackageData getBaseLevelPackageDataById(int id){
		List<LevelPackageData> allBaseLevelPackageDataList = getAllBaseLevelPackageDataList();
		foreach(LevelPackageData levelPackageData in allBaseLevelPackageDataList) {
			if(levelPackageData.id == id){
				return levelPackageData.Clone();
			}
		}
		return null;
	}
	
	public static List<LevelPackageData> getUserLevelPacageDataList(){
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
		List<LevelPackageData> userLevelPacageDataList = ToolsUtil.parseDataTableToList(new LevelPackageData(),ToolsUtil.paresSqliteDataReaderToDataTable(sqliteUserHelper.ReadFullTable("levelpackageTable"),true));
		// When a row is dropped, i steps back so the row that slides into this index is still
		// processed.
		for(int i = 0; i < userLevelPacageDataList.Count; i++){
			LevelPackageData userLevelPackageData = userLevelPacageDataList[i];
			LevelPackageData baseLevelPacageData = getBaseLevelPackageDataById(userLevelPackageData.baseId);
			if(baseLevelPacageData != null){
				baseLevelPacageData.id = userLevelPackageData.id;
				userLevelPacageDataList[i] = baseLevelPacageData;
			}else{
				userLevelPacageDataList.Remove(userLevelPackageData);
				i--;
			}
		}
		sqliteUserHelper.CloseConnection();
		
		return userLevelPacageDataList;
	}
	
	public static LevelPackageData getUserLevelPackageDataById(int id){
		// Reloads and re-joins the whole user table on every call, so the result reflects the
		// latest stored baseId.
		List<LevelPackageData> userLevelPacageDataList = getUserLevelPacageDataList();
		foreach(LevelPackageData levelPackageData in userLevelPacageDataList) {
			if(levelPackageData.id == id){
				return levelPackageData;
			}
		}
		return null;
	}
	
	public static LevelPackageData reciveLevelPackageData(LevelPackageData levelPackageData){
		string[] _names = new string[] {"baseId"};
		string[] _values = new string[] {levelPackageData.nextId.ToString()};
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
		sqliteUserHelper.UpdateEncryptValuesById("levelpackageTable", _names, _values, levelPackageData.id.ToString());
		sqliteUserHelper.CloseConnection();
		// If nextId names no base row, the re-read drops this user row and null is returned.
		return getUserLevelPackageDataById(levelPackageData.id);
	}
	
	public void checekLevelPackageDataMessage(){
		// Logs and throws UnityException when the two arrays differ in length, naming the row id
		// and both arrays in the message.
		if(packageIds.Length != packageNums.Length){
			string logMessage = "levelpackageTable表中id值为"+id+"的购买代币packageIds.length="+packageIds.Length+"与购买价格packageNums.Length="+packageNums.Length
				+"长度不一致 packageIds="+ToolsUtil.paresIntArrayToStringArray(packageIds)+",packageNums="+ToolsUtil.paresIntArrayToStringArray(packageNums);
			ToolsUtil.debugLog(logMessage);
			throw new UnityException(logMessage);
		}
	}
}
