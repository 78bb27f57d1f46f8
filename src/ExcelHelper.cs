/*
 * Runs the startup loading screen: it loads the MainScreen scene in the background, copies the
 * bundled SQLite databases from StreamingAssets into the persistent data folder on Android and
 * iOS, and shows the start button once both jobs are done. Start launches the scene coroutine and
 * up to two copy coroutines. Each copy clears its own need-update flag when it finishes, and
 * Update checks those flags together with isLoading before showing the button. The user database
 * copy also renames old tables, rewrites car ids and prunes mission rows. Update also imports any
 * pending DataSet held in the two static fields, turning spreadsheet-style tables into SQLite
 * tables.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using UnityEngine;

public class ExcelHelper : MonoBehaviour
{
    /// <summary>
    /// Sheet layout used by the import methods: row index 1 holds each column's type name and real
    /// data starts at index 2, so rows 0 and 1 are never inserted.
    /// </summary>
    const int ROWBEGINMESSAGE = 2;
    const int ROWTYPEINDEX = 1;  
    const int ROWCOLUMNNAME = 0;
    const int ROWCOLUMNDESCRIPTION = 0;
    /// <summary>
    /// Pending import batches. When Update finds one non-null, it imports it on the main thread and
    /// resets it to null, so each assigned DataSet is processed once.
    /// </summary>
    private static DataSet allXlsDataSet = null;
    private static DataSet addUserMessage = null;

    /// <summary>
    /// The user database is first copied under this name, so the migration in
    /// ReadAndCopyDataBaseFileInAndroid can work on the existing userdatabase.db; the temporary
    /// file is deleted afterwards.
    /// </summary>
    private string temporaryDataBaseName = "usertempraryDataBaseName.db";
    /// <summary>
    /// Placeholder values, overwritten from ToolsUtil in Start before any version check uses them.
    /// </summary>
    private string m_Version = "99";
    private string m_VersionCode = "999";

    private static string fileAllXlsPath;
    private static string fileUserXlsPath;

    /// <summary>
    /// Set in Start before the matching copy coroutine begins and cleared at the end of that
    /// coroutine. Update and changeMissionTable both wait until the two flags are false.
    /// </summary>
    private bool isBaseDataBaseNeedUpdate = false;
    private bool isUserDataBaseNeedUpdate = false;

    private static string filepath;
    static string copyFilePath;

    /// <summary>
    /// Assigned by loadingMainScreenScene. The start button's click handler sets
    /// allowSceneActivation on it to let the scene switch.
    /// </summary>
    private AsyncOperation async; //引用

    /// <summary>
    /// Becomes true only after the scene is loading and at least three seconds have passed; Update
    /// needs it before showing the start button.
    /// </summary>
    private bool isLoading = false;

    public UIButton startGameBtn;
    public UIButton realNameBtn;
    public UIButton userAgreement;
    public UIButton underAgeCheckProject;

    public UILabel loadingLabel;


    void Start()
    {
        m_Version = ToolsUtil.getVserionName();
        m_VersionCode = ToolsUtil.getVserionCode()+"";



        ToolsUtil.debugLog("@#$ ExcelHelper Start() TalkingDataGA.OnStart() " +
            "ToolsUtil.TALKINGDATA_APPID="+ToolsUtil.TALKINGDATA_APPID+",ToolsUtil.getAppid()="+ToolsUtil.getAppid()
            +",getImsi()"+ ToolsUtil.getImsi());

        NewPlayerGuideFunc.initPlayerGuideState();

      SoundManager.LoadSound();
      // Analytics start only when ToolsUtil reports them enabled; the account is identified by the
      // analytics device id.
      if (ToolsUtil.getTalkingDataState())
       {
          TalkingDataGA.OnStart(ToolsUtil.TALKINGDATA_APPID, ToolsUtil.getAppid());//数数统计 上线统计
          TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
       }
        GeneralUtil.onLineTimeForSevenDay = System.DateTime.Now;
        GeneralUtil.onLineTimeForMission = System.DateTime.Now;
        // StartCoroutine runs the coroutine synchronously up to its first yield, so async is
        // already assigned before the start-button handler below can ever be clicked.
        StartCoroutine(loadingMainScreenScene());

        filepath = Application.streamingAssetsPath;
        fileAllXlsPath = filepath + "/XlsData/allXls/allTableMessage.xlsx";
        fileUserXlsPath = filepath + "/XlsData/allXls/userTableMessage.xlsx";

        string dataBasePath = Application.streamingAssetsPath + "/database.db";
        string copytext = "ceshi";
        string isCopy = "isCopy";

        ToolsUtil.debugLog("@#$ PlayerPrefs.GetString(isCopy)=" + PlayerPrefs.GetString("isCopy", string.Empty));

        // First-run gate: the marker is empty only before the first launch, so the persisted
        // database files are removed once and later copied fresh.
        if (PlayerPrefs.GetString("isCopy", string.Empty).Equals(string.Empty))
        {
            PlayerPrefs.SetString("isCopy", "isCopy");

            string srcPath = getPersistentDataPath() + "/database.db";
            ToolsUtil.debugLog("@#$ file is exist" + File.Exists(srcPath));

            string userpath = getPersistentDataPath() + "/userdatabase.db";
            ToolsUtil.debugLog("@#$ userpath(" + userpath + ") is exist"
                      + File.Exists(userpath) +",PlayerPrefs.GetString(isCopy)="+PlayerPrefs.GetString("isCopy", string.Empty));
            // File.Delete does not throw when the file is missing, so a first install with no
            // databases passes through.
            File.Delete(userpath);
            File.Delete(srcPath);
        }

        ParamsUtil.initChestUseLimiteMessage();
        // Static fields keep their values across scene loads in the same session, so both pending
        // imports are cleared explicitly.
        addUserMessage = null;
        allXlsDataSet = null;

        // On other platforms both need-update flags stay false, and Update then waits only for
        // isLoading.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {

            // The base database is copied on every mobile launch. The user database is copied only
            // when DataBaseControllerHelper reports a version change, and it goes to the temporary
            // name so the existing user file is not overwritten.
            isBaseDataBaseNeedUpdate = true;
            StartCoroutine(ReadAndCopyDataBaseFileInAndroid("database.db", "database.db"));

            if (DataBaseControllerHelper.isNeedToUpdate(m_Version,m_VersionCode, new SQLiteUserHelper("userdatabase.db"), true)) {
                isUserDataBaseNeedUpdate = true;
                StartCoroutine(ReadAndCopyDataBaseFileInAndroid("userdatabase.db", temporaryDataBaseName));
            }
        }

        UIEventListener.Get(startGameBtn.gameObject).onClick = delegate (GameObject go)
        {
           
            async.allowSceneActivation = true; //表示允许跳转 （剩余的10%会直接完成）
        };

        if (ToolsUtil.isUtilOpenRealName())
        {
            realNameBtn.gameObject.SetActive(true);
            userAgreement.gameObject.SetActive(true);
            underAgeCheckProject.gameObject.SetActive(true);

            UIEventListener.Get(realNameBtn.gameObject).onClick = delegate (GameObject go)
            {
                ToolsUtil.RealNameBtn();
            };

            UIEventListener.Get(userAgreement.gameObject).onClick = delegate (GameObject go)
            {
                ToolsUtil.UserAgreementBtn();
            };
            UIEventListener.Get(underAgeCheckProject.gameObject).onClick = delegate (GameObject go)
            {
                ToolsUtil.UnderAgeCheckProjectBtn();
            };
        }
        else{
            realNameBtn.gameObject.SetActive(false);
            userAgreement.gameObject.SetActive(false);
            underAgeCheckProject.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Falls back to the temporary cache path with "cache" replaced by "files" when
    /// persistentDataPath is null or empty; for example ".../com.app/cache" becomes
    /// ".../com.app/files". Replace changes every occurrence of "cache" in the path.
    /// </summary>
    public static string getPersistentDataPath() {
        string path = Application.persistentDataPath;
        if (path == null || path.Length == 0) {
            path = Application.temporaryCachePath.Replace("cache", "files");
        }
        return path;
    }

    /// <summary>
    /// Doubles single quotes for use inside a quoted SQL literal, so "it's" becomes "it''s"; null
    /// is returned unchanged.
    /// </summary>
    private static string escapeSqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /**
     *  用流拷贝的方法来拷贝文件，不然会出现数据库会便空的问题 
     * */
    private static void overrideDataBase(string formDataBasePath,string toDataBasePath, int operate = -1)
    {
        // Spins on the WWW load until it finishes, then uses operate to choose the bytes to write:
        // 0 and 1 pass them through the byte-reversing helpers, and any other value writes them
        // unchanged.
        string stremasstepath ="file://"+ formDataBasePath;
        WWW loadfile = new WWW(stremasstepath);
        ToolsUtil.debugLog("@#$ streamasstepath="+stremasstepath + ",loadfile.GetHashCode()="+ loadfile.GetHashCode());
        while (!loadfile.isDone) { }
        ToolsUtil.debugLog("@#$ loadfile.text="+loadfile.text+ ",loadfile.bytes.Length="+ loadfile.bytes.Length+",loadfile.bytes="+loadfile.bytes);
        ToolsUtil.debugLog( "@#$ loadfile.bytes.Length="+loadfile.bytes.Length + ",loadfile.bytes=" + loadfile.bytes);
        //loadfile.bytes是拿到整个数据库文件数据流，你也可以理解拿到整个数据库所有字节
        byte[] loadByte = loadfile.bytes;
        if (operate == 0)
        {
            loadByte = EncryptBytesArray(loadfile.bytes);
        }
        else if (operate == 1)
        {
            loadByte = DecryptBytesArray(loadfile.bytes);
        }
        string tooutputString = toDataBasePath;
        if (File.Exists(tooutputString))
        {
            // FileMode.CreateNew throws if the target exists, so the old file is deleted first.
            File.Delete(tooutputString);
        }
        FileStream fs = new FileStream(tooutputString, FileMode.CreateNew);
        fs.Write(loadByte, 0, loadByte.Length);
        fs.Close();
        fs.Dispose();
        loadByte = null;
        loadfile.Dispose();
    }
    /// <summary>
    /// Returns a new array holding the input in reverse order, so [1,2,3] becomes [3,2,1]. It and
    /// DecryptBytesArray do the same thing, so applying either twice restores the original bytes;
    /// an empty input yields an empty array.
    /// </summary>
    private static byte[] EncryptBytesArray(byte[] arraybytes)
    {
        byte[] newbytearray = new byte[arraybytes.Length];
        for (int i = 0; i < newbytearray.Length; i++)
        {
            newbytearray[arraybytes.Length - i - 1] = arraybytes[i];
        }
        return newbytearray;
    }

    private static byte[] DecryptBytesArray(byte[] arraybytes)
    {
        byte[] newbytearray = new byte[arraybytes.Length];
        for (int i = 0; i < newbytearray.Length; i++)
        {
            newbytearray[arraybytes.Length - i - 1] = arraybytes[i];
        }

        return newbytearray;
    }

    void Update()
    {
        // Imports run here on the main thread. Each run closes the helper's connection and
        // disposes the DataSet, so the field is set to null to stop the same batch from running
        // again.
        if (allXlsDataSet != null)
        {
            float timestart = Time.time;
            System.DateTime start = System.DateTime.Now;
            addTableMessage(allXlsDataSet, new SQLiteHelper("database.db"));
            ToolsUtil.debugLog("@#$   addTableMessage TotalSeconds="+ (System.DateTime.Now-start).TotalSeconds + ",TotalMilliseconds="+(System.DateTime.Now-start).TotalMilliseconds);
            allXlsDataSet = null;
        }
        if (addUserMessage != null)
        {
            System.DateTime start = System.DateTime.Now;
            addEncryptTableMessage(addUserMessage, new SQLiteUserHelper("userdatabase.db"));
            ToolsUtil.debugLog("@#$   addTableMessage TotalSeconds=" + (System.DateTime.Now - start).TotalSeconds + ",TotalMilliseconds=" + (System.DateTime.Now - start).TotalMilliseconds);
            addUserMessage = null;
        }
        // Waits for both database copies and the minimum loading time. ToolsUtil.isLoadingOver
        // makes the button and label switch happen only once, and it stays true on every later
        // frame.
        if (isBaseDataBaseNeedUpdate == false && isUserDataBaseNeedUpdate==false && isLoading) {
            if (!ToolsUtil.isLoadingOver) { 
            checkTablesMessage();
            MissionHelper.resetEveryDayMission();
            startGameBtn.gameObject.SetActive(true);
            loadingLabel.transform.parent.gameObject.SetActive(false);
                ToolsUtil.debugLog("@#$ ExcelHelper update()000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000 TalkingDataGA.OnEnd()");
            }
            ToolsUtil.isLoadingOver = true;
        }
    }

    private void changeMissionTable() {
        // Runs only when both copy coroutines are finished. Each of them calls this method at its
        // end, so when both run, only the one that finishes last gets past this check.
        if (ToolsUtil.getVserionCode() > 11 && !isBaseDataBaseNeedUpdate && !isUserDataBaseNeedUpdate)
        {
            SQLiteUserHelper sqLiteHelper = new SQLiteUserHelper("userdatabase.db");
            List<MissionData> baseAchievementDataList = MissionHelper.getBaseMissionDataList();
            foreach (MissionData baseData in baseAchievementDataList) {
                ToolsUtil.debugLog("@#$ missionData=" + baseData.ToString());
            }
            DataTable dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqLiteHelper.ReadFullTable("MissionDataTable"),false);
            // The row count is captured once. Each row's id is decrypted, its base mission is
            // looked up, and the baseId column of that row is rewritten with the encrypted
            // mission.baseId. Rows with no matching base mission are left as they are.
            for (int i = dataTable.Rows.Count, count = 0; count < i; count++)
            {
                DataRow r = dataTable.Rows[count];
                string[] tags = new string[] { "baseId" };
                string idValue = r["id"]+"";
                string tempIdValue = ToolsUtil.MD5DecryptString(idValue, ToolsUtil.getMD5KeyString("userdatabase.db", false));
                MissionData mission = MissionHelper.getBaseMissionDataById(int.Parse(tempIdValue));
                if (mission != null)
                { 
                    sqLiteHelper.UpdateValues("MissionDataTable", tags,new string[] { ToolsUtil.MD5EncryptString(mission.baseId+"", ToolsUtil.getMD5KeyString("userdatabase.db", false)), }, " id ", " like ", " '" + escapeSqlText(idValue) + "' ");
                }
            }
            dataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqLiteHelper.ReadFullTable("MissionDataTable"), false);
            // Second pass removes duplicates: for each baseId it keeps only the row with the
            // highest decrypted id. For ids 3, 7 and 5 in that order, 3 is kept at first, 7
            // replaces it and deletes row 3, and 5 is lower than 7 so it is deleted, leaving 7.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow r = dataTable.Rows[i];
                string baseIdValue = r["baseId"] + "";
                 DataTable  checkDataTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqLiteHelper.ExecuteQuery("select * from MissionDataTable where baseId like '" + escapeSqlText(baseIdValue) + "' "), false);
                ToolsUtil.debugLog("@#$ checkDataTable.rows=" + checkDataTable.Rows.Count);
                int inde = -1;
                for (int j = 0; j < checkDataTable.Rows.Count; j++)
                {
                    DataRow r2 = checkDataTable.Rows[j];
                    string idValue2 = r2["id"] + "";
                    int num = int.Parse(ToolsUtil.MD5DecryptString(idValue2, ToolsUtil.getMD5KeyString("userdatabase.db", false)));
                    int temp = num;
                    if (inde < num)
                    {
                        if (inde != -1)
                        {
                            // Deletes the previously kept row by encrypting its number again and
                            // matching that text against the stored id.
                            sqLiteHelper.DeleteValuesAND("MissionDataTable", new string[] { " id " },new string[] { " like " }, new string[] { " '" + escapeSqlText(ToolsUtil.MD5EncryptString(inde + "", ToolsUtil.getMD5KeyString("userdatabase.db", false))) + "' " });
                        }
                        temp = inde;
                        inde = num;
                    }
                    else
                    {
                        sqLiteHelper.DeleteValuesAND("MissionDataTable", new string[] { " id " }, new string[] { " like " }, new string[] { " '" + escapeSqlText(idValue2) + "' " });
                    }
                }
            }
            sqLiteHelper.CloseConnection();
        }
    }
    IEnumerator loadingMainScreenScene()
    {
        System.DateTime time = System.DateTime.Now;
        // With activation off, Unity stops the load at 0.9 progress and does not switch scenes
        // until allowSceneActivation becomes true.
        async = Application.LoadLevelAsync("MainScreen");
        async.allowSceneActivation = false; //阻止当前（100%）直接进入下一个场景，
        System.TimeSpan loadingTime = (System.DateTime.Now- time);
        while (!(async.progress < 0.9f)){ yield return async; }
        // Keeps the loading screen up for at least three seconds from the call, yielding once per
        // frame.
        while ((System.DateTime.Now - time).TotalSeconds < 3) { yield return false; }
        ToolsUtil.debugLog("@#$ .....................passTime=" + (System.DateTime.Now - time).TotalSeconds + ",async.progress=" + async.progress);
        isLoading = true;
    }

    private void initUserTable() {

    }
    /*
     * 新添加数据表
     * */
    private static void addTableMessage(DataSet dataset, SQLiteHelper sqlHelper)
    {
        // Each sheet becomes a table named through ToolsUtil's name mapping. Column names come
        // from the DataTable columns, and the SQLite types come from the type row at index 1, with
        // TEXT used when the sheet has no rows.
        for (int i = 0; i < dataset.Tables.Count; i++)
        {
            DataTable datatable = dataset.Tables[i];
            string tableName = datatable.TableName;//数据库的表名
            tableName = ToolsUtil.getEnglishTableNameByChinaName(tableName);
            string[] columNames = new string[datatable.Columns.Count];
            string[] columDataType = new string[columNames.Length];
            string[] columSqliteDataType = new string[columNames.Length];
            DataRow typeMessageDataRow = null;
            if (datatable.Rows.Count > 0)
            {
                typeMessageDataRow = datatable.Rows[1];
            }
            for (int j = 0; j < columNames.Length; j++)
            {
                columNames[j] = datatable.Columns[j].ColumnName;
                columDataType[j] = "TEXT";
                if (typeMessageDataRow != null)
                {//自动识别数据类型
                    // The type row's text is later passed to Type.GetType, so it must be a type
                    // name that resolves, such as System.Int32.
                    columDataType[j] = typeMessageDataRow[columNames[j]]+"";
                }
                columSqliteDataType[j] = ToolsUtil.getSqliteDataTypeFromType(columDataType[j]);
            }
            if (!sqlHelper.TableNameIsExit(tableName))
            {
                sqlHelper.CreateTable(tableName, columNames, columSqliteDataType);
            }
            else {
               string sqlcommand = "PRAGMA table_info('" + escapeSqlText(tableName) + "')";
               
                DataTable sqlMessageTable = datatable;
                DataTable mayBeDeleteMessageTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqlHelper.ExecuteQuery(sqlcommand), false);
                foreach (DataColumn datacol in sqlMessageTable.Columns) {
                    string columName = datacol.ColumnName;
                    ToolsUtil.debugLog("@#$ columnName=" + columName);
                    DataRow[] rows= mayBeDeleteMessageTable.Select("name like '" + columName + "'");
                    if (rows.Length <= 0) {
                        string command = "ALTER TABLE " + tableName + " ADD " + columName + " " + ToolsUtil.getSqliteDataTypeFromType(datacol.DataType.ToString());
                        sqlHelper.ExecuteQuery(command);
                    }
                }
            }
            //向表中插入数据
             ToolsUtil.debugLog("@#$ add table="+tableName+ " messages!");
            // Every cell is converted to the declared type and back to a string; for example "12"
            // in a System.Int32 column becomes 12 and then "12".
            for (int j = ROWBEGINMESSAGE; j < datatable.Rows.Count; j++)
            {
                string[] values = new string[datatable.Columns.Count];
                ToolsUtil.debugLog("@#$ add table=" + tableName + " messages! rowsnumber="+(j+ ROWBEGINMESSAGE));
                DataRow rowMessages = datatable.Rows[j];
                for (int p = 0; p < values.Length; p++)
                {
                    values[p] = System.Convert.ChangeType(rowMessages[p], System.Type.GetType(columDataType[p])) + "";
                }
                sqlHelper.InsertValues(tableName, columNames, values);
            }
            // Reading the whole table back checks that the new rows can be read; the reader is
            // disposed at once.
            Mono.Data.Sqlite.SqliteDataReader readResult=sqlHelper.ReadFullTable(tableName);//测试数据库读取是否正常
            readResult.Dispose();
        }
        
        //关闭连接
        sqlHelper.CloseConnection();
        //释放内存
        dataset.Dispose();
    }

    /*
     * 新添加数据表
     * */
    private static void addEncryptTableMessage(DataSet dataset, SQLiteUserHelper sqlHelper)
    {
        if (!sqlHelper.TableNameIsExit("ComponentDataTable"))
        { sqlHelper.ExecuteQuery("CREATE TABLE ComponentDataTable(id INTEGER PRIMARY KEY)"); }
        if (!sqlHelper.TableNameIsExit("PartDataTable"))
        { sqlHelper.ExecuteQuery("CREATE TABLE PartDataTable(id INTEGER PRIMARY KEY)"); }
        for (int i = 0; i < dataset.Tables.Count; i++)
        {
            DataTable datatable = dataset.Tables[i];
            string tableName = datatable.TableName;//数据库的表名
            tableName = ToolsUtil.getEnglishTableNameByChinaName(tableName);
            string[] columNames = new string[datatable.Columns.Count];
            string[] columDataType = new string[columNames.Length];
            string[] columSqliteDataType = new string[columNames.Length];
            DataRow typeMessageDataRow = null;
            if (datatable.Rows.Count > 0)
            {
                typeMessageDataRow = datatable.Rows[1];
            }
            for (int j = 0; j < columNames.Length; j++)
            {
                columNames[j] = datatable.Columns[j].ColumnName;
                columDataType[j] = "TEXT";
                if (typeMessageDataRow != null)
                {//自动识别数据类型
                    columDataType[j] = typeMessageDataRow[columNames[j]]+"";
                }
                columSqliteDataType[j] = ToolsUtil.getSqliteDataTypeFromType(columDataType[j]);
            }
            if (!sqlHelper.TableNameIsExit(tableName))
            {
                sqlHelper.CreateTable(tableName, columNames, columSqliteDataType);
            }
            else
            {
                string sqlcommand = "PRAGMA table_info('" + escapeSqlText(tableName) + "')";

                DataTable sqlMessageTable = datatable;
                DataTable mayBeDeleteMessageTable = ToolsUtil.paresSqliteDataReaderToDataTable(sqlHelper.ExecuteQuery(sqlcommand), false);
                foreach (DataColumn datacol in sqlMessageTable.Columns)
                {
                    string columName = datacol.ColumnName;
                    ToolsUtil.debugLog("@#$ columnName=" + columName);
                    DataRow[] rows = mayBeDeleteMessageTable.Select("name like '" + columName + "'");
                    if (rows.Length <= 0)
                    {
                        string command = "ALTER TABLE " + tableName + " ADD " + columName + " " + ToolsUtil.getSqliteDataTypeFromType(datacol.DataType.ToString());
                        sqlHelper.ExecuteQuery(command);
                    }
                }
            }
            //向表中插入数据
            ToolsUtil.debugLog("@#$ add table=" + tableName + " messages!");
            for (int j = ROWBEGINMESSAGE; j < datatable.Rows.Count; j++)
            {
                string[] values = new string[datatable.Columns.Count];
                ToolsUtil.debugLog("@#$ add table=" + tableName + " messages! rowsnumber=" + (j + ROWBEGINMESSAGE));
                DataRow rowMessages = datatable.Rows[j];
                for (int p = 0; p < values.Length; p++)
                {
                    
                    values[p] = System.Convert.ChangeType(rowMessages[p], System.Type.GetType(columDataType[p])) + "";
                }
                // Component and part rows are inserted with auto-increment ids; every other table
                // goes through the helper's encrypting insert.
                if (tableName.Equals("ComponentDataTable") || tableName.Equals("PartDataTable"))
                {
                    sqlHelper.InsertValuesIdAutoIncrement(tableName, columNames, values);
                }
                else {
                    sqlHelper.InsertEncryptValues(tableName, columNames, values);
                }
                
            }

            Mono.Data.Sqlite.SqliteDataReader readResult = sqlHelper.ReadFullTable(tableName);//测试数据库读取是否正常
            DataTable testdatatable = ToolsUtil.paresSqliteDataReaderToDataTable(readResult, true);
            readResult.Dispose();
        }

        //关闭连接
        sqlHelper.CloseConnection();
        //释放内存
        dataset.Dispose();
     }

    /*
     * 根据各种字段更新数据表
     * */
    private void updateTableMessage(DataSet dataset) {
        // Unlike the import methods, this uses sheet names as they are, starts at row 0 and writes
        // raw strings. Each row updates the existing row whose id equals the row's id column, and
        // sheets whose table is missing are skipped.
        SQLiteHelper sqlHelper = new SQLiteHelper("database.db");
        for (int i = 0; i < dataset.Tables.Count; i++) {
            DataTable datatable = dataset.Tables[i];
            string tableName = datatable.TableName;//数据库的表名
            string[] columNames = new string[datatable.Columns.Count];
            string[] columDataType = new string[columNames.Length];
            for (int j = 0; j < columNames.Length; j++)
            {
                columNames[j] = datatable.Columns[j].ColumnName;
                columDataType[j] = "TEXT";
            }
            if (sqlHelper.TableNameIsExit(tableName)) {//如果数据表存在就更新
                //向表中更新数据
                for (int j = 0; j < datatable.Rows.Count; j++)
                {
                    string[] values = new string[datatable.Columns.Count];
                    DataRow rowMessages = datatable.Rows[j];
                    for (int p = 0; p < values.Length; p++)
                    {
                        values[p] = rowMessages[p] + "";
                    }
                    sqlHelper.UpdateValues(tableName, columNames, values, "id", "=", rowMessages["id"]+"");//更新条件是id相等
                }
            }
        }

        //关闭连接
        sqlHelper.CloseConnection();
        //释放内存
        dataset.Dispose();
    }

    /*
     * 删除数据表
     * */
    private void deleteTableMessage(DataSet dataset) {
        // Removes, from each existing table named by a sheet, the rows whose id matches the id
        // column of the sheet's rows; other columns are ignored.
        SQLiteHelper sqlHelper = new SQLiteHelper("database.db");
        for (int i = 0; i < dataset.Tables.Count; i++)
        {
            DataTable datatable = dataset.Tables[i];
            string tableName = datatable.TableName;//数据库的表名
            if (sqlHelper.TableNameIsExit(tableName))
            {//如果数据表存在就删除
                for (int j = 0; j < datatable.Rows.Count; j++)
                {
                    DataRow rowMessages = datatable.Rows[j];
                    sqlHelper.DeleteValuesAND(tableName, new string[] { "id" }, new string[] { "=" }, new string[] { rowMessages["id"] + "" });//删除条件是id相等
                }
            }
        }



        //关闭连接
        sqlHelper.CloseConnection();
        //释放内存
        dataset.Dispose();
    }
    /// <summary>
    /// 判断是否能转换成NUMBER类型
    /// </summary>
    /// <param name="datacolumn"></param>
    /// <returns></returns>
    public static bool isNumber(DataColumn datacolumn)
    {
        // Only a Double column counts as numeric; Int32 or Decimal columns return false.
        bool result = false;
        if (typeof(System.Double).Equals(datacolumn.DataType))
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 打开.xlsx等格式的Excel
    /// </summary>
    /// <param name="filepath"></param>
    public static void ReadXLSX(string filepath)
    {
        ReadFileInAndroid(filepath);
    }

    static void ReadFileInAndroid(string filepath)
    {
    }

    IEnumerator ReadAndCopyDataBaseFileInAndroid(string databasename, string newdatabasename)
    {
         string filepath = Application.streamingAssetsPath + "/" + databasename;
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            filepath = "file:///"+filepath;
        }
        ToolsUtil.debugLog("@#$ filepath="+ filepath + "   isExists =" + File.Exists(filepath));
        string newfilepath = getPersistentDataPath() + "/" + newdatabasename;
        ToolsUtil.debugLog("@#$ newfilepath=" + newfilepath + "   isExists =" + File.Exists(newfilepath));
        WWW www = new WWW(filepath);
        while (!www.isDone) { yield return www; }
        ToolsUtil.debugLog("@#$ begin write");
        // FileMode.Create overwrites any earlier copy. The base database is stored byte-reversed
        // in StreamingAssets and is reversed back here; any name containing "user" is copied as it
        // is.
        FileStream filestream = new FileStream(newfilepath, FileMode.Create);
        byte[] filesContent = www.bytes;
        if (!databasename.Contains("user")) {
            filesContent = DecryptBytesArray(www.bytes);
        }
        ToolsUtil.debugLog("@#$ write");
        filestream.Write(filesContent, 0, filesContent.Length);
        ToolsUtil.debugLog("@#$ Close");
        filestream.Close();
        // Runs only for the user database, which was copied under the temporary name; the
        // migration steps below act on the existing userdatabase.db.
        if (!newdatabasename.Equals(databasename))
        {// temporaryDataBaseName userdatabase.db
            ToolsUtil.debugLog("@#$ ReadAndCopyDataBaseFileInAndroid() ToolsUtil.getVserionCode()="+ ToolsUtil.getVserionCode());
            if (ToolsUtil.getVserionCode() > 10){
                string[][] tableNames = ToolsUtil.getAllTableNames();
                string[] oldTableNames = tableNames[0];
                string[] newTableNames = tableNames[1];
                SQLiteUserHelper sqliteUserHelper = new SQLiteUserHelper("userdatabase.db");
                string sqlCommand = "select name,sql from sqlite_master where type='table'";
                DataTable temptable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteUserHelper.ExecuteQuery(sqlCommand), false);
                ToolsUtil.showTableMessage(temptable);
                // The two arrays are paired by index, so old name i is renamed to new name i, and
                // only when that old table exists.
                for (int index = 0; index < oldTableNames.Length; index++)
                {
                    if (sqliteUserHelper.TableNameIsExit(oldTableNames[index])) {
                        sqliteUserHelper.ExecuteQuery("ALTER TABLE '" + escapeSqlText(oldTableNames[index]) + "' RENAME TO '"+escapeSqlText(newTableNames[index])+"'");
                    }
                }
                temptable = ToolsUtil.paresSqliteDataReaderToDataTable(sqliteUserHelper.ExecuteQuery(sqlCommand), false);
                ToolsUtil.showTableMessage(temptable);
                bool isExitCarTable = sqliteUserHelper.TableNameIsExit(ToolsUtil.TABLE_NAME_CAR);
                ToolsUtil.debugLog("@#$ isExitCarTable=" + isExitCarTable+",ToolsUtil.TABLE_NAME_CAR="+ ToolsUtil.TABLE_NAME_CAR);
                if (isExitCarTable) {
                //之前汽车数据是根据类型唯一的车辆数据，修改成其可以产生多辆车

                List<UserCarData> userCarDataList = ToolsUtil.parseDataTableToList<UserCarData>(new UserCarData(), ToolsUtil.paresSqliteDataReaderToDataTable(sqliteUserHelper.ReadFullTable(ToolsUtil.TABLE_NAME_CAR), true));
                    ToolsUtil.debugLog("@#$ 1 更改前显示车");
                    foreach (UserCarData data in userCarDataList) {
                        ToolsUtil.debugLog("userCarData=" + data.ToString());
                        string baseIdString = data.baseId + "";
                        // Replaces the last digit of each car's baseId with 1, for example 1023
                        // becomes 1021. A one-digit id becomes 1, because the substring is empty.
                        data.baseId = int.Parse(baseIdString.Substring(0, baseIdString.Length - 1)+ "1");

                        data.saveUserCarDataMessage();
                    }
                    ToolsUtil.debugLog("@#$ 2 更改后显示车");
                    foreach (UserCarData data in userCarDataList)
                    {
                        ToolsUtil.debugLog("userCarData=" + data.ToString());
                    }
                }
            }
            ToolsUtil.debugLog("@#$ 2 newfileisexit" + File.Exists(newfilepath));
            ToolsUtil.checkUserTableIsNew(newdatabasename, databasename);
            // After checkUserTableIsNew has compared the temporary copy with the user database,
            // the temporary file is removed.
            File.Delete(newfilepath);
            ToolsUtil.debugLog("@#$ 3 newfileisexit" + File.Exists(newfilepath)+", key ="+ToolsUtil.getMD5KeyString("userdatabase.db", true));
        }

        // Clears the flag for whichever database this run copied. The user path first refreshes
        // the encrypted version info for the current version and version code.
        if (databasename.Contains("user"))
        {
            DataBaseControllerHelper.updateEncryptMessage( m_Version, m_VersionCode, new SQLiteUserHelper("userdatabase.db"));
            isUserDataBaseNeedUpdate = false;
        }
        else {
        isBaseDataBaseNeedUpdate = false;
        }
        ToolsUtil.debugLog("@#$ ReadAndCopyDataBaseFileInAndroid databasename="+ databasename + " end !!!!!!!!");
        changeMissionTable();
    }

    private static void checkTablesMessage()
    {
    }
}
