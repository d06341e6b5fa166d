/*
 * Persists string key/value pairs in a SQLite file holding one two-column table, and mirrors every
 * row in a dictionary loaded when the wrapper is built. Reads are answered from the dictionary
 * alone. Writes update the dictionary first and then the database, so the two stay in step only
 * while all changes go through this class. Universal stores use one file per name, and specific
 * stores use one file per name, player and realm. Outside debug builds, the file and directory
 * names are shortened hashes.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// ‼️ keys are case sensitive. ‼️
/// </summary>
public class SimpleKeyValueDBWrapper
{
	private const string KEY_COLUMN_NAME = "user_key";
	private const string VALUE_COLUMN_NAME = "user_value";

	// --------

	/// <summary>
	/// 因为unity 有database not complete的问题,所以定期重建 unity db.
	/// </summary>
	public void InstantiateNewDBInstance()
	{
		// Afterwards the mirror and the table are both empty; nothing is reloaded, because an
		// existing file only has its rows deleted and a missing file is recreated with an empty
		// table.
		memoryMirrorImage.Clear();
		if (App.FileOperateMgr.IsFileExist(dbPath))
		{
			DBClear();
		}
		else
		{
			CreateDBInstance();
		}
	}

	#region --- Universal DB and Specific DB ---
	/// <summary>
	/// dbPath is relative; DBInstance and CreateDBInstance prefix it with
	/// Application.persistentDataPath. dbName also names the DbAccess instance.
	/// </summary>
	private string dbName;
	private string dbPath;

	private string tableName;

	/// <param name="name">
	/// DB name.
	/// </param>
	/// <param name="isUniversal">
	/// true : sharing between players.
	/// false : sharing between players per player.
	/// </param>
	/// <param name="playerId">
	/// Player identifier.
	/// </param>
	/// <param name="realmId">
	/// Realm identifier.
	/// </param>
	private SimpleKeyValueDBWrapper(string name, bool isUniversal, string playerId, string realmId)
	{
		// The table keeps the unhashed name even when the file and directory names are hashed.
		tableName = name;
		string parentDirName = "key_value_db";
		if (isUniversal)
		{
			dbName = name;
		}
		else
		{
			// For example, name "settings", player "42" and realm "3" give "settings_42_3", so
			// each player and realm pair gets a separate file.
			dbName = name + "_" + playerId + "_" + realmId;
		}

		if (!AppEnv.IsDebug)
		{ // MD5, prevernt hackers.
			// Only the first 8 characters of the Utils.MD5 result are kept, for both the file and
			// the directory name.
			dbName = Utils.MD5(dbName).Substring(0, 8);
			parentDirName = Utils.MD5(parentDirName).Substring(0, 8);
		}

		dbPath = Path.Combine(parentDirName, dbName);

		App.FileOperateMgr.CreateDirIfNotExist(parentDirName);

		// A new file gets its table created. An existing file has all its rows copied into the
		// mirror, where a repeated stored key would make Dictionary.Add throw.
		if (!App.FileOperateMgr.IsFileExist(dbPath))
		{
			CreateDBInstance();
		}
		else
		{
			List<string> keys, values;
			DBGetAll(out keys, out values);
			for (int i = 0; i < keys.Count; i++)
			{
				memoryMirrorImage.Add(keys[i], values[i]);
			}
		}
	}

	/// <summary>
	/// Sharing between players.
	/// </summary>
	public static SimpleKeyValueDBWrapper CreateUniversal(string name)
	{
		return new SimpleKeyValueDBWrapper(name, true, string.Empty, string.Empty);
	}

	/// <summary>
	/// Sharing between players per player.
	/// </summary>
	public static SimpleKeyValueDBWrapper CreateSpecific(string name, string playerId, string realmId)
	{
		return new SimpleKeyValueDBWrapper(name, false, playerId, realmId);
	}
	#endregion


	#region --- Input ---
	/// <summary>
	/// ‼️ If the given key already exist, an error log will appear !!!
	/// </summary>
	public void Add(string key, string value)
	{
		// An existing key is never overwritten here; to change a value, use the indexer setter.
		if (!memoryMirrorImage.ContainsKey(key))
		{
			memoryMirrorImage.Add(key, value);
			DBAdd(key, value);
		}
		else
		{
			Debug.LogError("given key already exist : " + key);
		}
	}
	#endregion

	/// <summary>
	/// This is the only source for Contains, TryGet and the indexer getter, and it is filled once
	/// in the constructor.
	/// </summary>
	private Dictionary<string, string> memoryMirrorImage = new Dictionary<string, string>();

	#region --- Output ---
	public bool Contains(string key)
	{
		return memoryMirrorImage.ContainsKey(key);
	}

	public bool TryGet(string key, out string value)
	{
		return memoryMirrorImage.TryGetValue(key, out value);
	}

	/// <summary>
	/// A missing key is never created through the indexer: the getter logs and returns null, and
	/// the setter logs and changes nothing.
	/// </summary>
	public string this[string key]
	{
		get
		{
			if (!Contains(key))
			{
				Debug.LogError("given key not found : " + key);
				return null;
			}

			return memoryMirrorImage[key];
		}
		set 
		{
			if (!Contains(key))
			{
				Debug.LogError("given key not found : " + key);
				return;
			}

			memoryMirrorImage[key] = value;
			DBReplace(key, value);
		}
	}

	#endregion

	#region  --- Remove ---
	public void Remove(string key)
	{
		if (!Contains(key))
		{
			Debug.LogError("given key not found : " + key);
			return;
		}

		memoryMirrorImage.Remove(key);
		DBRemove(key);
	}

	public void Clear()
	{
		// An empty mirror skips the database call entirely.
		if (memoryMirrorImage.Count > 0)
		{
			memoryMirrorImage.Clear();
			DBClear();
		}
	}

	#endregion


	#region --- DB implementation ---

	/// <summary>
	/// The full path is built the same way as in CreateDBInstance, so both refer to the same file.
	/// </summary>
	private DbAccess DBInstance { get { return DbAccess.GetInstance(Path.Combine(Application.persistentDataPath, dbPath), dbName); } }

	private static string EscapeSqlValue(string value)
	{
		// Doubling single quotes lets the value sit inside a quoted SQL literal, so O'Neil becomes
		// O''Neil; null stays null.
		return value == null ? null : value.Replace("'", "''");
	}

	private void CreateDBInstance()
	{
		// The empty database file is created first, so the table can then be created in it with
		// two text columns.
		SqliteConnection.CreateFile(Path.Combine(Application.persistentDataPath, dbPath));
		Dictionary<string, string> columnMap;
		columnMap = new Dictionary<string, string>();
		columnMap.Add(KEY_COLUMN_NAME, "text");
		columnMap.Add(VALUE_COLUMN_NAME, "text");

		DBInstance.CreateTable(tableName, columnMap);
	}

	private void DBAdd(string key, string value)
	{
		string[] columns = { KEY_COLUMN_NAME, VALUE_COLUMN_NAME };
		string[] values = { key, value };
		DBInstance.InsertIntoSpecific(tableName, columns, values);
		// The connection is closed after each insert.
		DBInstance.CloseSqlConnection();
	}

	private string DBGet(string key)
	{
		StringBuilder sb = new StringBuilder();
		// SELECT user_value FROM table_name WHERE user_key = 'String';
		sb.Append("SELECT ");
		sb.Append(VALUE_COLUMN_NAME);
		sb.Append(" FROM ");
		sb.Append(tableName);
		sb.Append(" WHERE ");
		sb.Append(KEY_COLUMN_NAME);
		sb.Append(" = '");
		sb.Append(EscapeSqlValue(key));
		sb.Append("'");

		SqliteDataReader reader = DBInstance.ExecuteQuery(sb.ToString());
		sb.Length = 0; sb = null;

		// Only the first matching row is read, and null is returned when no row matches.
		string result = reader.Read() ? System.Convert.ToString(reader.GetValue(0)) : null;

		reader.Close();
		DBInstance.CloseSqlConnection();

		return result;
	}

	private void DBReplace(string key, string value)
	{
		// UPDATE table_name SET user_value = 'String' WHERE  user_key = 'String';
		string[] columns = { VALUE_COLUMN_NAME };
		string[] values = { value };
		// The key is escaped before being placed in the quoted WHERE literal.
		string condition = "user_key = '" + EscapeSqlValue(key) + "'";
		DBInstance.UpdateIntoSpecific(tableName, columns, values, condition);
	}

	private void DBRemove(string key)
	{
		// DELETE FROM table_name WHERE user_key = 'String';
		string condition = "user_key = '" + EscapeSqlValue(key) + "'";
		DBInstance.DeleteSpecific(tableName, condition);
	}
		
	private void DBGetAll(out List<string> keys, out List<string> values)
	{
		keys = new List<string>();
		values = new List<string>();
		// SELECT * is read by position, so column 0 must be the key and column 1 the value.
		SqliteDataReader reader = DBInstance.ExecuteQuery("SELECT * FROM " + tableName);
		while (reader.Read())
		{
			keys.Add(System.Convert.ToString(reader.GetValue(0)));
			values.Add(System.Convert.ToString(reader.GetValue(1)));
		}

		reader.Close();
		DBInstance.CloseSqlConnection();
	}

	private void DBClear()
	{
		// Only the rows are deleted, so the file and the table stay in place for later inserts.
		DBInstance.DeleteAll(tableName); // Note : can't delect the whole table.
	}

	#endregion
}
