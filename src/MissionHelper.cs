/*
 * Reads and writes mission progress across two SQLite files: userdatabase.db holds each player
 * mission row's id, missionState and currentTargetNum, and database.db holds the base definition
 * with the same id. getMissionDataList and getMissionDataById lay the user progress over the base
 * rows. updateMissionData clamps progress, marks completion and, for a finished chained mission,
 * rewrites the user row to the next mission id. UpdateMissionDataByMissionAttribute feeds counts
 * into updateMissionData, resetEveryDayMission rewinds missions once per calendar day, and
 * getBaseMissionDataList caches the base table in a static list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;  
using Mono.Data.Sqlite;  
using System;
using System.Text;

public class MissionHelper :UnityEngine.MonoBehaviour{
	
	/// <summary>
	/// Filled on the first call to getBaseMissionDataList and kept for the rest of the run; every
	/// caller gets this same list instance, so a change made through it is seen by later callers.
	/// </summary>
	private static List<MissionData> _baseMissionDataList;
	
	/// <summary>
	/// 获取当前任务列表数据信息
	/// </summary>
	/// <returns>The mission data list.</returns>
	public static List<MissionData> getMissionDataList(){
		List<MissionData> missionDatas=new List<MissionData>();
		SQLiteUserHelper userdb = new SQLiteUserHelper("userdatabase.db");
		SqliteDataReader userdataReader = userdb.ReadFullTable("MissionDataTable");
		DataTable userdataResult=ToolsUtil.paresSqliteDataReaderToDataTable(userdataReader,true);
		missionDatas=ToolsUtil.parseDataTableToList<MissionData>(new MissionData(),userdataResult);
		userdataResult.Dispose();
		userdataReader.Dispose();

			/**获取数据表中的数据数量开始*/
		SQLiteHelper db = new SQLiteHelper("database.db");
				// Each user row is replaced by the base row with the same id, keeping only the
				// user's currentTargetNum and missionState; if the base lookup does not return
				// exactly one row, the user row is kept as read.
				for(int i=0;i<missionDatas.Count;i++){
					MissionData missionData=missionDatas[i];
					SqliteDataReader reader = db.ReadTableById("MissionDataTable",missionData.id.ToString());
					DataTable result=ToolsUtil.paresSqliteDataReaderToDataTable(reader,false);
					List<MissionData> tempList=ToolsUtil.parseDataTableToList<MissionData>(new MissionData(),result);
					
					if(tempList.Count==1){
						MissionData tempMissionData=tempList[0];
						tempMissionData.currentTargetNum=missionData.currentTargetNum;
						tempMissionData.missionState=missionData.missionState;
						missionDatas[i]=tempMissionData;
					}
					
					result.Clear();
					result.Dispose();
				}
				/**获取数据表中的数据数量结束*/
		userdb.CloseConnection();
		db.CloseConnection();
		return missionDatas;
	}
	
	/// <summary>
	/// 获取系统设置好的基本任务列表数据信息
	/// </summary>
	/// <returns>The base mission data list.</returns>
	public static List<MissionData> getBaseMissionDataList(){
		// Only the first call reads database.db.
		if(_baseMissionDataList==null){
			SQLiteHelper db = new SQLiteHelper("database.db");
			SqliteDataReader reader = db.ReadFullTable("MissionDataTable");
			DataTable result=ToolsUtil.paresSqliteDataReaderToDataTable(reader,false);
			_baseMissionDataList=ToolsUtil.parseDataTableToList<MissionData>(new MissionData(),result);
		}
		return _baseMissionDataList;
	}
	/// <summary>
	/// 根据任务id获取对应的任务dadta
	/// </summary>
	/// <returns>The base mission data by identifier.</returns>
	/// <param name="id">Identifier.</param>
	public static MissionData getBaseMissionDataById(int id){
		List<MissionData> missionDataList = getBaseMissionDataList();
		// Scans the cached list in order and returns null when no mission has this id.
		foreach (MissionData missionData in missionDataList)
		{
			if(missionData.id==id){
				return missionData;
			}
		}
		return null;
	}

	/// <summary>
	/// 根据任务需求类型更新对应的任务数据
	/// </summary>
	/// <param name="missionAttributes">Mission attributes.</param>
	/// <param name="addCounts">Add counts.</param>
	public static void UpdateMissionDataByMissionAttribute(int[] missionAttributes,float[] addCounts){
		List<MissionData> missionDatas=getMissionDataList();
		// addCounts is read at the same index as missionAttributes, so it must be at least as
		// long.
		for(int i=0;i<missionAttributes.Length;i++){
			int missionAttribute=missionAttributes[i];
			float addCount=addCounts[i];
			for(int j=0;j<missionDatas.Count;j++){
				MissionData missionData=missionDatas[j];
				// Every mission with the matching attribute gets the amount and is written at
				// once.
				if(missionDatas[j].missionattribute==missionAttribute){
					missionDatas[j].currentTargetNum+=addCount;
					updateMissionData(missionDatas[j]);
				}
			}
		}
	}
	/// <summary>
	/// 通过任务id获取任务数据
	/// </summary>
	/// <param name="missionId">Mission identifier.</param>
	public static MissionData getMissionDataById(int missionId){
		MissionData missionData=new MissionData();
			//显示获取存储在userdatabase.db文件中的数据
		List<MissionData> userMissionDatas;
		SQLiteUserHelper userdb = new SQLiteUserHelper("userdatabase.db");
		// Reads the user row by id, then lays it over the base definition the same way
		// getMissionDataList does.
		SqliteDataReader userdataReader = userdb.ReadDecryptTableById("MissionDataTable",missionId.ToString());
		DataTable userdataResult=ToolsUtil.paresSqliteDataReaderToDataTable(userdataReader,true);
		userMissionDatas=ToolsUtil.parseDataTableToList<MissionData>(new MissionData(),userdataResult);
		userdataResult.Dispose();
		userdataReader.Dispose();

		/**获取数据表中的数据数量开始*/
		SQLiteHelper db = new SQLiteHelper("database.db");
				for(int i=0;i<userMissionDatas.Count;i++){
					MissionData userMissionData=userMissionDatas[i];
					SqliteDataReader baseReader = db.ReadTableById("MissionDataTable",userMissionData.id.ToString());
					DataTable baseResult=ToolsUtil.paresSqliteDataReaderToDataTable(baseReader,false);
					List<MissionData> tempList=ToolsUtil.parseDataTableToList<MissionData>(new MissionData(),baseResult);
					if(tempList.Count==1){
						MissionData tempMissionData=tempList[0];
						tempMissionData.currentTargetNum=userMissionData.currentTargetNum;
						tempMissionData.missionState=userMissionData.missionState;
						userMissionDatas[i]=tempMissionData;
					}
					baseResult.Clear();
					baseResult.Dispose();
				}
				/**获取数据表中的数据数量结束*/
		userdb.CloseConnection();
		db.CloseConnection();
		// Any count other than exactly one, including zero rows, throws UnityException.
		if(userMissionDatas.Count==1){
			return userMissionDatas[0];
		}else{
			throw new UnityException("任务id"+missionId+",在数据库中存在多个！");
		}
	}

	/// <summary>
	/// 通过任务id修改任务
	/// 此处的任务类型修改，应该按照当前任务状态，如果是未开启，则需要根据
	/// </summary>
	public static MissionData updateMissionData(MissionData missionData){
		// Progress past the target is cut back to the target only while the mission is in state 0.
		// Example: targetNum 10, currentTargetNum 12 and state 0 becomes 10, then the check below
		// sets state 1 and saves.
		if(missionData.targetNum<missionData.currentTargetNum
		   && missionData.missionState==0){
			missionData.currentTargetNum=missionData.targetNum;
		}
		ToolsUtil.debugLog("@#$ MissionHelper updateMissionData()");
		// When progress still exceeds the target, which can only happen outside state 0, nothing
		// is saved and the mission is returned unchanged.
		if(missionData.targetNum>=missionData.currentTargetNum){
			// 此处只修改任务状态，如果需要完成的数量需要自身去增加
			string[] updateKeys={"id","missionState","currentTargetNum"};
			// Reaching the target exactly moves state 0 to state 1.
			if(missionData.missionState==0 && missionData.targetNum==missionData.currentTargetNum){
				missionData.missionState=1;
			}
			string[] keyValues={missionData.id.ToString(),
				missionData.missionState.ToString(),
				missionData.currentTargetNum.ToString()};
			SQLiteUserHelper userdb = new SQLiteUserHelper("userdatabase.db");
				// Together with the outer check, this needs progress equal to the target. A
				// state-2 mission with a next id has its user row overwritten in place, keyed by
				// the old id, with the next id, state 0 and the carried progress.
				if((missionData.missionState==2) && (missionData.targetNum<=missionData.currentTargetNum)
				  	&& missionData.nextMissionId>0){
					// 修改成当前的任务为系统任务
					keyValues=new string[]{missionData.nextMissionId.ToString(),
						0.ToString(),
						missionData.currentTargetNum.ToString()};
					userdb.UpdateEncryptValuesById("MissionDataTable",updateKeys
					                               		, keyValues
					                               		,missionData.id.ToString());
					missionData.id=missionData.nextMissionId;
					// The connection is closed before getMissionDataById opens its own, and the
					// object returned is the freshly loaded next mission.
					userdb.CloseConnection();
					missionData=getMissionDataById(missionData.nextMissionId);
				}else{
					userdb.UpdateEncryptValuesById("MissionDataTable",updateKeys
					                               		, keyValues
					                               		,missionData.id.ToString());
					userdb.CloseConnection();
				}
		}
		return missionData;
	}
	
	/// <summary>
	/// 显示任务列表数据
	/// </summary>
	/// <param name="dt">Dt.</param>
	public void showTableMessage(DataTable dt)
	{
		
		ToolsUtil.debugLog("@#$ tableName="+dt.TableName);
		// For each row, writes the column names, each followed by "=", to the debug log.
		for(int i=0;i<dt.Rows.Count;i++){
			DataRow rows = dt.Rows[i];
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			
			for(int j=0;j<dt.Columns.Count;j++){
				str.Append(dt.Columns[j].ColumnName);
				str.Append("=");
			}
			ToolsUtil.debugLog("@#$"+str.ToString());
		}
	}

	/// <summary>
	/// 每天刷新一次任务数据
	/// </summary>
	public static void resetEveryDayMission(){
		string missionDayTimeDataBaseName="missionDayTimeDataBaseName";
		// The yyyyMMdd string changes once per local day, and an empty stored value also triggers
		// the reset on the first run.
		string currentDayString = DateTime.Now.ToString("yyyyMMdd");
		string oldDaystring = PlayerPrefs.GetString(missionDayTimeDataBaseName, string.Empty);
		
		ToolsUtil.debugLog("@#$  MissionHelper resetEveryDayMission() oldDaystring="+oldDaystring+",currentDayString="+currentDayString);
		if(!oldDaystring.Equals(currentDayString)){
			List<MissionData> missionDatas=getMissionDataList();
			SQLiteUserHelper userdb = new SQLiteUserHelper("userdatabase.db");
			ToolsUtil.debugLog("@#$  MissionHelper resetEveryDayMission()");
			foreach (MissionData missioData in missionDatas)
			{
				// Only missions with missionType 0 that are not in state 1 are reset; a mission in
				// state 1 keeps its progress across days.
				if(missioData.missionState!=1 && missioData.missionType==0){
					missioData.currentTargetNum=0;
					missioData.missionState=0;
					string oldColumnKeyValue=missioData.id.ToString();
					// The row is found by its current id and rewritten to baseId, so a mission
					// that advanced along a chain goes back to its first step; for example, a row
					// with id 205 and baseId 201 becomes id 201, state 0, progress 0.
					missioData.id=missioData.baseId;
					string[] updateKeys={"id","missionState","currentTargetNum"};
					string[] keyValues={missioData.baseId.ToString(),
						missioData.missionState.ToString(),
						missioData.currentTargetNum.ToString()};
				    userdb.UpdateEncryptValuesById("MissionDataTable",updateKeys
						                               		, keyValues
						                               		,oldColumnKeyValue);
				}
				
			}
			userdb.CloseConnection();
			// The date is stored only after all rows are written, so an exception partway through
			// leaves the reset to run again on the next call.
			PlayerPrefs.SetString(missionDayTimeDataBaseName, currentDayString);
		}
	}
}
