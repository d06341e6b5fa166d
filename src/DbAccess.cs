/*
 * Wraps SQLite connections and keeps one DbAccess per type key in a shared static table, reopening
 * an entry whenever its connection has been closed. Callers get an instance from GetInstance, then
 * read with ExecuteQuery or write through helpers that build SQL with @column parameters and pass
 * it to ExecuteNonQuery. Each ExecuteNonQuery call and each InsertBulk that has rows close the
 * connection afterwards, so the next operation must fetch the instance again through GetInstance.
 * ExecuteQuery leaves the connection open so the returned reader can be read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;
																																																												using UnityEngine;
																																																												using System.Security;

public class DbAccess
{
    /// <summary>
    /// Set to null by CloseSqlConnection; GetInstance treats null as a reason to build a fresh
    /// instance.
    /// </summary>
    private SqliteConnection dbConnection;
    /// <summary>
    /// Keeps the latest command from ExecuteQuery or ExecuteNonQuery so CloseSqlConnection can
    /// dispose it.
    /// </summary>
    private SqliteCommand queryCommand;

    private DbAccess(string dbPath)
    {
        this.OpenDB(dbPath);
    }

    /// <summary>
    /// Keyed by the type argument, not the path: while an entry's connection is open, a call with
    /// the same type but another path returns the existing connection.
    /// </summary>
    public static Dictionary<string, DbAccess> _instanceTable = new Dictionary<string, DbAccess>();

    public static DbAccess GetInstance(string dbPath, string type)
    {
        // A new instance is created when the key is missing, its entry is null, or its connection
        // was closed; otherwise dbPath is ignored.
        if (!_instanceTable.ContainsKey(type) || _instanceTable[type] == null || _instanceTable[type].dbConnection == null)
        {
            _instanceTable[type] = new DbAccess(dbPath);
        }
        return _instanceTable[type];
    }

    /// <summary>
    /// called by constrctor
    /// </summary>
    /// <param name="dbPath"></param>
    public void OpenDB(string dbPath)
    {
        // Any failure is swallowed, so dbConnection may end up set but not open, or stay null if
        // construction itself failed.
        try
        {
            this.dbConnection = new SqliteConnection("Data Source=" + dbPath.ToString());
            this.dbConnection.Open();
            // Sets the default timeout, in seconds, for commands made on this connection.
            this.dbConnection.DefaultTimeout = 1;
        }
        catch (Exception)
        {
        }
    }

    public static void Clear()
    {
        if (_instanceTable != null)
        {
            if (_instanceTable.Count > 0)
            {
                foreach (var key in _instanceTable.Keys)
                {
                    if (_instanceTable.ContainsKey(key) && _instanceTable[key] != null)
                    {
                        _instanceTable[key].CloseSqlConnection();
                    }
                }
                // Closes every stored connection and then swaps in an empty table, so later
                // GetInstance calls create new instances; an empty table is left untouched.
                _instanceTable = new Dictionary<string, DbAccess>();
            }
        }
    }

    public static void Clear(string connType)
    {
        // Closes the connection but keeps the entry; GetInstance sees the null connection and
        // reopens it.
        if (_instanceTable.ContainsKey(connType) && _instanceTable[connType] != null)
        {
            _instanceTable[connType].CloseSqlConnection();
        }
    }

    /// <summary>
    /// Each step checks for null first, so calling this again after a close does nothing.
    /// </summary>
    public void CloseSqlConnection()
    {
        if (this.queryCommand != null)
        {
            this.queryCommand.Dispose();
        }
        this.queryCommand = null;
        if (this.dbConnection != null)
        {
            this.dbConnection.Close();
        }
        this.dbConnection = null;
    }

    public SqliteTransaction BeginTransaction()
    {
        return dbConnection.BeginTransaction();
    }

    /// <summary>
    /// SqliteDataReader Class
    /// </summary>
    /// <param name="sqlQuery"></param>
    /// <returns></returns>
    public SqliteDataReader ExecuteQuery(string sqlQuery)
    {
        // The connection stays open because the returned reader reads through it; the command is
        // disposed later by CloseSqlConnection.
        this.queryCommand = new SqliteCommand(this.dbConnection);
        this.queryCommand.CommandText = sqlQuery;
        return this.queryCommand.ExecuteReader();
    }

    /// <summary>
    /// execute INSERT/REPLACE/UPDATE/DELETE sql and return success or not
    /// </summary>
    /// <param name="sqlQuery"></param>
    /// <param name="parameters"></param>
    /// <returns></returns>
    public int ExecuteNonQuery(string sqlQuery, SqliteParameter[] parameters = null)
    {
        this.queryCommand = new SqliteCommand(this.dbConnection);
        //success = 1
        //fail    = 0
        int flag = 1;
        try
        {
            this.queryCommand.CommandText = sqlQuery;
            if (parameters != null)
            {
                this.queryCommand.Parameters.AddRange(parameters);
            }
            this.queryCommand.ExecuteNonQuery();
        }
        catch (Exception)
        {
            // Any exception, including malformed SQL or a missing table, is reported as 0 instead
            // of being thrown.
            flag = 0;
        }
        finally
        {
            // Runs on success and failure alike, so every call ends with the connection closed.
            this.CloseSqlConnection();
        }

        return flag;
    }

    /// <summary>
    /// replace into specific columns and values into table
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="cols"></param>
    /// <param name="values"></param>
    /// <returns></returns>
    public int ReplaceSpecific(string tableName, string[] cols, string[] values)
    {
        // Mismatched lengths throw before any SQL is built or run.
        if (cols.Length != values.Length)
        {
            throw new SqliteException("columns.Length != values.Length");
        }
        int i;
        int length = cols.Length;

        var condiCols = new string[length];
        var parameters = new SqliteParameter[length];
        for (i = 0; i < length; i++)
        {
            condiCols[i] = "@" + cols[i];
            parameters[i] = new SqliteParameter(condiCols[i], values[i]);
        }
        var updateColStr = String.Join(", ", cols);
        var condiColStr = String.Join(", ", condiCols);
        // For cols {"id","name"} on table t this yields "REPLACE INTO t(id, name) VALUES (@id,
        // @name)", with each @name bound to the matching value.
        var sql = "REPLACE INTO " + tableName + "(" + updateColStr + ") VALUES (" + condiColStr + ")";

        return this.ExecuteNonQuery(sql, parameters);
    }

    /// <summary>
    /// update specific columns into table
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="cols"></param>
    /// <param name="values"></param>
    /// <param name="condition"></param>
    /// <returns></returns>
    public int UpdateIntoSpecific(string tableName, string[] cols, string[] values, string condition = "")
    {
        if (cols.Length != values.Length)
        {
            throw new SqliteException("columns.Length != values.Length");
        }
        int i;
        int length = cols.Length;

        var select = new string[length];
        var condiCols = new string[length];
        var parameters = new SqliteParameter[length];
        for (i = 0; i < length; i++)
        {
            condiCols[i] = "@" + cols[i];
            // For cols {"id","name"} the SET clause becomes "id=@id, name=@name".
            select[i] = cols[i] + '=' + condiCols[i];
            parameters[i] = new SqliteParameter(condiCols[i], values[i]);
        }

        string selectClause = String.Join(", ", select);
        var sql = "UPDATE " + tableName + " SET " + selectClause;
        // With an empty condition no WHERE is added, so every row in the table is updated.
        if (condition != string.Empty)
        {
            sql += " WHERE " + condition;
        }

        return this.ExecuteNonQuery(sql, parameters);
    }

    public int InsertIntoSpecific(string tableName, string[] cols, string[] values)
    {
        if (cols.Length != values.Length)
        {
            throw new SqliteException("columns.Length != values.Length");
        }

        int i;
        int length = cols.Length;

        string commaSeperatedCols = String.Join(", ", cols);

        string[] condiCols = new string[length];
        var parameters = new SqliteParameter[length];
        for (i = 0; i < length; i++)
        {
            condiCols[i] = "@" + cols[i];
            parameters[i] = new SqliteParameter(condiCols[i], values[i]);
        }

        var commaSeperatedValues = String.Join(", ", condiCols);
        // In SQLite INSERT OR REPLACE behaves like REPLACE, so this produces the same statement
        // effect as ReplaceSpecific.
        string sql = "INSERT OR REPLACE INTO " + tableName + "(" + commaSeperatedCols + ") VALUES (" + commaSeperatedValues + ")";

        return this.ExecuteNonQuery(sql, parameters);
    }

    public int AddColumnToTable(string tableName, string colName, string colType)
    {
        StringBuilder sb = new StringBuilder();
        // For example "ALTER TABLE t ADD COLUMN score INTEGER"; adding an existing column fails
        // and returns 0.
        sb.Append("ALTER TABLE ").Append(tableName).Append(" ADD COLUMN ").Append(colName).Append(" ").Append(colType);
        return this.ExecuteNonQuery(sb.ToString(), null);
    }

    /// <summary>
    /// bulk insert
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="cols"></param>
    /// <param name="values"></param>
    /// <returns></returns>
    public int InsertBulk(string tableName, string[] cols, List<string[]> values)
    {
        int i;
        int flag = 1;
        var valueCount = values.Count;
        var colCount = cols.Length;

        // An empty list returns 1 without touching or closing the connection.
        if (valueCount <= 0)
        {
            return flag;
        }

        var condiCols = new string[colCount];
        for (i = 0; i < colCount; i++)
        {
            condiCols[i] = "@" + cols[i];
        }

        string sql = "INSERT INTO " + tableName + "(" + String.Join(", ", cols) + ") VALUES (" + String.Join(", ", condiCols) + ")";
        SqliteCommand cmd = new SqliteCommand(dbConnection);
        var parameters = new SqliteParameter[colCount];
        // All rows run in one transaction on one reused command, with the parameters rebuilt for
        // each row.
        using (SqliteTransaction tr = dbConnection.BeginTransaction())
        {
            try
            {
                for (var j = 0; j < valueCount; j++)
                {
                    for (i = 0; i < colCount; i++)
                    {
                        // Each row needs at least colCount entries; a shorter row throws and is
                        // caught below.
                        parameters[i] = new SqliteParameter(condiCols[i], values[j][i]);
                    }
                    cmd.CommandText = sql;
                    cmd.Parameters.AddRange(parameters);
                    cmd.ExecuteNonQuery();
                    // Clearing lets the next row add parameters with the same names again.
                    cmd.Parameters.Clear();
                }
            }
            catch (Exception)
            {
                flag = 0;
            }
            finally
            {
                // The commit runs even after an exception, so rows executed before the failing row
                // are kept while the method returns 0.
                tr.Commit();
            }
        }
        this.CloseSqlConnection();
        return flag;
    }

    public int DeleteSpecific(string tableName, string condition)
    {
        // condition is inserted as raw SQL text, for example "id = 3".
        string sql = "DELETE FROM " + tableName + " WHERE " + condition;
        return this.ExecuteNonQuery(sql, null);
    }

    public int DeleteAll(string tableName)
    {
        // Removes every row but keeps the table itself.
        string sql = "DELETE FROM " + tableName;
        return this.ExecuteNonQuery(sql, null);
    }

    public int CreateTable(string tableName, Dictionary<string, string> tableCols)
    {
        var strAry = new List<string>();
        foreach (var item in tableCols)
        {
            // An entry such as "id" to "INTEGER PRIMARY KEY" becomes "id INTEGER PRIMARY KEY";
            // column order follows the dictionary's enumeration order.
            strAry.Add(item.Key.ToString() + " " + item.Value.ToString());
        }

        // There is no IF NOT EXISTS, so creating an existing table fails inside ExecuteNonQuery
        // and returns 0.
        var sql = "CREATE TABLE " + tableName + " (" + String.Join(", ", strAry.ToArray()) + ")";
        return this.ExecuteNonQuery(sql, null);
    }
}//end DbAccess
