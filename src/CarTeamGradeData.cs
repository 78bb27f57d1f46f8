/*
 * Reads team level rows from CarTeamLevelDataTable in database.db, either every row as a list or
 * the single row for one level, with any requested level above TOPLEVEL clamped down to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarTeamGradeData {
	public const int TOPLEVEL = 100;
	public int id;
	public int level;
	public int needGrade;
	public int rewardGold;
	public int rewardDiamond;
	public CarTeamGradeData ()
	{
	}
	/// <summary>
	/// Gets the car team grade data list.
	/// </summary>
	/// <returns>
	/// The car team grade data list.
	/// </returns>
	public static List<CarTeamGradeData> getAllCarTeamGradeDataList ()
	{
		SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");
		return ToolsUtil.parseDataTableToList<CarTeamGradeData> (new CarTeamGradeData (), ToolsUtil.paresSqliteDataReaderToDataTable (sqliteHelper.ReadFullTable ("CarTeamLevelDataTable"), false));
	}
	
	public static CarTeamGradeData getCarTeamGradeDataByLevelNumber (int currentlevel)
	{
		// Clamping makes any level above 100 read the level-100 row; for example 130 queries level
		// = 100. Lower values, zero and negatives included, pass through unchanged.
		if (currentlevel > TOPLEVEL) {
			currentlevel = TOPLEVEL;
		}
		SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");
		string[] cols = {
			"level"
		};
		string[] operationArray = {
			"="
		};
		string[] values = {
			currentlevel.ToString ()
		};
		List<CarTeamGradeData> mylist = ToolsUtil.parseDataTableToList< CarTeamGradeData> (
			new CarTeamGradeData (),
			ToolsUtil.paresSqliteDataReaderToDataTable (sqliteHelper.ReadTable ("CarTeamLevelDataTable", cols, operationArray, values), false));

		// When no row matches, the method throws rather than returning null.
		if (mylist.Count > 0) {
			return mylist [0];
		}
		
		throw new UnityException (currentlevel + "等级数据错误！");
	}
}
