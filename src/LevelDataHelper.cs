/*
 * Loads level definitions for each level type from the game database, caches them in static lists,
 * and overlays the player's saved progress from the user database on every read. getLevelDataList
 * takes the list from a cache, filling it first if needed, then copies star, state, pass, usage
 * and championship fields from the matching user rows onto the cached objects.
 * updateLevelChapterState writes unlock states back as encrypted values. isUnlockedLevelChapter
 * reads both unlock states for one level.
 */
using System.Data;
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelDataHelper : MonoBehaviour {
	
	/// <summary>
	/// Per-type caches for types 0 to 3, each filled on first request and reused afterwards, so
	/// every caller shares the same LevelData objects.
	/// </summary>
	private static List<LevelData> OccupationCareerLevelDataList = null;
	private static List<LevelData> DailyInvitationLevelDataList;
	private static List<LevelData> ChampionShipsLevelDataList;
	private static List<LevelData> DekaronLevelDataList;
	
	/// <summary>
	/// Uses the type 0 rows from ExpertLevelDataTable, with progress taken from the user table of
	/// the same name.
	/// </summary>
	public static List<LevelData> getExpertCareerLevelDataList() {
		return getLevelDataList(0,"ExpertLevelDataTable");
	}
	/// <summary>
	/// Cache for any table other than CommonLevelDataTable; it is filled once and then returned on
	/// later calls whatever leveltype is passed.
	/// </summary>
	private static List<LevelData> ExpertCareerLevelDataList;
	
	/// <summary>
	/// Returns the cached definitions for the type with saved progress merged in; because the list
	/// is cached, the merged values stay on the shared objects until the next merge overwrites
	/// them.
	/// </summary>
	public static List<LevelData> getLevelDataList(int leveltype, string tableName = "CommonLevelDataTable") {
		List<LevelData> leveldatalist = new List<LevelData>();
		
		SQLiteHelper sqlhelper = new SQLiteHelper("database.db");
		if (tableName.Equals("CommonLevelDataTable")) {
			leveldatalist = getBaseLevelDataListByType(leveltype);
		} else {
			if (ExpertCareerLevelDataList == null) {
				ExpertCareerLevelDataList = getBaseLevelDataListFromDataBase(leveltype,tableName);
			}
			leveldatalist = ExpertCareerLevelDataList;
		}
		DateTime a = DateTime.Now;
		SQLiteUserHelper sqlUserHelper = new SQLiteUserHelper("userdatabase.db");
		// Reads every user row with decryption turned on, so the fields below can be parsed as
		// plain numbers.
		DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqlUserHelper.ReadFullTable(tableName), true);

		for (int i = 0; i < leveldatalist.Count; i++) {
			LevelData levelData = leveldatalist[i];
			DataTable tempTable = null;
			
			DataRow row = null;
			// Scans all rows without stopping, so if several rows share an id the last one wins; a
			// level with no row keeps whatever values its object already held.
			for (int j = 0; j < dataTable.Rows.Count; j++) {
				if (int.Parse(dataTable.Rows[j]["id"].ToString()) == levelData.id) {
					row = dataTable.Rows[j];
					continue;
				}
			}
			if (row != null) {
				DataRow temprow = row;
				levelData.getStarNum = int.Parse(temprow["getStarNum"].ToString());
				levelData.LevelState = int.Parse(temprow["LevelState"].ToString());
				levelData.ExpertLevelState = int.Parse(temprow["ExpertLevelState"].ToString());
				levelData.PassLevelNum = int.Parse(temprow["PassLevelNum"].ToString());
				levelData.canUseNum = int.Parse(temprow["canUseNum"].ToString());
				levelData.canUseDay = temprow["canUseDay"].ToString();
				levelData.currentChampionDan = int.Parse(temprow["currentChampionDan"].ToString());
				levelData.currentWinPoint = int.Parse(temprow["currentWinPoint"].ToString());
				// Only non-career levels go through checkCanUseDayState, which then sees the
				// canUseDay value just loaded.
				if (levelData.LevelType != 0) {
					levelData.checkCanUseDayState();
				}
			}
		}
		sqlUserHelper.CloseConnection();
		sqlhelper.CloseConnection();
		TimeSpan a2 = DateTime.Now - a;

		return leveldatalist;
	}
	
	/// <summary>
	/// Maps types 0 to 3 to their own cache; any other type returns null.
	/// </summary>
	private static List<LevelData> getBaseLevelDataListByType(int leveltype) {
		List<LevelData> resultlist = null;
		if(leveltype == 0) {
			if (OccupationCareerLevelDataList == null) {
				OccupationCareerLevelDataList = getBaseLevelDataListFromDataBase(leveltype,"CommonLevelDataTable");
			}
			resultlist = OccupationCareerLevelDataList;
		} else if(leveltype == 1) {
			if (DailyInvitationLevelDataList == null) {
				DailyInvitationLevelDataList = getBaseLevelDataListFromDataBase(leveltype,"CommonLevelDataTable");
			}
			resultlist = DailyInvitationLevelDataList;
		} else if(leveltype == 2) {
			if (ChampionShipsLevelDataList == null) {
				ChampionShipsLevelDataList = getBaseLevelDataListFromDataBase(leveltype,"CommonLevelDataTable");
			}
			resultlist = ChampionShipsLevelDataList;
		} else if(leveltype == 3) {
			if (DekaronLevelDataList == null) {
				DekaronLevelDataList = getBaseLevelDataListFromDataBase(leveltype,"CommonLevelDataTable");
			}
			resultlist = DekaronLevelDataList;
		}
		return resultlist;
	}
	private static List<LevelData> getBaseLevelDataListFromDataBase(int leveltype, string tableName = "CommonLevelDataTable") {
		SQLiteHelper _sqlhelper = new SQLiteHelper ("database.db");
		// Selects only the rows whose LevelType equals the requested type.
		Mono.Data.Sqlite.SqliteDataReader reader = _sqlhelper.ReadTable(tableName, new string[]{"LevelType"},new string[]{"="},new string[]{leveltype.ToString()});
		DataTable _datatable = ToolsUtil.paresSqliteDataReaderToDataTable(reader, false);
		List<LevelData> resultlist = ToolsUtil.parseDataTableToList<LevelData>(new LevelData(), _datatable);
		_datatable.Dispose();
		_sqlhelper.CloseConnection();
		// Each object records its source table and then runs initLevelDataMessage on its loaded
		// fields.
		for (int i = 0; i < resultlist.Count; i++) {
			LevelData levelData = resultlist[i];
			levelData.tableName = tableName;
			levelData.initLevelDataMessage();
		}

		return resultlist;
	}
	//设置关卡开启
	public static void updateLevelChapterState(int levelChapterNumber, LevelData nextChapterFirstPointLevelData, int gameMode = 0, int state = 1) {
		// Sets the unlock state of every level in a chapter, matching the chapter by its encrypted
		// value because the user database stores encrypted columns.
		SQLiteUserHelper sqlUserHelper = new SQLiteUserHelper("userdatabase.db");
		string key = "LevelState";
		// Mode 1 targets the expert table and its ExpertLevelState; any other mode targets the
		// common table's LevelState.
		if (gameMode == 1) {
			key = "ExpertLevelState";
		}
		string sql = "update " + (gameMode == 1 ? "ExpertLevelDataTable" : "CommonLevelDataTable") + " set " + key + "='" + ToolsUtil.MD5EncryptString(state.ToString(),ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "' where LevelChapter like '"+ToolsUtil.MD5EncryptString(levelChapterNumber.ToString (),ToolsUtil.getMD5KeyString("userdatabase.db", false))+"'";
		sqlUserHelper.ExecuteNonQuery(sql);
		//对应关卡开启: a passed normal chapter opens its expert chapter
		
		string tempsql = "update ExpertLevelDataTable set ExpertLevelState='" + ToolsUtil.MD5EncryptString(2.ToString(),ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "' where LevelChapter like '"+ToolsUtil.MD5EncryptString(levelChapterNumber.ToString (),ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "' and LevelSmallNum like '"+ToolsUtil.MD5EncryptString("0",ToolsUtil.getMD5KeyString("userdatabase.db", false))+"'";
		// Only normal mode opens the chapter's first expert level (LevelSmallNum 0), setting it to
		// state 2.
		if (gameMode == 0)
			sqlUserHelper.ExecuteNonQuery(tempsql);
		sqlUserHelper.CloseConnection();
		
		// Also sets the next chapter's first level to state 2 in the same mode and calls
		// updateDataMessage on it.
		if (nextChapterFirstPointLevelData != null) {
			if (gameMode == 0) {
				nextChapterFirstPointLevelData.LevelState = 2;
			} else {
				nextChapterFirstPointLevelData.ExpertLevelState = 2;
			}
			nextChapterFirstPointLevelData.updateDataMessage();
		}
	}
	
	//判断章节是否解锁
	public static int[] isUnlockedLevelChapter(int chapternumber, int levelnumber) {
		int[] isunlockedint = new int[2];
		SQLiteUserHelper sqlUserHelper = new SQLiteUserHelper("userdatabase.db");
		// Row ids count six levels per chapter, starting from zero: chapter 2, level 3 gives
		// (2-1)*6+3-1 = 8.
		DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqlUserHelper.ReadDecryptTableById("CommonLevelDataTable", ((chapternumber-1)*6+levelnumber-1).ToString()), true);
		// With no matching row, both entries stay 0.
		if (dataTable.Rows.Count >= 1) {
			DataRow row = dataTable.Rows [0];
			isunlockedint [0] = int.Parse (row ["LevelState"].ToString ());
			isunlockedint [1] = int.Parse (row ["ExpertLevelState"].ToString ());
		}
		sqlUserHelper.CloseConnection ();
		return isunlockedint;
	}
}
