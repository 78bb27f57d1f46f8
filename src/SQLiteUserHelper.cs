/*
 * Builds SQL text for a user database in which every value written and every value compared is
 * first passed through ToolsUtil.MD5EncryptString, using a key from ToolsUtil.getMD5KeyString.
 * Inserts, updates, deletes and selects are put together by string concatenation from
 * caller-supplied table names, column names, operators and values. They are then run through the
 * inherited ExecuteQuery, and its reader is returned to the caller. Conditions compare a column
 * with the encrypted form of the search value, made by the same call used when writing. The key is
 * always requested for "userdatabase.db", whatever database name the constructor was given.
 */
using Mono.Data.Sqlite;
using System;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;

/**
 * 采用用户数据数据库,里面的密码重加密
 */
public class SQLiteUserHelper : SQLiteHelper
{
    /// <summary>
    /// Defaults to userdatabase.db; the name is passed to the base constructor and also stored in
    /// dataBaseName.
    /// </summary>
    public SQLiteUserHelper(string databasename = "userdatabase.db")
        : base(databasename)
    {
        this.dataBaseName = databasename;
    }

    /* Insert into database
     * @param string tableName 
     * @param string[] values
     */
    public SqliteDataReader InsertEncryptValues(string tableName, string[] values)
    {
        //获取数据表
        SqliteDataReader sqlReader = this.ReadFullTable(tableName);

        //判断propertyCount是否等于value的数量
        int count = sqlReader.FieldCount;
        // The full-table read is used only to learn the column count; because no column list is
        // written, values must give exactly one entry per column, in table order.
        if (values.Length != count)
        {
            //values数量不对，报异常SqliteException
            throw new SqliteException("values.Length!=fieldCount");
        }

        // Example: values {"bob","123"} gives INSERT INTO users VALUES ('E1', 'E2' ), where E1 and
        // E2 are the encrypted strings; every value is written as a quoted string literal.
        String query = "INSERT INTO " + tableName + " VALUES ('" + ToolsUtil.MD5EncryptString(values[0] , ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";

        for (int i = 1; i < values.Length; i++)
        {
            query += ", '" + ToolsUtil.MD5EncryptString(values[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        }
        query += " )";

        return this.ExecuteQuery(query);
    }

    /* Insert into database
    * @param string tableName 
    * @param string[] columns
    * @param string[] values
    */
    public SqliteDataReader InsertEncryptValues(string tableName, string[] columns, string[] values)
    {
        //获取数据表
        SqliteDataReader sqlReader = this.ReadFullTable(tableName);

        //判断propertyCount是否等于value的数量
        int count = sqlReader.FieldCount;
        // Only values is checked against the field count; columns is read at the same indexes, so
        // it must have at least as many entries as values.
        if (values.Length != count)
        {
            //values数量不对，报异常SqliteException
            throw new SqliteException("values.Length!=fieldCount");
        }

        //执行INSERT命令
        System.Text.StringBuilder constString = new System.Text.StringBuilder();
        // One builder collects the column list and the other the value list; both are appended in
        // step inside the loop.
        System.Text.StringBuilder valuesString = new System.Text.StringBuilder();
        constString.Append("(");
        valuesString.Append(" VALUES ('");
        constString.Append(columns[0]);
        valuesString.Append(ToolsUtil.MD5EncryptString(values[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)));
        // Example: columns {"name","pwd"} and values {"bob","123"} build (name,pwd) and VALUES
        // ('E1','E2'); the first opening quote and the last closing quote come from the fixed
        // prefix and suffix.
        for (int i = 1; i < values.Length; i++)
        {
            constString.Append(",");
            constString.Append(columns[i]);
            valuesString.Append("','");
            valuesString.Append(ToolsUtil.MD5EncryptString(values[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)));
        }
        constString.Append(")");
        valuesString.Append("')");
        string query = "INSERT INTO " + tableName + constString.ToString() + valuesString.ToString();
        return this.ExecuteQuery(query);
    }
    /* Insert into database
    * @param string tableName 
    * @param string[] columns not contain id
    * @param string[] values
    */
    public SqliteDataReader InsertValuesIdAutoIncrement(string tableName, string[] columns, string[] values)
    {
        //获取数据表
        SqliteDataReader sqlReader = this.ReadFullTable(tableName);
        // No count check is made here: columns leaves out id, so values is expected to be shorter
        // than the table's FieldCount, and id is not written by this statement.
        int count = sqlReader.FieldCount;
        //执行INSERT命令
        System.Text.StringBuilder constString = new System.Text.StringBuilder();
        System.Text.StringBuilder valuesString = new System.Text.StringBuilder();
        constString.Append("(");
        valuesString.Append(" VALUES ('");
        constString.Append(columns[0]);
        valuesString.Append(ToolsUtil.MD5EncryptString(values[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)));
        // Builds the same (cols) VALUES ('..','..') pair as the overload above; the loop runs over
        // values, so columns needs at least as many entries.
        for (int i = 1; i < values.Length; i++)
        {
            constString.Append(",");
            constString.Append(columns[i]);
            valuesString.Append("','");
            valuesString.Append(ToolsUtil.MD5EncryptString(values[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)));
        }
        constString.Append(")");
        valuesString.Append("')");
        string query = "INSERT INTO " + tableName + constString.ToString() + valuesString.ToString();
        return this.ExecuteQuery(query);
    }
    /**
     * update数据
     */
    public SqliteDataReader UpdateEncryptValues(string tableName, string[] colNames, string[] colValues, string key, string operation, string value)
    {
        if (colNames.Length != colValues.Length)
        {
            //colNames.Length!=colValues.Length的不一样，报异常SqliteException
            throw new SqliteException("colNames.Length!=colValues.Length");
        }

        // Each SET value is encrypted and quoted, while column names go in exactly as given.
        String query = "UPDATE " + tableName + " SET " + colNames[0] + "='" + ToolsUtil.MD5EncryptString(colValues[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        for (int i = 1; i < colValues.Length; i++)
        {
            query += ", " + colNames[i] + "='" + ToolsUtil.MD5EncryptString(colValues[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        }
        // operation sits between key and the quoted encrypted value with no spaces, so passing "="
        // gives WHERE name='E1'; the match value is encrypted the same way as the SET values.
        query += " WHERE " + key + operation + "'" + ToolsUtil.MD5EncryptString(value, ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";

        return this.ExecuteQuery(query);
    }
    /**
	 * update数据
	 */
    public SqliteDataReader UpdateEncryptValuesById(string tableName, string[] colNames, string[] colValues, string idValue)
    {
        if (colNames.Length != colValues.Length)
        {
            //colNames.Length!=colValues.Length的不一样，报异常SqliteException
            throw new SqliteException("colNames.Length!=colValues.Length");
        }

        String query = "UPDATE " + tableName + " SET " + colNames[0] + "='" + ToolsUtil.MD5EncryptString(colValues[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        for (int i = 1; i < colValues.Length; i++)
        {
            query += ", " + colNames[i] + "='" + ToolsUtil.MD5EncryptString(colValues[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        }
        // id is matched with like against the encrypted idValue, so this suits tables whose id
        // column itself holds encrypted text; SQLite's LIKE ignores ASCII letter case by default.
        query += " WHERE id like '" + ToolsUtil.MD5EncryptString(idValue, ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";

        return this.ExecuteQuery(query);
    }

    /**
	 * update数据
	 */
    public SqliteDataReader UpdateEncryptValuesByIdValue(string tableName, string[] colNames, string[] colValues, string idValue)
    {
        if (colNames.Length != colValues.Length)
        {
            //colNames.Length!=colValues.Length的不一样，报异常SqliteException
            throw new SqliteException("colNames.Length!=colValues.Length");
        }

        String query = "UPDATE " + tableName + " SET " + colNames[0] + "='" + ToolsUtil.MD5EncryptString(colValues[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        for (int i = 1; i < colValues.Length; i++)
        {
            query += ", " + colNames[i] + "='" + ToolsUtil.MD5EncryptString(colValues[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        }
        // Here idValue is appended raw, neither encrypted nor quoted, so it fits plain numeric
        // ids; for example, "7" gives WHERE id = 7.
        query += " WHERE id = " + idValue;

        return this.ExecuteQuery(query);
    }

    /**
     * 根据value删除数据
     */
    public SqliteDataReader DeleteEncryptValuesOR(string tableName, string[] colNames, string[] operations, string[] colValues)
    {
        // All three arrays must be the same length; entry i of each forms one condition.
        if (colNames.Length != colValues.Length || operations.Length != colNames.Length || operations.Length != colValues.Length)
        {
            //colNames.Length!=colValues.Length的不一样，报异常SqliteException
            throw new SqliteException("colNames.Length!=colValues.Length || operations.Length!=colNames.Length || operations.Length!=colValues.Length");
        }

        // Example: colNames {"name","id"}, operations {"=","="} and values {"bob","x"} give DELETE
        // FROM t WHERE name='E1' OR id='E2', which removes rows matching any condition.
        String query = "DELETE FROM " + tableName + " WHERE " + colNames[0] + operations[0] + "'" + ToolsUtil.MD5EncryptString(colValues[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        for (int i = 1; i < colValues.Length; i++)
        {
            query += " OR " + colNames[i] + operations[i] + "'" + ToolsUtil.MD5EncryptString(colValues[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        }
        return this.ExecuteQuery(query);
    }

    /**
     * 根据value删除数据
     */
    public SqliteDataReader DeleteEncryptValuesAND(string tableName, string[] colNames, string[] operations, string[] colValues)
    {
        if (colNames.Length != colValues.Length || operations.Length != colNames.Length || operations.Length != colValues.Length)
        {
            //colNames.Length!=colValues.Length的不一样，报异常SqliteException
            throw new SqliteException("colNames.Length!=colValues.Length || operations.Length!=colNames.Length || operations.Length!=colValues.Length");
        }

        // Joined with AND, so a row is deleted only if it meets every condition.
        String query = "DELETE FROM " + tableName + " WHERE " + colNames[0] + operations[0] + "'" + ToolsUtil.MD5EncryptString(colValues[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        for (int i = 1; i < colValues.Length; i++)
        {
            query += " AND " + colNames[i] + operations[i] + "'" + ToolsUtil.MD5EncryptString(colValues[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        }
        return this.ExecuteQuery(query);
    }

    /**
	 * 根据value查询数据
	 */
    public SqliteDataReader ReadDecryptTable(string tableName, string[] items, string[] colNames, string[] operations, string[] colValues)
    {
        // items lists the selected columns and needs at least one entry; this overload checks no
        // lengths, so operations and colValues need an entry for every colNames index.
        String query = "SELECT " + items[0];
        for (int i = 1; i < items.Length; i++)
        {
            query += ", " + items[i];
        }

        // Unlike the update and delete builders, the operator is padded with spaces, so word
        // operators such as like can be passed.
        query += " FROM " + tableName + " WHERE " + colNames[0] + " " + operations[0] + " '" + ToolsUtil.MD5EncryptString(colValues[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        for (int i = 0; i < colNames.Length; i++)
        {
            query += " AND " + colNames[i] + " " + operations[i] + " '" + ToolsUtil.MD5EncryptString(colValues[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "' ";
        }
        return this.ExecuteQuery(query);
    }

    /**
	 * 根据value查询数据
	 */
    public SqliteDataReader ReadDecryptTable(string tableName, string[] colNames, string[] operations, string[] colValues)
    {
        String query = "SELECT *";
        // Example: colNames {"name"}, operations {"="} and colValues {"bob"} give SELECT * FROM t
        // WHERE name = 'E1'.
        query += " FROM " + tableName + " WHERE " + colNames[0] + " " + operations[0] + " '" + ToolsUtil.MD5EncryptString(colValues[0], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        for (int i = 1; i < colNames.Length; i++)
        {
            query += " AND " + colNames[i] + " " + operations[i] + " '" + ToolsUtil.MD5EncryptString(colValues[i], ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "' ";
        }
        return this.ExecuteQuery(query);
    }


    /**
	 * 根据value查询数据
	 */
    public SqliteDataReader ReadDecryptTableById(string tableName, string idValue)
    {
        // Returns the rows whose id matches the encrypted idValue through like, as in
        // UpdateEncryptValuesById.
        String query = "SELECT * FROM " + tableName + " WHERE id like '" + ToolsUtil.MD5EncryptString(idValue, ToolsUtil.getMD5KeyString("userdatabase.db", false)) + "'";
        return this.ExecuteQuery(query);
    }
}
