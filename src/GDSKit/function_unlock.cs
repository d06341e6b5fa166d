/*
 * Holds a table that maps each unlock_function name to two integer levels, kept in a static
 * dictionary keyed by that name. Initialize parses the rows once and must come before GetInstance.
 * TransitionToExternalMode later hands lookups to an external hook and empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Mono.Data.Sqlite;
using System;

namespace GDSKit
{
  public sealed class function_unlock
  {
    public string unlock_function;
    public int player_level;
    public int game_level;
        
    #region Auto generated codes : ctor
    #endregion
    #region Auto generated codes : GDS parser
    /// <summary>
    /// Keyed by unlock_function exactly as read, so lookups must use the same spelling and case.
    /// </summary>
    private static Dictionary<string, function_unlock> _dict_ = new Dictionary<string, function_unlock>();
    private static bool _isInited_ = false;
    public static void Initialize(List<string[]> data)
    {
      if (_isInited_)
        return;
      foreach (var objArr in data)
      {
        var obj = CreateInstance(objArr);
        var keyStr = obj.GetKeyInDict();
        // Two rows naming the same function make Add throw and end the load.
        _dict_.Add(keyStr, obj);
      }
      _isInited_ = true;
    }
    
    private static function_unlock CreateInstance(string[] objArr)
    {
      var obj = new function_unlock();
      // Three cells in fixed order: the name, then player_level, then game_level. A row with fewer
      // than three cells throws IndexOutOfRangeException.
      obj.unlock_function = string.Intern(CSVParser.GetAsString(objArr[0]));
      obj.player_level = CSVParser.GetAsInt(objArr[1]);
      obj.game_level = CSVParser.GetAsInt(objArr[2]);
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      return unlock_function.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool function_unlockFilter(function_unlock obj);
    public static List<function_unlock> Find(function_unlockFilter filter)
    {
      // Unavailable in external mode, because the dictionary has been cleared and the hook cannot
      // be enumerated.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<function_unlock>();
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    public static bool HasInstance(string unlock_function)
    {
      
      // A null name throws NullReferenceException before the dictionary is consulted.
      var keyStr = unlock_function.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    public static void AddInstance(function_unlock obj)
    {
      
      // Keeps the first row for a key and only warns about later ones.
      var keyStr = obj.GetKeyInDict();
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为function_unlock的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    public static function_unlock GetInstance(string unlock_function)
    {
      // Returns null until Initialize has finished, even if AddInstance has already added rows.
      if (!_isInited_)
        return null;
      
      var keyStr = unlock_function.ToString();
      
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(function_unlock), keyStr) as function_unlock;
      
      function_unlock retObj = null;
      // A name that is not in the table throws instead of returning null.
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为function_unlock的GDS文件中没有发现key : " + keyStr);
      
      return retObj;
    }
    #endregion
    #region Auto generated codes : DataAccess Layer external hook
    
    private static Func<System.Type, string, System.Object> _externalDataSource_ = null;
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object>> externalDumper)
    {
      // Set first, so GetInstance uses the hook from this call on.
      _externalDataSource_ = externalHook;
      if (doDump)
      {
        var keyList = new List<string>();
        var valueList = new List<System.Object>();
        foreach (var k_v in _dict_)
        {
          keyList.Add(k_v.Key);
          valueList.Add(k_v.Value);
        }
        externalDumper(typeof(function_unlock), keyList, valueList);
      }
      // After this, GetCount returns 0 and HasInstance returns false until AddInstance adds rows.
      _dict_.Clear();
    }
    #endregion
    #region Auto generated codes : Count Entry
    public static int GetCount()
    {
      
      return _dict_.Count;
    }    
    #endregion
  }        
}
