using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using UnityEngine;

/**
 * 数据库操作的基础类,打开ExcelHelper拷贝到持久化目录里的数据库
 */
public class SQLiteHelper {
	public string dataBaseName;

	private SqliteConnection dbConnection;
	// Readers handed to callers stay open until CloseConnection, so their commands are kept here.
	private List<SqliteCommand> dbCommands = new List<SqliteCommand>();
	private List<SqliteDataReader> dbReaders = new List<SqliteDataReader>();

	/// <summary>
	/// Opens (or creates) the named database in ExcelHelper.getPersistentDataPath(), where the
	/// loading scene copies the bundled databases.
	/// </summary>
	public SQLiteHelper(string dbFileName) {
		dataBaseName = dbFileName;
		string path = ExcelHelper.getPersistentDataPath() + "/" + dbFileName;
		dbConnection = new SqliteConnection("Data Source=" + path);
		dbConnection.Open();
	}

	private SqliteCommand createCommand(string queryString, string[] values) {
		// A helper used again after CloseConnection opens its database again.
		if (dbConnection.State != ConnectionState.Open) {
			dbConnection.Open();
		}
		SqliteCommand dbCommand = dbConnection.CreateCommand();
		dbCommand.CommandText = queryString;
		if (values != null) {
			for (int i = 0; i < values.Length; i++) {
				dbCommand.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
			}
		}
		dbCommands.Add(dbCommand);
		return dbCommand;
	}

	private SqliteDataReader executeReader(string queryString, string[] values) {
		SqliteDataReader dataReader = createCommand(queryString, values).ExecuteReader();
		dbReaders.Add(dataReader);
		return dataReader;
	}

	/// <summary>
	/// Runs the SQL text as written; the reader stays readable until CloseConnection.
	/// </summary>
	public SqliteDataReader ExecuteQuery(string queryString) {
		return executeReader(queryString, null);
	}

	public int ExecuteNonQuery(string queryString) {
		return createCommand(queryString, null).ExecuteNonQuery();
	}

	public SqliteDataReader ReadFullTable(string tableName) {
		return ExecuteQuery("SELECT * FROM " + tableName);
	}

	/// <summary>
	/// SELECT * FROM t WHERE c op v AND ...; operators and values are SQL pieces written by the
	/// caller (numbers or quoted literals) and go in as written.
	/// </summary>
	public SqliteDataReader ReadTable(string tableName, string[] colNames, string[] operations, string[] colValues) {
		return ExecuteQuery("SELECT * FROM " + tableName + " WHERE " + joinConditions(colNames, operations, colValues, " AND "));
	}

	public SqliteDataReader ReadTableById(string tableName, string idValue) {
		return executeReader("SELECT * FROM " + tableName + " WHERE id like @p0", new string[] { idValue });
	}

	public SqliteDataReader InsertValues(string tableName, string[] colNames, string[] values) {
		StringBuilder names = new StringBuilder();
		StringBuilder marks = new StringBuilder();
		for (int i = 0; i < values.Length; i++) {
			if (i > 0) {
				names.Append(",");
				marks.Append(",");
			}
			names.Append(colNames[i]);
			marks.Append("@p" + i);
		}
		return executeReader("INSERT INTO " + tableName + "(" + names + ") VALUES (" + marks + ")", values);
	}

	/// <summary>
	/// UPDATE t SET c=? ... WHERE id like ?; the values and the id are bound as parameters.
	/// </summary>
	public SqliteDataReader UpdateValuesById(string tableName, string[] colNames, string[] colValues, string idValue) {
		if (colNames.Length != colValues.Length) {
			throw new SqliteException("colNames.Length!=colValues.Length");
		}
		string[] values = new string[colValues.Length + 1];
		Array.Copy(colValues, values, colValues.Length);
		values[colValues.Length] = idValue;
		return executeReader("UPDATE " + tableName + " SET " + setList(colNames) + " WHERE id like @p" + colValues.Length, values);
	}

	/// <summary>
	/// UPDATE t SET c=? ... WHERE key op value; key, operation and value are written by the caller.
	/// </summary>
	public SqliteDataReader UpdateValues(string tableName, string[] colNames, string[] colValues, string key, string operation, string value) {
		if (colNames.Length != colValues.Length) {
			throw new SqliteException("colNames.Length!=colValues.Length");
		}
		return executeReader("UPDATE " + tableName + " SET " + setList(colNames) + " WHERE " + key + operation + value, colValues);
	}

	public SqliteDataReader DeleteValuesOR(string tableName, string[] colNames, string[] operations, string[] colValues) {
		return ExecuteQuery("DELETE FROM " + tableName + " WHERE " + joinConditions(colNames, operations, colValues, " OR "));
	}

	public SqliteDataReader DeleteValuesAND(string tableName, string[] colNames, string[] operations, string[] colValues) {
		return ExecuteQuery("DELETE FROM " + tableName + " WHERE " + joinConditions(colNames, operations, colValues, " AND "));
	}

	public SqliteDataReader CreateTable(string tableName, string[] colNames, string[] colTypes) {
		StringBuilder query = new StringBuilder("CREATE TABLE " + tableName + "(");
		for (int i = 0; i < colNames.Length; i++) {
			if (i > 0) {
				query.Append(", ");
			}
			query.Append(colNames[i] + " " + colTypes[i]);
		}
		query.Append(")");
		return ExecuteQuery(query.ToString());
	}

	public bool TableNameIsExit(string tableName) {
		SqliteCommand dbCommand = createCommand("SELECT count(*) FROM sqlite_master WHERE type='table' AND name=@p0", new string[] { tableName });
		return Convert.ToInt32(dbCommand.ExecuteScalar()) > 0;
	}

	private static string setList(string[] colNames) {
		StringBuilder query = new StringBuilder();
		for (int i = 0; i < colNames.Length; i++) {
			if (i > 0) {
				query.Append(", ");
			}
			query.Append(colNames[i] + "=@p" + i);
		}
		return query.ToString();
	}

	private static string joinConditions(string[] colNames, string[] operations, string[] colValues, string joiner) {
		if (colNames.Length != colValues.Length || operations.Length != colNames.Length) {
			throw new SqliteException("colNames.Length!=colValues.Length || operations.Length!=colNames.Length");
		}
		StringBuilder query = new StringBuilder();
		for (int i = 0; i < colNames.Length; i++) {
			if (i > 0) {
				query.Append(joiner);
			}
			query.Append(colNames[i] + " " + operations[i] + " " + colValues[i]);
		}
		return query.ToString();
	}

	public void CloseConnection() {
		foreach (SqliteDataReader dataReader in dbReaders) {
			if (!dataReader.IsClosed) {
				dataReader.Close();
			}
		}
		dbReaders.Clear();
		foreach (SqliteCommand dbCommand in dbCommands) {
			dbCommand.Dispose();
		}
		dbCommands.Clear();
		if (dbConnection != null) {
			dbConnection.Close();
		}
	}

	public void destroy() {
		CloseConnection();
		if (dbConnection != null) {
			dbConnection.Dispose();
			dbConnection = null;
		}
	}
}
