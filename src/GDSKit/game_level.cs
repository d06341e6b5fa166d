/*
 * Parses the level table. Each row is an array of fifteen string cells and becomes one game_level
 * with scalar fields, integer lists and arrays of small nested entry types. The result is stored
 * in a static dictionary keyed by the decimal string of level. Initialize builds every row once
 * through CreateInstance and must run before GetInstance returns anything. The lookup, count and
 * external-hook methods share that dictionary and the _externalDataSource_ field. Once
 * TransitionToExternalMode runs, GetInstance asks the hook, and the dictionary is emptied.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Mono.Data.Sqlite;
using System;

namespace GDSKit
{
  public sealed class game_level
  {
    /// <summary>
    /// The key field; level 12 is stored under "12".
    /// </summary>
    public int level;
    public composed_game_level_unitformation[] game_level_unitformation;
    /// <summary>
    /// Created together with the object, and CreateInstance appends cell 2's values to it, so it is
    /// non-null even when no values are read.
    /// </summary>
    public List<int> positions = new List<int>();
    public composed_game_level_npc_unitformation[] game_level_npc_unitformation;
    public List<int> npc_positions = new List<int>();
    public float exp_drop;
    public float food_drop;
    public float wood_drop;
    public float sliver_drop;
    /// <summary>
    /// One entry per item in cell 9, each a type and a name.
    /// </summary>
    public composed_game_level_display[] game_level_display;
    public List<int> game_level_drop = new List<int>();
    public composed_game_level_victory_reward[] game_level_victory_reward;
    public composed_game_level_special_reward[] game_level_special_reward;
    public composed_game_level_fte[] game_level_fte;
    /// <summary>
    /// Read from the last cell, index 14.
    /// </summary>
    public int need_play_level;
        
    #region Composed fields
    /// <summary>
    /// Entries of cell 1, each parsed from four cells: general name, general level, troops name,
    /// troops quantity.
    /// </summary>
    public class composed_game_level_unitformation
    {
      public string general_name;
      public int general_level;
      public string game_level_troops_name;
      public int game_level_troops_quantity;
    }
    /// <summary>
    /// Same four-cell layout as composed_game_level_unitformation, read from cell 3.
    /// </summary>
    public class composed_game_level_npc_unitformation
    {
      public string npc_general_name;
      public int npc_general_level;
      public string npc_game_level_troops_name;
      public int npc_game_level_troops_quantity;
    }
    public class composed_game_level_display
    {
      public int display_type;
      public string display_name;
    }
    public class composed_game_level_victory_reward
    {
      public int reward_type;
      public string reward_name;
      public int reward_quantity;
    }
    /// <summary>
    /// Same fields and cell order as composed_game_level_victory_reward; only the source cell
    /// differs (12 instead of 11).
    /// </summary>
    public class composed_game_level_special_reward
    {
      public int reward_type;
      public string reward_name;
      public int reward_quantity;
    }
    /// <summary>
    /// Entries of cell 13, each a string followed by two integers.
    /// </summary>
    public class composed_game_level_fte
    {
      public string npc;
      public int position;
      public int word;
    }
    #endregion
        
    #region Auto generated codes : ctor
    #endregion
    #region Auto generated codes : GDS parser
    private static Dictionary<string, game_level> _dict_ = new Dictionary<string, game_level>();
    private static bool _isInited_ = false;
    public static void Initialize(List<string[]> data)
    {
      if (_isInited_)
        return;
      foreach (var objArr in data)
      {
        var obj = CreateInstance(objArr);
        var keyStr = obj.GetKeyInDict();
        // A repeated level in the data makes Add throw, which stops the load before _isInited_ is
        // set.
        _dict_.Add(keyStr, obj);
      }
      _isInited_ = true;
    }
    
    private static game_level CreateInstance(string[] objArr)
    {
      // Cells are read by fixed index 0 to 14. A row with fewer than fifteen cells throws
      // IndexOutOfRangeException at the first missing cell, and extra cells are ignored.
      var obj = new game_level();
      obj.level = CSVParser.GetAsInt(objArr[0]);
      {
        // Struct columns: GetAsStructArray gives the entries, the array is sized to their count,
        // and GetAsMetaArray splits each entry into cells read by position.
        var structArr = CSVParser.GetAsStructArray(objArr[1]);
        obj.game_level_unitformation = new composed_game_level_unitformation[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_game_level_unitformation();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.general_name = string.Intern(CSVParser.GetAsString(objArr2[0]));
          structObj.general_level = CSVParser.GetAsInt(objArr2[1]);
          structObj.game_level_troops_name = string.Intern(CSVParser.GetAsString(objArr2[2]));
          structObj.game_level_troops_quantity = CSVParser.GetAsInt(objArr2[3]);
          obj.game_level_unitformation[structArrCnt] = structObj;
        }
      }
      {
        // List columns go through GetAsMetaArray alone; each value is parsed as an int and
        // appended to the preset list.
        var metaArr = CSVParser.GetAsMetaArray(objArr[2]);
        foreach (var meta in metaArr)
        {
          obj.positions.Add(CSVParser.GetAsInt(meta));
        }
      }
      {
        var structArr = CSVParser.GetAsStructArray(objArr[3]);
        obj.game_level_npc_unitformation = new composed_game_level_npc_unitformation[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_game_level_npc_unitformation();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.npc_general_name = string.Intern(CSVParser.GetAsString(objArr2[0]));
          structObj.npc_general_level = CSVParser.GetAsInt(objArr2[1]);
          structObj.npc_game_level_troops_name = string.Intern(CSVParser.GetAsString(objArr2[2]));
          structObj.npc_game_level_troops_quantity = CSVParser.GetAsInt(objArr2[3]);
          obj.game_level_npc_unitformation[structArrCnt] = structObj;
        }
      }
      {
        var metaArr = CSVParser.GetAsMetaArray(objArr[4]);
        foreach (var meta in metaArr)
        {
          obj.npc_positions.Add(CSVParser.GetAsInt(meta));
        }
      }
      // Cells 5 to 8 are the four drop values, parsed as float.
      obj.exp_drop = CSVParser.GetAsFloat(objArr[5]);
      obj.food_drop = CSVParser.GetAsFloat(objArr[6]);
      obj.wood_drop = CSVParser.GetAsFloat(objArr[7]);
      obj.sliver_drop = CSVParser.GetAsFloat(objArr[8]);
      {
        var structArr = CSVParser.GetAsStructArray(objArr[9]);
        obj.game_level_display = new composed_game_level_display[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_game_level_display();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.display_type = CSVParser.GetAsInt(objArr2[0]);
          structObj.display_name = string.Intern(CSVParser.GetAsString(objArr2[1]));
          obj.game_level_display[structArrCnt] = structObj;
        }
      }
      {
        // Cell 10 is a list of ints appended to game_level_drop.
        var metaArr = CSVParser.GetAsMetaArray(objArr[10]);
        foreach (var meta in metaArr)
        {
          obj.game_level_drop.Add(CSVParser.GetAsInt(meta));
        }
      }
      {
        var structArr = CSVParser.GetAsStructArray(objArr[11]);
        obj.game_level_victory_reward = new composed_game_level_victory_reward[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_game_level_victory_reward();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.reward_type = CSVParser.GetAsInt(objArr2[0]);
          structObj.reward_name = string.Intern(CSVParser.GetAsString(objArr2[1]));
          structObj.reward_quantity = CSVParser.GetAsInt(objArr2[2]);
          obj.game_level_victory_reward[structArrCnt] = structObj;
        }
      }
      {
        // Parsed the same way as cell 11, but into the separate special-reward array.
        var structArr = CSVParser.GetAsStructArray(objArr[12]);
        obj.game_level_special_reward = new composed_game_level_special_reward[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_game_level_special_reward();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.reward_type = CSVParser.GetAsInt(objArr2[0]);
          structObj.reward_name = string.Intern(CSVParser.GetAsString(objArr2[1]));
          structObj.reward_quantity = CSVParser.GetAsInt(objArr2[2]);
          obj.game_level_special_reward[structArrCnt] = structObj;
        }
      }
      {
        var structArr = CSVParser.GetAsStructArray(objArr[13]);
        obj.game_level_fte = new composed_game_level_fte[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_game_level_fte();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.npc = string.Intern(CSVParser.GetAsString(objArr2[0]));
          structObj.position = CSVParser.GetAsInt(objArr2[1]);
          structObj.word = CSVParser.GetAsInt(objArr2[2]);
          obj.game_level_fte[structArrCnt] = structObj;
        }
      }
      obj.need_play_level = CSVParser.GetAsInt(objArr[14]);
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      return level.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool game_levelFilter(game_level obj);
    public static List<game_level> Find(game_levelFilter filter)
    {
      // Refused in external mode, because the rows are no longer in the dictionary.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<game_level>();
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    /// <summary>
    /// Checks only the local dictionary; the external hook is not consulted.
    /// </summary>
    public static bool HasInstance(int level)
    {
      
      var keyStr = level.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    /// <summary>
    /// Adds a level at runtime. A level that is already present is reported with a warning, and the
    /// new object is discarded.
    /// </summary>
    public static void AddInstance(game_level obj)
    {
      
      var keyStr = obj.GetKeyInDict();
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为game_level的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    public static game_level GetInstance(int level)
    {
      // Returns null until Initialize has completed.
      if (!_isInited_)
        return null;
      
      var keyStr = level.ToString();
      
      // The hook receives this type and the key string. Its result is cast with as, so a missing
      // or mismatched result becomes null.
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(game_level), keyStr) as game_level;
      
      game_level retObj = null;
      // Outside external mode, an unknown level throws with the key in the message.
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为game_level的GDS文件中没有发现key : " + keyStr);
      
      return retObj;
    }
    #endregion
    #region Auto generated codes : DataAccess Layer external hook
    
    private static Func<System.Type, string, System.Object> _externalDataSource_ = null;
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object>> externalDumper)
    {
      // GetInstance uses the hook from here on, including while the dump below runs.
      _externalDataSource_ = externalHook;
      if (doDump)
      {
        // Parallel lists: key i belongs to value i, in dictionary enumeration order.
        var keyList = new List<string>();
        var valueList = new List<System.Object>();
        foreach (var k_v in _dict_)
        {
          keyList.Add(k_v.Key);
          valueList.Add(k_v.Value);
        }
        externalDumper(typeof(game_level), keyList, valueList);
      }
      // Rows are released whether or not they were dumped.
      _dict_.Clear();
    }
    #endregion
    #region Auto generated codes : Count Entry
    /// <summary>
    /// Counts only local rows, so it returns 0 right after TransitionToExternalMode.
    /// </summary>
    public static int GetCount()
    {
      
      return _dict_.Count;
    }    
    #endregion
  }        
}
