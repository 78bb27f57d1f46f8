/*
 * Maps one row of VersionDataTable and compares or rewrites the stored version pair.
 * isNeedToUpdate reads the row with id 0, using an MD5-encrypted id and a like match when
 * isEncrypt is set, and reports whether version or versioncode differ. The update methods rewrite
 * that same row through the plain or encrypted helper. Each static method closes the connection of
 * the helper it is given before returning.
 */
using UnityEngine;
using System.Data;

public class DataBaseControllerHelper : MonoBehaviour {
	public int id;
	public string version;
	public string versioncode;	
	public override string ToString(){
		return "id="+id
			+",version="+version
			+",versioncode="+versioncode;
	}
	
	public static bool isNeedToUpdate(string mVersion, string mVersionCode, SQLiteHelper sqliteHelper,bool isEncrypt=false){
		// Defaults to true, so a missing table or a missing row both count as needing an update.
		// Only an exact match on both strings clears it.
		bool isupdate = true;
		//先判断数据库中的表是否存在
		if(sqliteHelper.TableNameIsExit("VersionDataTable")){
			string[] check_names = new string[] { "id" };
			string[] check_operators = new string[] { "=" };
			string[] check_values = new string[] { "0" };
			if(isEncrypt){
				check_operators = new string[] { "like" };
				check_values = new string[] { "'"+ToolsUtil.MD5EncryptString("0",ToolsUtil.getMD5KeyString("userdatabase.db",false))+"'" };
			}
			DataTable datatable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteHelper.ReadTable("VersionDataTable", check_names, check_operators, check_values),isEncrypt);
			// A fresh instance serves as the template that ToolsUtil fills for each row; only the
			// first row is compared.
			System.Collections.Generic.List<DataBaseControllerHelper> databaseControllerHelperList = ToolsUtil.parseDataTableToList(new DataBaseControllerHelper(), datatable);
			if(databaseControllerHelperList.Count >= 1){
				DataBaseControllerHelper databaseControllerHelper = databaseControllerHelperList[0];
				if (databaseControllerHelper.version.Equals(mVersion) &&
		   			databaseControllerHelper.versioncode.Equals(mVersionCode)) {
					isupdate = false;
					
				}
				ToolsUtil.debugLog("@#$ "+databaseControllerHelper.ToString()+",mVersion="+mVersion+",mVersionCode="+mVersionCode+",isupdate="+isupdate);
			}else{
				ToolsUtil.debugLog("@#$ databaseControllerHelper == null,mVersion="+mVersion+",mVersionCode="+mVersionCode+",isupdate="+isupdate);
			}
		}else{
			ToolsUtil.debugLog("@#$ VersionDataTable表不存在");
		}
		sqliteHelper.CloseConnection();
		return isupdate;
	}
	
	public static void updateMessage(string mVersion, string mVersionCode, SQLiteHelper sqliteHelper) {
		string[] names = new string[] { "version", "versioncode"};
		string[] values = new string[] { mVersion.ToString(), mVersionCode.ToString() };
		// Targets the row with id "0", the same row isNeedToUpdate reads.
		sqliteHelper.UpdateValuesById("VersionDataTable", names, values, "0");
		sqliteHelper.CloseConnection();
	}
	
	public static void updateEncryptMessage(string mVersion, string mVersionCode, SQLiteUserHelper sqliteHelper) {
		string[] names = new string[] { "version", "versioncode"};
		string[] values = new string[] { mVersion.ToString(), mVersionCode.ToString() };
		// Same write as updateMessage, but routed through the encrypted update so it matches rows
		// stored in the encrypted user database.
		sqliteHelper.UpdateEncryptValuesById("VersionDataTable", names, values, "0");
		sqliteHelper.CloseConnection();
	}
}
