/*
 * Holds one row of TrackDataTable from database.db, with its checkpoint, area, coin and nitro
 * arrays filled by ToolsUtil.parseDataTableToList, and keeps every track in a static cache. The
 * first call to getBaseTrackDataList reads the table and closes the connection. It then has each
 * track collect its police car entries from TrackPoliceCarDataHelper by matching map_id to id.
 * getTrackDataById searches that cache. checkTrackDataMessage is a separate check on array
 * lengths, and the loading path does not call it.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackData
{
    public int id;
    public string trackName;
    public int checkPointNumber;
    public int[] checkPointIndexArray;
    public int unUseAreaNumber;
    public int[][] unUseAreaPointArray;
    public float[] checkPointAddTime;
    public int beginPointIndex;
    public int[] springboardIndexArray;
    public int[] acceleratingZoneIndexArray;
    public int[] coinIndexArray;
    public int[] coinStyle;
    public int[] nitroIndexArray;
    public int[] bigCoinIndexArray;
    public int[] bigCoinStyle;
    public int[] nitroStyle;
    public int[] extraTimePoints;
    public int[] extraCoinPoints;

    public List<TrackPoliceCarData> trackPoliceCarDataList;

    /// <summary>
    /// Null until the first getBaseTrackDataList call, then shared by every caller; the same
    /// objects are returned each time, so changes made to them are seen everywhere.
    /// </summary>
    private static List<TrackData> _AllTrackDataList = null;
    public override string ToString()
    {
        return "id=" + id + ",trackName=" + trackName +
          ",checkPointNumber=" + checkPointNumber
          + ",checkPointIndexArray=" + ToolsUtil.paresObjectArrayToString(checkPointIndexArray)
          + ",unUseAreaNumber=" + unUseAreaNumber
          + ",unUseAreaPointArray=" + ToolsUtil.paresObjectArraysToString(unUseAreaPointArray)
          + ",beginPointIndex=" + beginPointIndex
          + ",springboardIndexArray=" + ToolsUtil.paresObjectArrayToString(springboardIndexArray)
          + ",acceleratingZoneIndexArray=" + ToolsUtil.paresObjectArrayToString(acceleratingZoneIndexArray)
          + ",coinIndexArray=" + ToolsUtil.paresObjectArrayToString(coinIndexArray)
          + ",coinStyle=" + ToolsUtil.paresObjectArrayToString(coinStyle)
          + ",nitroIndexArray=" + ToolsUtil.paresObjectArrayToString(nitroIndexArray)
          + ",nitroStyle=" + ToolsUtil.paresObjectArrayToString(nitroStyle)
          + ",bigCoinIndexArray=" + ToolsUtil.paresObjectArrayToString(bigCoinIndexArray)
          + ",bigCoinStyle=" + ToolsUtil.paresObjectArrayToString(bigCoinStyle);
    }


    public static List<TrackData> getBaseTrackDataList()
    {
        // Loads only once; after that the table is not read again, so later changes to database.db
        // are not picked up.
        if (_AllTrackDataList == null)
        {
            SQLiteHelper sqlHelper = new SQLiteHelper("database.db");
            _AllTrackDataList = ToolsUtil.parseDataTableToList(new TrackData(), ToolsUtil.paresSqliteDataReaderToDataTable(
              sqlHelper.ReadFullTable("TrackDataTable"), false));
            // The reader is turned into a DataTable before the connection is closed, so the rows
            // are already in memory.
            sqlHelper.CloseConnection();

            // Linking runs after the cache is assigned; each initMessage call gets the police car
            // list through TrackPoliceCarDataHelper's own cache.
            for (int i = 0; i < _AllTrackDataList.Count; i++)
            {
                _AllTrackDataList[i].initMessage();
            }
        }


        return _AllTrackDataList;
    }

    public static TrackData getTrackDataById(int idValue)
    {
        // Called only to make sure the cache is filled; the list is then scanned in order and the
        // first track with a matching id is returned.
        getBaseTrackDataList();
        for (int i = 0; i < _AllTrackDataList.Count; i++)
        {
            if (_AllTrackDataList[i].id == idValue)
            {
                return _AllTrackDataList[i];
            }
        }
        // An unknown id throws UnityException instead of returning null.
        string s = "TrackDataTable表中id值为" + idValue + "不存在";
        throw new UnityException(s);
    }

    public void initMessage()
    {
        // The list is created anew, so calling initMessage again does not add duplicates.
        trackPoliceCarDataList = new List<TrackPoliceCarData>();
        List<TrackPoliceCarData> allPoliceCarDataList = TrackPoliceCarDataHelper.getAllTrackPoliceCarDataList();

        for (int i = 0; i < allPoliceCarDataList.Count; i++)
        {
            if (allPoliceCarDataList[i].map_id == this.id)
            {
                this.trackPoliceCarDataList.Add(allPoliceCarDataList[i]);
            }
        }
    }


    public void checkTrackDataMessage()
    {
        // Each failed check logs its message and throws UnityException, so the first mismatch
        // stops the method.
        if (checkPointIndexArray.Length != checkPointNumber)
        {
            string s = "TrackDataTable表中id值为" + id + "的检测点数checkPointNumber="
              + checkPointNumber + "和检测点数组checkPointIndexArray.Length"
              + checkPointIndexArray.Length + "不对";
            ToolsUtil.debugLog(s);
            throw new UnityException(s);
        }

        if (checkPointAddTime.Length != checkPointNumber)
        {
            string s = "TrackDataTable表中id值为" + id + "的检测点数checkPointNumber="
              + checkPointNumber + "和检测点时间数组checkPointAddTime.Length"
              + checkPointAddTime.Length + "不对";
            ToolsUtil.debugLog(s);
            throw new UnityException(s);
        }

        // Compares unUseAreaNumber with the number of inner arrays, not their sizes; for example,
        // two areas need unUseAreaPointArray.Length to be 2.
        if (unUseAreaNumber != unUseAreaPointArray.Length)
        {
            string s = "TrackDataTable表中id值为" + id + "的不可用区域数unUseAreaNumber="
              + unUseAreaNumber + "和不可用区域数组unUseAreaPointArray.Length="
              + unUseAreaPointArray.Length + "不对";
            ToolsUtil.debugLog(s);
            throw new UnityException();
        }

        // The coin and nitro index arrays pair by position with their style arrays, so each pair
        // must have equal length.
        if (coinIndexArray.Length != coinStyle.Length)
        {
            string s = "TrackDataTable表中id值为" + id + "的金币点coinIndexArray="
              + coinIndexArray.Length + "和金币摆放方式数组coinStyle.Length="
              + coinStyle.Length + "不对";
            ToolsUtil.debugLog(s);
            throw new UnityException();
        }

        if (nitroIndexArray.Length != nitroStyle.Length)
        {
            string s = "TrackDataTable表中id值为" + id + "的氮气点nitroIndexArray="
              + nitroIndexArray.Length + "和氮气摆放方式数组nitroStyle.Length="
              + nitroStyle.Length + "不对";
            ToolsUtil.debugLog(s);
            throw new UnityException();
        }
    }


}
