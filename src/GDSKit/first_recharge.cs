/*
 * Keeps one configuration table in a static dictionary whose keys are the first_recharge_id
 * strings themselves. Each row of string cells is parsed into an instance with a nested array of
 * reward entries. Initialize loads the rows once and enables GetInstance, and AddInstance can add
 * rows later. TransitionToExternalMode points GetInstance at a hook supplied by the caller,
 * optionally dumps the loaded rows, and clears the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Mono.Data.Sqlite;
using System;

namespace GDSKit
{
  public sealed class first_recharge
  {
    public string first_recharge_id;
    public string internal_id;
    public composed_first_recharge_reward_content[] first_recharge_reward_content;
        
    #region Composed fields
    public class composed_first_recharge_reward_content
    {
      public int reward_type;
      public string reward_name;
      public int item_quantity;
    }
    #endregion
        
    #region Auto generated codes : ctor
    #endregion
    #region Auto generated codes : GDS parser
    /// <summary>
    /// Keys are compared with the default string comparer, so they are case-sensitive and must
    /// match the stored id exactly.
    /// </summary>
    private static Dictionary<string, first_recharge> _dict_ = new Dictionary<string, first_recharge>();
    private static bool _isInited_ = false;
    public static void Initialize(List<string[]> data)
    {
      if (_isInited_)
        return;
      foreach (var objArr in data)
      {
        var obj = CreateInstance(objArr);
        var keyStr = obj.GetKeyInDict();
        // A repeated first_recharge_id makes Add throw and stops the load with _isInited_ still
        // false.
        _dict_.Add(keyStr, obj);
      }
      _isInited_ = true;
    }
    
    private static first_recharge CreateInstance(string[] objArr)
    {
      var obj = new first_recharge();
      // Cells 0 and 1 are both interned strings. Only cell 0 becomes the key, so internal_id may
      // repeat across rows.
      obj.first_recharge_id = string.Intern(CSVParser.GetAsString(objArr[0]));
      obj.internal_id = string.Intern(CSVParser.GetAsString(objArr[1]));
      {
        // Cell 2 is a list of reward entries, each read as three cells: type, name, quantity.
        var structArr = CSVParser.GetAsStructArray(objArr[2]);
        obj.first_recharge_reward_content = new composed_first_recharge_reward_content[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_first_recharge_reward_content();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.reward_type = CSVParser.GetAsInt(objArr2[0]);
          structObj.reward_name = string.Intern(CSVParser.GetAsString(objArr2[1]));
          structObj.item_quantity = CSVParser.GetAsInt(objArr2[2]);
          obj.first_recharge_reward_content[structArrCnt] = structObj;
        }
      }
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      // On a string, ToString returns that same string, so the key is the id unchanged.
      return first_recharge_id.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool first_rechargeFilter(first_recharge obj);
    public static List<first_recharge> Find(first_rechargeFilter filter)
    {
      // Thrown because the rows now sit behind the hook, which takes a type and a key and cannot
      // be enumerated.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<first_recharge>();
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    public static bool HasInstance(string first_recharge_id)
    {
      
      // A null id throws NullReferenceException here, as it does in GetInstance.
      var keyStr = first_recharge_id.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    public static void AddInstance(first_recharge obj)
    {
      
      var keyStr = obj.GetKeyInDict();
      // Duplicates are logged and ignored, leaving the first stored row in place.
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为first_recharge的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    public static first_recharge GetInstance(string first_recharge_id)
    {
      // Returns null before Initialize has run. After that, a local miss throws an exception
      // naming the key.
      if (!_isInited_)
        return null;
      
      var keyStr = first_recharge_id.ToString();
      
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(first_recharge), keyStr) as first_recharge;
      
      first_recharge retObj = null;
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为first_recharge的GDS文件中没有发现key : " + keyStr);
      
      return retObj;
    }
    #endregion
    #region Auto generated codes : DataAccess Layer external hook
    
    private static Func<System.Type, string, System.Object> _externalDataSource_ = null;
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object>> externalDumper)
    {
      _externalDataSource_ = externalHook;
      if (doDump)
      {
        // The two lists are built in one pass, so index i of one matches index i of the other.
        // externalDumper is called only when doDump is true.
        var keyList = new List<string>();
        var valueList = new List<System.Object>();
        foreach (var k_v in _dict_)
        {
          keyList.Add(k_v.Key);
          valueList.Add(k_v.Value);
        }
        externalDumper(typeof(first_recharge), keyList, valueList);
      }
      // Clearing after the dump means the dumper receives the full table before the rows are
      // released here.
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
