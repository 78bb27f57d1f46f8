/*
 * Holds one car's base configuration: attribute rows for each upgrade level, token costs for each
 * upgrade step, names, type and buy price. All rows of CarDataTable in database.db are read once
 * into a static list that every lookup shares. attributeValues[k] is the attribute row for level
 * k, and stoneNumber picks the current row. checkCarDataMessage enforces the shape the getters
 * assume: one more level row than cost rows, and row widths that match the id arrays.
 */
using System;
using System.Collections.Generic;

public class CarData
{
    /// <summary>
    ///     Car id.
    /// </summary>
    public int id;

    /// <summary>
    /// Current upgrade level. getCurrentStoneAttrbutes uses it as an index, so it must lie between
    /// 0 and attributeValues.Length - 1.
    /// </summary>
    public int stoneNumber;

    /// <summary>
    ///     att ids
    /// </summary>
    public int[] attributeIds;

    /// <summary>
    ///     att carValue
    /// </summary>
    public float[][] attributeValues;

    /// <summary>
    ///     Car str carSpece toke id.
    /// </summary>
    public int[] stoneTokenId;

    /// <summary>
    ///     Car str carSpece toke number.
    /// </summary>
    public int[][] stoneTokenNumber;

    /// <summary>
    ///     carName.
    /// </summary>
    public string carName;

    /// <summary>
    ///     carShowName
    /// </summary>
    public string carShowName;

    /// <summary>
    ///     carChargeName
    /// </summary>
    public string carChargeName;

    /// <summary>
    ///     car类别 0碰撞 1极速 2防御
    /// </summary>
    public string carType;
    /// <summary>
    /// car价格id
    /// </summary>
   public int buyTokenId;
   /// <summary>
   /// car价格
   /// </summary>
   public float buyPrice;

    /// <summary>
    /// Filled on the first getBaseCarDataList call and only assigned there in this file. Its
    /// entries are shared objects, so a field set on one returned object is seen by every caller.
    /// </summary>
    public static List<CarData> _carDataList = null;

    /// <summary>
    ///     Initializes a new instance of the CarData class.
    /// </summary>
    public CarData()
    {
    }

    public override string ToString()
    {
        return "id=" + id
        + ",carShowName=" + carShowName
        + ",carName=" + carName
        + ",carType=" + carType
        + ",steerControl="
        + ",stoneNubmer=" + stoneNumber
        + ",attributeIds=" + ToolsUtil.paresObjectArrayToString(
            attributeIds)
        + ",attributeValues=" + ToolsUtil.paresObjectArraysToString(
            attributeValues)
        + ",stoneTokenId=" + ToolsUtil.paresObjectArrayToString(
            stoneTokenId)
        + ",stoneTokenNumber=" + ToolsUtil.paresObjectArraysToString(
            stoneTokenNumber)
        + ",buyTokenId=" + buyTokenId
        + ",buyPrice=" + buyPrice;
    }


    public static List<CarData> getBaseCarDataList()
    {
        var sqliteHelper = new SQLiteHelper("database.db");
        // Only the first call reads the table; later calls return the same list instance.
        if (_carDataList == null)
        {
            _carDataList = ToolsUtil.parseDataTableToList(new CarData(),
                ToolsUtil.paresSqliteDataReaderToDataTable(
                    sqliteHelper.ReadFullTable("CarDataTable"), false));
        }

        return _carDataList;
    }

    /// <summary>
    /// Returns the first entry whose id equals idValue. If none matches, it falls back to the entry
    /// at position index, or returns null. Example: ids 1, 2, 3 with idValue 7 and index 1 give the
    /// entry with id 2; index 5 gives null.
    /// </summary>
    public static CarData getBaseCarDataById(int idValue, int index)
    {
        // Called only to make sure the cache is filled.
        getBaseCarDataList();
        for (var i = 0; i < _carDataList.Count; i++)
        {
            if (_carDataList[i].id == idValue)
            {
                return _carDataList[i];
            }
        }

        // A negative index passes this check, and the list indexer then throws
        // ArgumentOutOfRangeException.
        if (index < _carDataList.Count)
        {
            return _carDataList[index];
        }
        return null;
    }

    /*-----------------------------------------------------------------*/

    public float GetTotalCarStarLevel(){
        // Counts upgrade steps: three cost rows give 3, which is the index of the top level row.
        return this.stoneTokenNumber.Length;
    }

    public float[] getCurrentStoneAttrbutes()
    {
        return this.attributeValues[this.stoneNumber];
    }

    /// <summary>
    ///     得到车辆强化属性的最大值数组
    /// </summary>
    /// <returns>
    ///     车辆强化属性的最大值数组
    /// </returns>
    public float[] getMaxAttrubuteValues()
    {
        // The last level row holds the fully upgraded values. An empty attributeValues makes this
        // index -1, which throws.
        return this.attributeValues[this.attributeValues.Length - 1];
    }

    /// <summary>
    ///     检查卡片配置表CarDataTable的数据是否符合规范.
    ///     1：attributeValues中存放的属性数值的长度是否与stoneTokenNumber中存储的强化次数长度+1
    ///     2：attributeValues中存放的属性数值的数组长度是否与attributeIds中存放的属性个数是否相等
    ///     3：stoneTokenNumber中存放的强化次数的代币消耗值数组是否与stoneTokenId中存放的属性个数是否相等
    ///     如果不相等，那么弹出异常
    /// </summary>
    public void checkCarDataMessage()
    {
        // There is one cost row per step between levels, so four level rows need three cost rows.
        // The message reports the expected length, stoneTokenNumber.Length + 1.
        if (this.attributeValues.Length != this.stoneTokenNumber.Length + 1)
        {
            var messageString = "CarDataTable表id值为" + this.id + "的强化总次数attributeValues.Length=" + this.attributeValues.Length
                                + "与强化消耗数组stoneTokenNumber.Length=" + (this.stoneTokenNumber.Length + 1) + "长度不一致";
            ToolsUtil.debugLog(messageString);
            throw new UnityEngine.UnityException(messageString);
        }
        // Each level row must carry one value per entry of attributeIds. The first mismatch is
        // logged and thrown.
        for (var i = 0; i < this.attributeValues.Length; i++)
        {
            if (this.attributeValues[i].Length != this.attributeIds.Length)
            {
                var messageString = "CarDataTable表id值为" + this.id + "的强化属性id数组attributeValues[" + i + "].Length=" + this.attributeValues[i].Length
                                    + "与强化属性values数组attributeValues.Length=" + this.attributeValues.Length + "长度不一致";
                ToolsUtil.debugLog(messageString);
                throw new UnityEngine.UnityException(messageString);
            }
        }
        // Each cost row must give one count per entry of stoneTokenId.
        for (var i = 0; i < this.stoneTokenNumber.Length; i++)
        {
            if (this.stoneTokenNumber[i].Length != this.stoneTokenId.Length)
            {
                var messageString = "CarDataTable表id值为" + this.id + "的强化消耗id数组stoneTokenNumber[" + i + "].Length=" + this.stoneTokenNumber[i].Length
                                    + "与强化消耗代币数组stoneTokenId.Length=" + this.stoneTokenId.Length + "长度不一致";
                ToolsUtil.debugLog(messageString);
                throw new UnityEngine.UnityException(messageString);
            }
        }
    }
}
