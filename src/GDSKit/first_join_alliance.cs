/*
 * Loads one configuration table into a static dictionary keyed by the decimal string of
 * first_join_alliance_reward_id. Each row arrives as an array of string cells and becomes one
 * instance holding a nested array of reward entries. Initialize loads the rows once, and
 * GetInstance returns nothing until it has run. Lookups rebuild the key from the id argument in
 * the same format GetKeyInDict uses. TransitionToExternalMode switches GetInstance to a hook
 * supplied by the caller, can first pass the loaded rows to a dumper, and then empties the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Mono.Data.Sqlite;
using System;

namespace GDSKit
{
  public sealed class first_join_alliance
  {
    public int first_join_alliance_reward_id;
    public composed_join_alliance_reward_content[] join_alliance_reward_content;
        
    #region Composed fields
    public class composed_join_alliance_reward_content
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
    /// Shared by all lookups of this type; id 7 is stored under the key "7".
    /// </summary>
    private static Dictionary<string, first_join_alliance> _dict_ = new Dictionary<string, first_join_alliance>();
    /// <summary>
    /// Becomes true only after every row has loaded. While it is false, GetInstance returns null;
    /// once it is true, later Initialize calls do nothing.
    /// </summary>
    private static bool _isInited_ = false;
    public static void Initialize(List<string[]> data)
    {
      if (_isInited_)
        return;
      foreach (var objArr in data)
      {
        var obj = CreateInstance(objArr);
        var keyStr = obj.GetKeyInDict();
        // Dictionary.Add throws ArgumentException on a repeated key, so two rows with the same id
        // abort the load instead of being skipped as AddInstance would skip them.
        _dict_.Add(keyStr, obj);
      }
      _isInited_ = true;
    }
    
    private static first_join_alliance CreateInstance(string[] objArr)
    {
      var obj = new first_join_alliance();
      obj.first_join_alliance_reward_id = CSVParser.GetAsInt(objArr[0]);
      {
        // Cell 1 holds the reward list. The array gets one slot per entry, and each entry is split
        // again into cells read by position: type, name, quantity.
        var structArr = CSVParser.GetAsStructArray(objArr[1]);
        obj.join_alliance_reward_content = new composed_join_alliance_reward_content[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_join_alliance_reward_content();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.reward_type = CSVParser.GetAsInt(objArr2[0]);
          // Interning lets rows with the same reward name share one string instance.
          structObj.reward_name = string.Intern(CSVParser.GetAsString(objArr2[1]));
          structObj.item_quantity = CSVParser.GetAsInt(objArr2[2]);
          obj.join_alliance_reward_content[structArrCnt] = structObj;
        }
      }
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      return first_join_alliance_reward_id.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool first_join_allianceFilter(first_join_alliance obj);
    public static List<first_join_alliance> Find(first_join_allianceFilter filter)
    {
      // Filtering reads only the local dictionary, which TransitionToExternalMode has emptied, so
      // it refuses to run in external mode.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<first_join_alliance>();
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    public static bool HasInstance(int first_join_alliance_reward_id)
    {
      
      var keyStr = first_join_alliance_reward_id.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    /// <summary>
    /// Adds a row at runtime without checking _isInited_. A repeated key only logs a warning and
    /// keeps the stored row. A row added before Initialize makes Initialize throw if the table
    /// holds the same id.
    /// </summary>
    public static void AddInstance(first_join_alliance obj)
    {
      
      var keyStr = obj.GetKeyInDict();
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为first_join_alliance的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    /// <summary>
    /// In external mode the hook's result is cast with as, so a miss or a wrong type comes back as
    /// null. A local miss throws instead.
    /// </summary>
    public static first_join_alliance GetInstance(int first_join_alliance_reward_id)
    {
      if (!_isInited_)
        return null;
      
      var keyStr = first_join_alliance_reward_id.ToString();
      
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(first_join_alliance), keyStr) as first_join_alliance;
      
      first_join_alliance retObj = null;
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为first_join_alliance的GDS文件中没有发现key : " + keyStr);
      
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
        // keyList and valueList are filled in step, so index i of one belongs to index i of the
        // other.
        var keyList = new List<string>();
        var valueList = new List<System.Object>();
        foreach (var k_v in _dict_)
        {
          keyList.Add(k_v.Key);
          valueList.Add(k_v.Value);
        }
        externalDumper(typeof(first_join_alliance), keyList, valueList);
      }
      // The local rows are dropped whether or not doDump was set. Afterwards HasInstance and
      // GetCount see only rows added later through AddInstance.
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
