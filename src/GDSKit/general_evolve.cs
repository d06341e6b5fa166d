/*
 * Loads the general evolution table, whose rows are identified by the pair of
 * generl_revolution_level and general_quality rather than by one column. The pair is joined into
 * one string key such as "3^5". GetKeyInDict, HasInstance and GetInstance each build this key the
 * same way, so changing the format in only one place breaks lookups. Initialize parses each row
 * once through CreateInstance, and GetInstance needs it to have run. TransitionToExternalMode
 * later routes lookups to a hook and clears the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Mono.Data.Sqlite;
using System;

namespace GDSKit
{
  public sealed class general_evolve
  {
    /// <summary>
    /// First half of the key.
    /// </summary>
    public int generl_revolution_level;
    /// <summary>
    /// Second half of the key.
    /// </summary>
    public int general_quality;
    public int generl_revolution_need_gowth_level;
    public int increase_attack;
    public int increase_defense;
    public int increase_life;
    public int increase_leadership;
    public int increase_growrate;
    /// <summary>
    /// Entries of cell 8, each an item name and a quantity.
    /// </summary>
    public composed_generl_revolution_item_need[] generl_revolution_item_need;
    public int general_revolution_fragment_need;
        
    #region Composed fields
    public class composed_generl_revolution_item_need
    {
      public string item_name;
      public int item_quantity;
    }
    #endregion
        
    #region Auto generated codes : ctor
    #endregion
    #region Auto generated codes : GDS parser
    private static Dictionary<string, general_evolve> _dict_ = new Dictionary<string, general_evolve>();
    private static bool _isInited_ = false;
    public static void Initialize(List<string[]> data)
    {
      if (_isInited_)
        return;
      foreach (var objArr in data)
      {
        var obj = CreateInstance(objArr);
        var keyStr = obj.GetKeyInDict();
        // Two rows with the same level and quality produce the same key, so Add throws and the
        // load stops.
        _dict_.Add(keyStr, obj);
      }
      _isInited_ = true;
    }
    
    private static general_evolve CreateInstance(string[] objArr)
    {
      var obj = new general_evolve();
      // Cells 0 to 7 are ints in field order; cell 8 is the item list and cell 9 the fragment
      // count.
      obj.generl_revolution_level = CSVParser.GetAsInt(objArr[0]);
      obj.general_quality = CSVParser.GetAsInt(objArr[1]);
      obj.generl_revolution_need_gowth_level = CSVParser.GetAsInt(objArr[2]);
      obj.increase_attack = CSVParser.GetAsInt(objArr[3]);
      obj.increase_defense = CSVParser.GetAsInt(objArr[4]);
      obj.increase_life = CSVParser.GetAsInt(objArr[5]);
      obj.increase_leadership = CSVParser.GetAsInt(objArr[6]);
      obj.increase_growrate = CSVParser.GetAsInt(objArr[7]);
      {
        // The array is sized to the entry count, and each entry is read as a name cell followed by
        // a quantity cell.
        var structArr = CSVParser.GetAsStructArray(objArr[8]);
        obj.generl_revolution_item_need = new composed_generl_revolution_item_need[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_generl_revolution_item_need();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.item_name = string.Intern(CSVParser.GetAsString(objArr2[0]));
          structObj.item_quantity = CSVParser.GetAsInt(objArr2[1]);
          obj.generl_revolution_item_need[structArrCnt] = structObj;
        }
      }
      obj.general_revolution_fragment_need = CSVParser.GetAsInt(objArr[9]);
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      // The "^" separator keeps pairs apart. Without it, level 3 with quality 51 and level 35 with
      // quality 1 would both give "351"; with it they give "3^51" and "35^1".
      return generl_revolution_level.ToString()
        + "^" + general_quality.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool general_evolveFilter(general_evolve obj);
    public static List<general_evolve> Find(general_evolveFilter filter)
    {
      // Unavailable in external mode, where the dictionary has been cleared.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<general_evolve>();
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    public static bool HasInstance(int generl_revolution_level
      , int general_quality)
    {
      
      // Must match GetKeyInDict exactly, separator included.
      var keyStr = generl_revolution_level.ToString()
        + "^" + general_quality.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    public static void AddInstance(general_evolve obj)
    {
      
      var keyStr = obj.GetKeyInDict();
      // A duplicate pair is warned about and skipped; the stored row stays.
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为general_evolve的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    public static general_evolve GetInstance(int generl_revolution_level
      , int general_quality)
    {
      // Returns null before Initialize has finished.
      if (!_isInited_)
        return null;
      
      var keyStr = generl_revolution_level.ToString()
        + "^" + general_quality.ToString();
      
      // The hook receives the joined key string, such as "3^5", not the two ints. The as cast
      // yields null for a missing or mistyped result.
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(general_evolve), keyStr) as general_evolve;
      
      general_evolve retObj = null;
      // A pair absent from the table throws, with the joined key in the message.
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为general_evolve的GDS文件中没有发现key : " + keyStr);
      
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
        // The dumped keys are the joined strings, listed in the same order as their values.
        var keyList = new List<string>();
        var valueList = new List<System.Object>();
        foreach (var k_v in _dict_)
        {
          keyList.Add(k_v.Key);
          valueList.Add(k_v.Value);
        }
        externalDumper(typeof(general_evolve), keyList, valueList);
      }
      // Cleared regardless of doDump. Local counts and checks then see only rows added later
      // through AddInstance.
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
