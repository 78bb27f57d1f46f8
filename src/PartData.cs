/*
 * Maps rows of PartDataTable and joins the user's owned parts onto static base definitions. The
 * full base table is cached after its first read from database.db, and id lookups return shallow
 * clones. The type-filtered base query and all user-table reads go to SQLite on each call. User
 * rows in the encrypted userdatabase.db are expanded into clones of their base rows carrying the
 * user id, then filtered by type, inserted or deleted by id. checekPartDataMessage checks that
 * every listed drop level exists and lists this part.
 */
using System.Collections.Generic;
using System.Data;
using System;
using UnityEngine;

public class PartData{
    public int id;
	public int baseId;		//物品基础属性ID
	public string partName;		//零件名称
	public int partType; 		//零件类型
	public int partStarLevel;	//零件等级
	public int partSaleTokenID;	//零件出售通货ID
	public int partSalePrice;	//零件出售价格
	/// <summary>
	/// Each inner array is read as a chapter followed by a small-level number;
	/// checekPartDataMessage uses indexes 0 and 1.
	/// </summary>
	public int[][] partGetChapterLevels;	//零件获得途径
    public string partDescript;
	public int buyTockenID;
    public int buyPrice;
	public const int BLUEPRINTCOMMON = 5;
	public const int BLUEPRINTSPECIAL = 4;
	
