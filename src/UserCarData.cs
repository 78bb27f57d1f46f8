/*
 * Represents one car the player owns, read decrypted from and written encrypted to CarDataTable in
 * userdatabase.db. Each loaded row goes through initDataMessage, which links it to base CarData by
 * baseId, starts from the base attributes at the owned level, adds the bonus of each fitted part
 * and derives five acceleration values. The getters turn the four summed attributes, indexed by
 * the ATTRIBUTES constants, into driving coefficients and display numbers. Saving writes the local
 * row and then calls the server sync. A slash and colon string carries all cars to and from the
 * server.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UserCarData
{
    public int id;
    public int baseId;
    /// <summary>
    /// Five acceleration values, highest first. They stay zero until initDataMessage fills them.
    /// </summary>
    private float[] carAcceleration = new float[5];
    //UserCar所关联的卡片CarData的对象，用于读取各种参数
    private CarData carDataMessage = new CarData();
    // componet  数组
    public int stoneNumber;
    /// <summary>
    /// One entry per part slot, with -1 for an empty slot. saveUserCarDataMessage saves it as a
    /// string.
    /// </summary>
    public int[] componetIds;
    /// <summary>
    /// Built by initDataMessage with one entry per componetIds entry; null before that.
    /// </summary>
    public ComponentData[] componentDataArray;
    /// <summary>
    /// Null until initDataMessage runs. The getters read it by attribute index.
    /// </summary>
    private float[] totalAttributes;
    public bool isLocked;

    /// <summary>
    /// Indices into totalAttributes and into the attribute rows.
    /// </summary>
    public const int ATTRIBUTES_SPEED = 0;
    public const int ATTRIBUTES_ACCELERATION = 1;
    public const int ATTRIBUTES_STEERCONTROL = 2;
    public const int ATTRIBUTES_NITRO = 3;

    public UserCarData()
    {

    }

    public override string ToString()
    {
		return "id=" + id
            + ",carAcceleration="+ ToolsUtil.paresObjectArrayToStringArray(this.carAcceleration)
            + ",baseId=" + baseId
            + ",isLocked=" + isLocked
			+ ",stoneNumber=" + stoneNumber
            + ",componetIds=" + ToolsUtil.paresObjectArrayToString(this.componetIds)
            + ",carDataMessage=" + carDataMessage.ToString()
            + ",componentDataArray=" + ToolsUtil.paresObjectArrayToString(this.componentDataArray)
            + ",totalAttributes=" + ToolsUtil.paresObjectArrayToString(this.totalAttributes)
        ;
    }

    /// <summary>
    /// 根据按id读取数据库中的卡片信息（当前用户的卡片拥有情况）
    /// </summary>
    /// <returns>The user car data by identifier.</returns>
    /// <param name="idValue">Identifier value.</param>
    public static UserCarData getUserCarDataById(string idValue)
    {
        // Returned unchanged when no row has the id. In that case its componetIds is null and it
        // is not linked to any base data.
        var the = new UserCarData();
        var sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
        //根据id值读取保存在数据库中的car卡片数据，并转化为List<CarData>的集合
        var tempList = ToolsUtil.parseDataTableToList(the,
                    ToolsUtil.paresSqliteDataReaderToDataTable(
                        sqliteUserHelper.ReadDecryptTableById("CarDataTable", idValue), true));
        // Every matching row is initialized, though only the first is returned.
        foreach (var temp in tempList)
        {
            temp.initDataMessage();
        }

        if (tempList.Count >= 1)
        {
            the = tempList[0];
        }
        sqliteUserHelper.CloseConnection();
        return the;
    }

    /// <summary>
    /// Gets the car data message. 返回UserCar所挂接的CardData，用于读取基础配置信息
    /// </summary>
    /// <returns>The car data message.</returns>
    public CarData getCarDataMessage()
    {
        return this.carDataMessage;
    }

    /// <summary>
    /// carhaveList （读取玩家拥有的卡片数据 通过baseid进行关联）
    /// </summary>
    /// <returns> 玩家卡片集合</returns>
    public static List<UserCarData> getUserCarDataList()
    {
        var temp = new UserCarData();
        var sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
        var tempList = ToolsUtil.parseDataTableToList(temp,
                    ToolsUtil.paresSqliteDataReaderToDataTable(
                        sqliteUserHelper.ReadFullTable("CarDataTable"), true));
        foreach (UserCarData tem in tempList)
        {
            tem.initDataMessage();
        }
        sqliteUserHelper.CloseConnection();
        return tempList;
    }

    /// <summary>
    /// 根据tableCarBase表的baseid获得List<UserCarData>中相对应的UserCarData对象
    /// </summary>
    /// <param name="baseidString">Baseidstring.</param>
    public static UserCarData getUserCarDataByBaseId(int baseid)
    {
        // Reads and initializes every owned car on each call, then returns the first one with a
        // matching baseId, or null.
        var temp = getUserCarDataList();
        UserCarData the = null;
        for (var i = 0; i < temp.Count; i++)
        {
            if (temp[i].baseId == baseid)
            {
                the = temp[i];
                break;
            }
        }
        return the;
    }

    /// <summary>
    /// 对carData进行赋值，carData的属性——componetIds用于读取数据库中该车挂接的部件id；
    /// componentDataArray用于对四种部件属性进行初始化赋值
    /// 对totalattributes进行赋值，车的属性totalAttributes+四种部件的属性
    /// </summary>
    public void initDataMessage()
    {
		ToolsUtil.debugLog ("@#$ UserCarData initDataMessage() UserCarData="+this.ToString());
		//根据关联的BaseId，创建关联的CardData类，用于读取基础配置信息
        this.carDataMessage = CarData.getBaseCarDataById(this.baseId,this.id);
		ToolsUtil.debugLog ("@#$ UserCarData carDataMessage="+this.carDataMessage.ToString());
        // Writes the owned level into the shared cached CarData, so every holder of that base
        // entry sees this car's level.
        this.carDataMessage.stoneNumber = this.stoneNumber;
        //将totalAttributes赋值为基础配置信息中的属性值
        this.totalAttributes = this.carDataMessage.getCurrentStoneAttrbutes();
		ToolsUtil.debugLog ("@#$ UserCarData totalAttributes="+ToolsUtil.paresObjectArrayToString(this.totalAttributes));
        //根据部件配置信息中的部件id数组componentIds，创建部件数组，并用部件id的下标将部件挂接到部件数组中，可以为-1
		this.componentDataArray = new ComponentData[this.componetIds.Length];
		ToolsUtil.debugLog ("@#$ UserCarData componetIds="+ToolsUtil.paresObjectArrayToString(this.componetIds));
		for (var i = 0; i < this.componentDataArray.Length; i++)
        {
            //累加component的各部件的相关属性，累加到车辆的totalAttributes属性数组上
            if (this.componetIds[i] == -1)
            {
                // An empty slot gets a default ComponentData and adds zeros, so the totals keep
                // their values.
                this.componentDataArray[i] = new ComponentData();
                this.totalAttributes = ToolsUtil.floatArraysAdd(this.totalAttributes,
                        new float[this.totalAttributes.Length]);
            }
            else
            {
                // If a part fails to load, the exception is logged and its bonus is left out. The
                // slot then holds an empty ComponentData.
                try
                {
                    this.componentDataArray[i] = ComponentData.getUserComponentDataById(this.componetIds[i]);
					ToolsUtil.debugLog("@#$ UserCarData componentDataArray["+i+"]="
                        +this.componentDataArray[i]);
                    this.totalAttributes = ToolsUtil.floatArraysAdd(this.totalAttributes,
                        this.componentDataArray[i].getStrongAttribute());
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                    this.componentDataArray[i] = new ComponentData();
                }
            }
        }
        // Scales the gears by the acceleration attribute. A value of 300 gives 3, and 500 gives
        // (500 - 300) / 200 + 3 = 4, so the gears become 4, 3.6, 3.2, 2 and 1.2.
        float speed_minus = (totalAttributes[1] - 300f) / 200f + 3;
        carAcceleration[0] = 1 * speed_minus;
        carAcceleration[1] = 0.9f * speed_minus;
        carAcceleration[2] = 0.8f * speed_minus;
        carAcceleration[3] = 0.5f * speed_minus;
        carAcceleration[4] = 0.3f * speed_minus;
    }

    /// <summary>
    /// 保存玩家擁有的所有卡片
    /// </summary>
    public void saveUserCarDataMessage()
    {
        var sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
        string[] cols = { "stoneNumber", "isLocked", "componetIds" };
        // isLocked is stored as True or False. The values line up with cols by position.
        string[] values = { this.stoneNumber.ToString(), this.isLocked.ToString(),
        ToolsUtil.paresObjectArrayToString(this.componetIds) };
        sqliteUserHelper.UpdateEncryptValuesById("CarDataTable", cols, values, this.id.ToString());
        sqliteUserHelper.CloseConnection();
        // Each save also calls the server sync, including each save made by
        // saveAllUserCarMessageFromServer.
        ToolsUtil.serverSaveCarMessage();
    }

    /// <summary>
    /// 得到四种部件属性与基础属性组合的加成属性数组.
    /// </summary>
    /// <returns>
    ///     全部属性的数组.
    /// </returns>
    public float[] getTotalAttributes()
    {
        // initDataMessage starts again from the base row and adds each fitted part once, so
        // bonuses from an earlier call are not counted twice.
        this.initDataMessage();
        return this.totalAttributes;
    }

    /// <summary>
    ///     得到配件战斗力
    /// </summary>
    /// <returns>
    ///     配件战备力
    /// </returns>
    public float getComponentTotalPower()
    {
        var power = 0.0f;
        // Only fitted slots count. componentDataArray is null until initDataMessage runs.
        for (var i = 0; i < this.componentDataArray.Length; i++)
        {
            if (this.componetIds[i] != -1)
            {
                power += this.componentDataArray[i].getComponentPower();
            }
        }
        return power;
    }

    /// <summary>
    ///     Gets the total health. 总卡片血量
    /// </summary>
    /// <returns>
    ///     卡片总血量值
    /// </returns>
    public float getTotalHealth()
    {
        return 100;
    }

    /// <summary>
    ///     卡片损坏血量.
    /// </summary>
    /// <returns>
    ///     卡片损坏血量
    /// </returns>
    public float getDamageHealth()
    {
        return 1;
    }

    public float[] GetTotalCarAcceleration()
    {
        return this.carAcceleration;
    }

    public float GetTotalSteerControl()
    {
        float SteerControl = this.totalAttributes[2];
        // Steer control 2500 gives 2500 / 2500 + 1.7 = 2.7.
        return SteerControl / 2500 + 1.7f;//fC
    }

    public float GetTotalCarNitrogen()
    {
        return 100; // fN
    }

    public float accelerationConsumeNitrogen()
    {
        return 0.8F;
    }

    public float GetTotalfNitroMxSpeed()
    {
        float nitro = totalAttributes[3];
        // Nitro 500 gives 0.15, and 6500 gives 1.15.
        float fNC = (nitro - 500) / 6000 + 0.15f;
        return fNC;
    }

    public float GetTotalfDirftNitroAccl()
    {
        return 0.2f;
    }

    public float GetTotalDriftQuotiety()
    {
        float SteerControl = this.totalAttributes[2];
        // Steer control 7000 gives 1.7.
        return SteerControl / 7000 + 0.7f;
    }

    public float GetTotalMaxSpeedQuotiety()
    {
        float speed = totalAttributes[0];
        // Speed 2400 gives 3.5 * 1 - 1.85 = 1.65, and 400 gives -1.85. Below 400 the base is
        // negative and Mathf.Pow returns NaN.
        return 3.5f * Mathf.Pow((speed - 400) / 2000, 0.1f) - 1.85f;
    }

    public ComponentData[] GetCarHaveComponentData()
    {

        return componentDataArray;
    }

    /// <summary>
    /// 检查玩家的CardData文件中的数据是否符合规范
    /// 该文件中保存着玩家购买到的卡片，其中componetIds数组长度是否保持为4
    /// </summary>
    public void checkUserCarDataMessage()
    {
        // Exactly four part slots are required.
        if (this.componetIds.Length != 4)
        {
            var messageString = "CarDataTable表id值为" + this.id + "的部件ids值componetIds.Length=" + this.componetIds.Length
                                + "长度不为4";
            ToolsUtil.debugLog(messageString);
            throw new UnityException(messageString);
        }
    }

    public float[] getCurrentAttributesShow()
    {
        float[] showAttr = new float[4];
        // Each getTotalAttributes call reruns initDataMessage, so this method triggers it four
        // times.
        float speed = getTotalAttributes()[0];
        speed = getSpeedByParamValue(speed);
        // This uses the curved speed value, so a raw speed below 400 yields NaN here too.
        showAttr[0] = Mathf.Pow(speed * 75, 1.1f);
        // Acceleration 300 shows 250, and 470 shows 350.
        showAttr[1] = (getTotalAttributes()[1] - 300) / 1.7f + 250;
        float steerControl = getTotalAttributes()[2];
        // Steer control 2110 gives 1 ^ 0.098 * 3.315 - 1.679 = 1.636. Values below 325 give NaN.
        showAttr[2] = Mathf.Pow((steerControl - 325) / 1785, 0.098f) * 3.315f - 1.679f;
        float nitro = getTotalAttributes()[3];
        float nitroSpeed = (nitro - 500) / 6000 + 0.15f;
        // Nitro is shown as the gain of the boosted speed term over the plain one.
        showAttr[3] = Mathf.Pow((speed + nitroSpeed) * 35, 1.5f) - Mathf.Pow(speed * 35, 1.5f);
        return showAttr;
    }

    public float getComponentPower()
    {
        var temp = this.getCarDataMessage();
        // Uses the base speed attribute at the current level as the power value.
        return temp.getCurrentStoneAttrbutes()[0];
    }
    /// <summary>
    /// Same curve as GetTotalMaxSpeedQuotiety.
    /// </summary>
    private float getSpeedByParamValue(float param)
    {
        return Mathf.Pow((param - 400) / 2000, 0.1f) * 3.5f - 1.85f;
    }

    public float[] getMaxAttributesShow()
    {
        float[] showAttr = new float[4];
        // Starts from four zeros plus the fully upgraded base row, without reading
        // totalAttributes.
        var attrArr = new float[4];
        attrArr = ToolsUtil.floatArraysAdd(attrArr, this.getCarDataMessage().getMaxAttrubuteValues());
        // The attribute count doubles as the slot index, so the max row must not be longer than
        // componetIds. Each fitted slot adds its part's maximum bonus.
        for (int index = 0; index < this.getCarDataMessage().getMaxAttrubuteValues().Length; index++)
        {
            if (this.componetIds[index] != -1)
            {
                attrArr = ToolsUtil.floatArraysAdd(this.componentDataArray[index].getMaxStrongAttribute(), attrArr);
            }
        }
        float speed = attrArr[0];
        speed = getSpeedByParamValue(speed);
        showAttr[0] = Mathf.Pow(speed * 75, 1.1f);
        // Same display formulas as getCurrentAttributesShow, applied to the maximum values.
        showAttr[1] = (attrArr[1] - 300) / 1.7f + 250;
        showAttr[2] = Mathf.Pow((attrArr[2] - 325) / 1785, 0.098f) * 3.315f - 1.679f;
        float nitro = attrArr[3];
        float nitroSpeed = (nitro - 500) / 6000 + 0.15f;
        showAttr[3] = Mathf.Pow((speed + nitroSpeed) * 35, 1.5f) - Mathf.Pow(speed * 35, 1.5f);
        return showAttr;
    }


    public void getButtonAngle(out float normalAngle, out float driftAngle)
    {
            normalAngle = 17;
            driftAngle = 25.5f;
    }

    public void getGravityAngle(out float normalAngle, out float driftAngle)
    {
            normalAngle = 16f;
            driftAngle = 24f;
    }

    /// <summary>
    /// 获得玩家拥有的所有汽车的信息字符串
    /// </summary>
    /// <returns></returns>
    public static string getAllUserCarMessageToServer()
    {
        var temp = new UserCarData();
        var sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
        var tempList = ToolsUtil.parseDataTableToList(temp,
            ToolsUtil.paresSqliteDataReaderToDataTable(
                sqliteUserHelper.ReadFullTable("CarDataTable"), true));
        sqliteUserHelper.CloseConnection();
        // Builds id:baseId:stoneNumber:isLocked entries joined by '/', for example
        // 5:2:3:False/7:4:0:False.
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < tempList.Count; i++)
        {
            UserCarData userCarData = tempList[i];
            // Locked cars and id 0 are left out, so isLocked is always False in the output.
            if (!userCarData.isLocked && userCarData.id != 0)
            {
                sb.Append(userCarData.id);
                sb.Append(":");
                sb.Append(userCarData.baseId);
                sb.Append(":");
                sb.Append(userCarData.stoneNumber);
                sb.Append(":");
                sb.Append(userCarData.isLocked);
                // The separator depends on the row position, so a trailing '/' remains when the
                // last row is skipped. The reader ignores that empty piece because it lacks four
                // fields.
                if (i != tempList.Count - 1)
                {
                    sb.Append("/");
                }
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// 将从服务器返回的玩家所有车辆信息字符串保存到本地数据库
    /// </summary>
    /// <param name="allCarMessage">All car message.</param>
    public static void saveAllUserCarMessageFromServer(string allCarMessage)
    {
        // Entries that do not have exactly four fields are skipped. A non-numeric or non-boolean
        // field throws FormatException. One object is reused; each saved car keeps the part slots
        // of its stored row, as the server sends none.
        var tempArr = allCarMessage.Split('/');
        UserCarData userCarData = new UserCarData();
        for (var i = 0; i < tempArr.Length; i++)
        {
            string[] splitArr = tempArr[i].Split(':');
            if(splitArr.Length == 4)
            {
                // No line here reads the second field, baseId. The save writes only the level, the
                // lock and the slots.
                userCarData.componetIds = getUserCarDataById(splitArr[0]).componetIds;
                userCarData.id = int.Parse(splitArr[0]);
                userCarData.stoneNumber = int.Parse(splitArr[2]);
                userCarData.isLocked = bool.Parse(splitArr[3]);
                userCarData.saveUserCarDataMessage();
            }
        }
        // Calls SetCarIsLock on MainScreenSelectCar.instance once all entries are saved, if the
        // instance exists.
        if (MainScreenSelectCar.instance != null)
        {
            MainScreenSelectCar.instance.SetCarIsLock();
        }
    }

    public void stoneUpgradeToMax()
    {
        // Sets the level to the number of cost rows, which is the top row index when
        // checkCarDataMessage holds. For example, 3 cost rows give level 3. The car is then saved
        // and synced.
        this.carDataMessage.stoneNumber = this.stoneNumber = this.carDataMessage.stoneTokenNumber.Length;
        this.saveUserCarDataMessage();
    }


}
