/*
 * Keeps the player's profile in memory and moves it to and from UserDataTable in userdatabase.db.
 * initUserMessage loads one row into the fields, callers change them through the properties, and
 * saveUserMessage writes the same columns back by id, optionally reporting diamonds, gold and
 * recharge money to the server. Gold and diamonds each keep a negated mirror, and reading either
 * restores the value from its mirror whenever the two stop summing to zero.
 */
using System.Data;
using System.Text;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// 帮助类
/// </summary>
public class UserHelper
{
    // 玩家ID
    int _id;

    // 当前用户金币数
    int _goldNumber;

    // 金币数校验
    int _goldCheckNumber;

    // 当前用户钻石数
    int _diamondsNumber;

    // 钻石数校验
    int _diamondsCheckNumber;

    // 当前用户的点券数
    int _ticketNumber;

    // 当前用户等级
    int _playerLevel;

    // VIP等级
    public int vipLevel = 0;

    // 已经领取vip礼包等级
    public int getedVipGiftLevel = 0;

    // 当前充值款数
    public int rechargeMoney = 0;

    // VIP持续天数 用于VIP计时
    public int vipDayCount = 0;

    // vip上次计时时间
    public string vipLastDayTime = string.Empty;

    //背包(备件)容量
    public int packComponentCapacity;

    //背包(材料)容量 
    public int packMaterialCapacity;

    // 当前用户的历史经验值
    int _currentExp;

    //当前派送车队名称
    string _carTeamName;

    // 当前用户的翻牌次数
    int _turnCardNum;

    //用户积分
    public int integral = 0;

    /// <summary>
    /// 构造函数  
    /// </summary>
    public UserHelper()
    {

    }