	public override string ToString()
	{
		return "id=" + id
		+",partName=" + partName
		+",partType=" + partType
		+",componentGetWay=" + ToolsUtil.paresObjectArraysToString(partGetChapterLevels)
		+",partStarLevel=" + partStarLevel
        +",partSaleTokenID=" + partSaleTokenID
        +",partSalePrice=" + partSalePrice
        +",baseId=" + baseId
        +",buyTockenID=" + buyTockenID
        +",buyPrice=" + buyPrice;
	}
	//克隆方法
	public PartData Clone(){
		// Shallow copy: partGetChapterLevels is shared with the cached base row, so changing id
		// affects only the clone, while editing the jagged array would also change the cache.
		PartData partData =(PartData)this.MemberwiseClone();
		return partData;
	}
	//获得所有的零件列表
	private static List<PartData> _basePartDataList;
	/// <summary>
	/// Loaded once; later calls return the same list object, so callers that modify the list change
	/// the cache. The timing log appears only when the table is actually read.
	/// </summary>
	public static List<PartData> getPartDataBaseList(){
        DateTime startTime = DateTime.Now;
		if(_basePartDataList == null){
            SQLiteHelper sqliteHelper = new SQLiteHelper("database.db");
            DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteHelper.ReadFullTable("PartDataTable"));
            List<PartData> partDataBaseList = ToolsUtil.parseDataTableToList(new PartData(), dataTable);
            sqliteHelper.CloseConnection();
            ToolsUtil.debugLog("@#$ getPartDataBaseList passtime="+(DateTime.Now-startTime).TotalMilliseconds);
            _basePartDataList = partDataBaseList;
		}
		return _basePartDataList;
	}
	//按照Id获取零件数据
	public static PartData getBasePartDataById(int partId){
		List<PartData> partDataBaseList = getPartDataBaseList();
		for (int i = 0; i < partDataBaseList.Count; i++) {
			if(partDataBaseList[i].id == partId){
				return partDataBaseList[i].Clone();
			}
		}
		return null;
	}
	
	//按照类型获取零件数据
	public static List<PartData> getPartDataBaseList(int needpartType){
        // Unlike the parameterless overload, this queries SQLite on every call and returns new,
        // uncached objects.
        DateTime startTime = DateTime.Now;
        SQLiteHelper sqliteHelper = new SQLiteHelper("database.db");
        string[] names = new string[] {"partType"};
        string[] operators = new string[] {"="};
        string[] values = new string[] {needpartType.ToString()};
        DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteHelper.ReadTable("PartDataTable",names,operators,values));
        List<PartData> allUserPartDataList = ToolsUtil.parseDataTableToList(new PartData(), dataTable);
        sqliteHelper.CloseConnection();
        ToolsUtil.debugLog("@#$ getPartDataBaseList passtime="+(DateTime.Now-startTime).TotalMilliseconds);
        return allUserPartDataList;
	}
	
	//获得所有用户拥有的零件列表
	public static List<PartData> getAllUserPartDataList(){
        DateTime startTime = DateTime.Now;
        SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
        DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteUserHelper.ReadFullTable("PartDataTable"),true);
        List<PartData> allUserPartDataList = ToolsUtil.parseDataTableToList(new PartData(), dataTable);
        // Each user row is swapped for its base clone, keeping the user row id, so callers see
        // full base fields such as partName and partType. Stepping i back after a removal keeps
        // the next row from being skipped.
        for (int i = 0; i < allUserPartDataList.Count; i++) {
            PartData userPartData = allUserPartDataList[i];
            PartData basePartDataByBaseId = getBasePartDataById(userPartData.baseId);
            // A user row whose baseId has no base part is dropped, as in the level-package version.
            if (basePartDataByBaseId == null) {
                allUserPartDataList.RemoveAt(i);
                i--;
                continue;
            }
            basePartDataByBaseId.id = userPartData.id;
            allUserPartDataList[i] = basePartDataByBaseId;
        }
        sqliteUserHelper.CloseConnection();
        ToolsUtil.debugLog("@#$ getAllUserPartDataList passtime="+(DateTime.Now-startTime).TotalMilliseconds);
        return allUserPartDataList;
	}
	
    //按照baseId获取用户零件数据
	public static List<PartData> getAllUserPartDataByBaseId(int baseId){
		DateTime startTime = DateTime.Now;
		// Reads the matching user rows and returns them without the base join, so only columns
		// stored in the user table are filled.
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
		string[] names = new string[] {"baseId"};
		string[] operators = new string[] {"="};
		string[] values = new string[] {baseId.ToString()};
		DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteUserHelper.ReadDecryptTable("PartDataTable",names,operators,values),true);
		List<PartData> allUserPartDataList = ToolsUtil.parseDataTableToList(new PartData(), dataTable);
		sqliteUserHelper.CloseConnection();
		return allUserPartDataList;
	}
	
	public static List<PartData> getPartDataUserList(int needpartType){
		DateTime startTime = DateTime.Now;
		List<PartData> needPartDataList = new List<PartData>();
		// Filters the joined list in memory by partType, which costs a full user-table read and
		// join per call.
		List<PartData> allUserPartDataList = getAllUserPartDataList();
		foreach(PartData userPartData in allUserPartDataList) {
			if(userPartData.partType == needpartType){
				needPartDataList.Add(userPartData);
			}
		}
		ToolsUtil.debugLog("@#$ getPartDataUserList passtime="+(DateTime.Now-startTime).TotalMilliseconds);
		return needPartDataList;
	}
	
	//删除数据
	public static void deleteUserPartDataMessageById(int partId){
		// Matches on the user row id, not on baseId, so exactly the one owned entry is removed.
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
		string[] names = new string[] {"id"};
		string[] operators = new string[] {"="};
		string[] values = new string[] {partId.ToString()};
		sqliteUserHelper.DeleteValuesAND("PartDataTable", names, operators, values);
		sqliteUserHelper.CloseConnection();
	}
	
	/// <summary>
	/// Builds one id = value condition per entry and joins them with OR, so a single call removes
	/// every listed row, e.g. {3,7} removes rows 3 and 7.
	/// </summary>
	public static void deleteUserPartDataMessageByIds(int[] partIds){
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
		string[] names = new string[partIds.Length];
		string[] operators = new string[partIds.Length];
		string[] values = new string[partIds.Length];
		for (int i = 0; i < partIds.Length; i++) {
			names[i] = "id";
			operators[i] = "=";
			values[i] = partIds[i].ToString();
		}
		sqliteUserHelper.DeleteValuesOR("PartDataTable", names, operators, values);
		sqliteUserHelper.CloseConnection();
	}
	
	//添加数据
	public static void addPartDataMessage(PartData partData, int addPartNum, bool isForceAddPart){
		// Each insert stores only baseId through InsertValuesIdAutoIncrement; name, type and
		// prices come from the base table when the row is read back.
		SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
        string[] _names = new string[] {"baseId"};
        string[] _values = new string[] {partData.baseId.ToString()};
        // Force mode inserts addPartNum rows with no capacity check.
        if (isForceAddPart) {
            for (int i = 0; i < addPartNum; i++) {
                sqliteUserHelper.InsertValuesIdAutoIncrement("PartDataTable", _names,
                                                             _values);
            }
        } else {
            for (int i = 0; i < addPartNum; i++) {
                // Before each insert, the user list and capacity are reloaded. Once the count of
                // all owned parts reaches packMaterialCapacity, the toast is shown and the loop
                // stops. With capacity 50, 48 owned parts and addPartNum 5, two rows are added.
                List<PartData> partDataList = getAllUserPartDataList();
                UserHelper userHelper = new UserHelper();
                userHelper.initUserMessage();
                if(partDataList.Count >= userHelper.packMaterialCapacity){
                    ToolsUtil.pushToast(MyLocalization.getMessageByKey("PACKFULL", Language.chinese));
                    break;
                }
                sqliteUserHelper.InsertValuesIdAutoIncrement("PartDataTable", _names,
                                                             _values);
            }
        }
		sqliteUserHelper.CloseConnection();
    }
	
	public void checekPartDataMessage(){
		// The level list is fetched once and reused for every chapter/level pair of this part.
		List<LevelData> levelDatalist = LevelDataHelper.getLevelDataList(0,"CommonLevelDataTable");
		for (int i = 0; i < partGetChapterLevels.Length; i++) {
			for (int j = 0; j < levelDatalist.Count; j++) {
				LevelData levelData = levelDatalist[j];
				int geLevelChapter = partGetChapterLevels[i][0];
				int getLevelSmallNum = partGetChapterLevels[i][1];
				
				// A level matches when its chapter equals the pair's first value, its
				// levelSmallNum equals the second value minus one, and its TurnCardID text
				// contains this id; e.g. pair [2,3] needs chapter 2 with levelSmallNum 2.
				if(levelData.LevelChapter == geLevelChapter && levelData.levelSmallNum == getLevelSmallNum-1 && ToolsUtil.paresObjectArrayToString(levelData.TurnCardID).Contains(id.ToString())){
					break;
				}else{//没有找到，抛出错误提示
					// Throws only after the last level fails to match, so an early match ends the
					// scan for that pair. An empty level list means no pair is ever checked.
					if(j == levelDatalist.Count-1){
						string logMessage = "PartDataTable表中id值为"+id+"的掉落途径中关卡"+geLevelChapter+"_"+getLevelSmallNum+"中不存在,i="+i+",j="+j+",partGetChapterLevels="+ToolsUtil.paresObjectArraysToString(partGetChapterLevels);
						ToolsUtil.debugLog(logMessage);
						throw new UnityException(logMessage);
					}
				}
			}
		}
	}
}
