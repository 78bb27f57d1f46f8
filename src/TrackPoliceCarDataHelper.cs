/*
 * Loads every PoliceCarDataTable row from database.db into TrackPoliceCarData objects on the first
 * call and keeps them in a static list. Later calls return that same list without reading the
 * database again.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackPoliceCarDataHelper
{

    private static List<TrackPoliceCarData> _allPoliceCarDataList = null;

    public static List<TrackPoliceCarData> getAllTrackPoliceCarDataList()
    {
        if (_allPoliceCarDataList == null)
        {
            SQLiteHelper sqlHelper = new SQLiteHelper("database.db");
            _allPoliceCarDataList = ToolsUtil.parseDataTableToList(new TrackPoliceCarData(), ToolsUtil.paresSqliteDataReaderToDataTable(
              sqlHelper.ReadFullTable("PoliceCarDataTable"), false));
            sqlHelper.CloseConnection();
        }
        return _allPoliceCarDataList;
    }
}