    public int id
    {
        
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    /// <summary>
    /// Setting stores the value and its negation. If the two disagree, the getter rebuilds
    /// _goldNumber from the mirror: setting 100 gives a check of -100, and if _goldNumber later
    /// holds 150, the sum is 50, so the getter returns 100.
    /// </summary>
    public int goldNumber 
    {
        get
        {
			if (_goldCheckNumber + _goldNumber != 0) {
					_goldNumber = -_goldCheckNumber;
			}
            return _goldNumber;
        }
		set
		{
			_goldCheckNumber = -value;
			_goldNumber = value;
		}
	}

	/// <summary>
	/// Uses the same mirrored scheme as goldNumber, with its own check field.
	/// </summary>
	public int diamondsNumber {
			get {
			if (_diamondsCheckNumber + _diamondsNumber != 0) {
					_diamondsNumber = -_diamondsCheckNumber;
			}
				return _diamondsNumber;
			}
			set {
					_diamondsCheckNumber = -value;
					_diamondsNumber = value;
			}
	}

	public int ticketNumber
	{
		get
		{
			return _ticketNumber;
		}
		set
		{
			_ticketNumber = value;
		}
	}

    public int playerLevel
    {
        get
        {
            return _playerLevel;
        }
        set
        {
            _playerLevel = value;
        }
    }

    public int currentExp
    {
        get
        {
            return _currentExp;
        }
        set
        {
            _currentExp = value;
        }
    }

    public int turnCardNum
    {
        get
        {
            return _turnCardNum;
        }
        set
        {
            _turnCardNum = value;
        }
    }

    public string carTeamName
    {
        get
        {
            return _carTeamName;
        }
        set
        {
            _carTeamName = value;
        }
    }

    /// <summary>
    /// 加载用户信息
    /// </summary>
    public void initUserMessage()
    {
        SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
        SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");

        // 查表里的数据（如果是加密表的话，返回的量）
        SqliteDataReader sqliteDataReader = sqliteUserHelper.ReadFullTable("UserDataTable");

		DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable (sqliteDataReader, true);

        // Fields are filled only when the table holds exactly one row; with zero or several rows,
        // every field keeps its current value.
        if (dataTable.Rows.Count == 1)
        {
            DataRow row = dataTable.Rows[0];

			// _id is assigned directly, while gold and diamonds go through their setters so their
			// mirrors are seeded too; int.Parse throws if a column isn't numeric text.
			_id = int.Parse(row["id"].ToString());
			goldNumber = int.Parse(row["goldNumber"].ToString());
			diamondsNumber = int.Parse (row["diamondsNumber"].ToString());
			ticketNumber = int.Parse(row["ticketNumber"].ToString());
			playerLevel = int.Parse(row["playerLevel"].ToString());
			currentExp = int.Parse(row["currentExp"].ToString());
			turnCardNum = int.Parse(row["turnCardNum"].ToString());
			carTeamName = row["carTeamName"].ToString();
			// vipDayCount and vipLastDayTime are read back along with the other saved fields.
			vipDayCount = int.Parse (row ["vipDayCount"].ToString ());
			vipLastDayTime = row ["vipLastDayTime"].ToString ();
			vipLevel = int.Parse (row ["vipLevel"].ToString ());

			rechargeMoney = int.Parse (row ["rechargeMoney"].ToString ());
			packComponentCapacity = int.Parse (row ["packComponentCapacity"].ToString ());
			packMaterialCapacity = int.Parse (row ["packMaterialCapacity"].ToString ());
			integral = int.Parse (row ["integral"].ToString ());
			getedVipGiftLevel = int.Parse (row ["getedVipGiftLevel"].ToString ());
		}
        // Releases the reader and closes both helpers once the row has been consumed.
        dataTable.Dispose();
        sqliteDataReader.Dispose();
		sqliteHelper.CloseConnection ();
        sqliteUserHelper.CloseConnection();
    }

    /// <summary>
    /// 将内存的数据writeback本地数据库
    /// </summary>
    /// <param name="isSaveServer">上报服务器数据</param>
    public void saveUserMessage(bool isSaveServer)
    {
        SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
		// columName and columValue are parallel arrays, so entry i of one names the column for
		// entry i of the other; a new field needs the same position in both.
		string[] columName = {
			"goldNumber",
			"diamondsNumber",
			"ticketNumber",
			"playerLevel",
			"currentExp",
			"turnCardNum",
			"carTeamName",
			"vipDayCount",
			"vipLastDayTime",
			"vipLevel",
			"rechargeMoney",
			"packComponentCapacity",
			"packMaterialCapacity",
			"integral",
			"getedVipGiftLevel"
		};
        // Values are read through the goldNumber and diamondsNumber getters, so a mismatched
        // mirror is corrected before saving; carTeamName must be non-null because ToString is
        // called on it.
        string[] columValue = {
			goldNumber.ToString (),
			diamondsNumber.ToString (),
			ticketNumber.ToString (),
			playerLevel.ToString (),
			currentExp.ToString (),
			turnCardNum.ToString (),
			carTeamName.ToString (),
			vipDayCount.ToString (),
			vipLastDayTime.ToString (),
			vipLevel.ToString (),
			rechargeMoney.ToString (),
			packComponentCapacity.ToString (),
			packMaterialCapacity.ToString (),
			integral.ToString (),
			getedVipGiftLevel.ToString ()
		};
        // The row is matched by id, so initUserMessage or the id setter must have set it first.
        sqliteUserHelper.UpdateEncryptValuesById("UserDataTable", columName, columValue,id.ToString());

        sqliteUserHelper.CloseConnection();
		// The server report comes only after the local write and the connection close, and it
		// passes just diamonds, gold and rechargeMoney.
		if (isSaveServer) {
			ToolsUtil.saveUserDiamondGoldToServer (diamondsNumber, goldNumber, rechargeMoney);
		}
    }

	/// <summary>
	/// 发放VIP奖励
	/// </summary>
	/// <param name="addDayCount">Add day count.</param>
	public void getVipGiftLevel(int addDayCount = 30){
		// Days accumulate rather than reset, so 5 remaining days plus the default 30 give 35; this
		// save is local only.
		vipDayCount += addDayCount;
		saveUserMessage (false);
	}


    /// <summary>
    /// 重载toString方法，打印对象信息
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();

        // Reading gold and diamonds through their getters here means printing can also rewrite a
        // mismatched value.
        return "id=" + id + ",goldNumber=" + goldNumber + ",diamondsNumber=" + diamondsNumber + ",ticketNumber=" + ticketNumber + ",currentExp=" + currentExp + ",turnCardNum =" + turnCardNum.ToString()+",carTeamName=" + carTeamName.ToString() + ",vipLevel =" + vipLevel.ToString() + ",rechargeMoney =" + rechargeMoney.ToString()+",packCapacity =" + packComponentCapacity + "integral ="+ integral + "getedVipGiftLevel ="+getedVipGiftLevel;
    }


}
