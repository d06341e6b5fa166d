/*
 * Loads the general combination table into a static dictionary keyed by the decimal string of
 * general_combo_id. Each row gives a name, a list of condition strings, an icon string and an
 * array of effect conditions. All strings are interned, so repeated text shares one instance.
 * Initialize fills the dictionary once and enables GetInstance. TransitionToExternalMode moves
 * lookups to a hook supplied by the caller and clears the local rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Mono.Data.Sqlite;
using System;

namespace GDSKit
{
  public sealed class general_combo
  {
    public int general_combo_id;
    public string general_composition_name;
    /// <summary>
    /// Filled by CreateInstance from cell 2. It is non-null from construction, so it can be
    /// iterated without a null check.
    /// </summary>
    public List<string> composition_general_condition = new List<string>();
    public string general_composition_icon;
    public composed_composition_effect_condition[] composition_effect_condition;
        
    #region Composed fields
    /// <summary>
    /// One entry of cell 4, read as three cells: two ints, condition_type and condition_need, then
    /// the condition_effect string.
    /// </summary>
    public class composed_composition_effect_condition
    {
      public int condition_type;
      public int condition_need;
      public string condition_effect;
    }
    #endregion
        
    #region Auto generated codes : ctor
    #endregion
    #region Auto generated codes : GDS parser
    private static Dictionary<string, general_combo> _dict_ = new Dictionary<string, general_combo>();
    private static bool _isInited_ = false;
    public static void Initialize(List<string[]> data)
    {
      if (_isInited_)
        return;
      foreach (var objArr in data)
      {
        var obj = CreateInstance(objArr);
        var keyStr = obj.GetKeyInDict();
        // A repeated id makes Add throw and leaves _isInited_ false.
        _dict_.Add(keyStr, obj);
      }
      _isInited_ = true;
    }
    
    private static general_combo CreateInstance(string[] objArr)
    {
      var obj = new general_combo();
      obj.general_combo_id = CSVParser.GetAsInt(objArr[0]);
      obj.general_composition_name = string.Intern(CSVParser.GetAsString(objArr[1]));
      {
        // Each value of cell 2 is read as a string, interned, and appended in cell order.
        var metaArr = CSVParser.GetAsMetaArray(objArr[2]);
        foreach (var meta in metaArr)
        {
          obj.composition_general_condition.Add(string.Intern(CSVParser.GetAsString(meta)));
        }
      }
      // Cell 3, interned like the other string cells.
      obj.general_composition_icon =string.Intern( CSVParser.GetAsString(objArr[3]));
      {
        // The array length equals the number of entries in cell 4, and the loop fills every slot.
        var structArr = CSVParser.GetAsStructArray(objArr[4]);
        obj.composition_effect_condition = new composed_composition_effect_condition[structArr.Length];
        for (var structArrCnt = 0; structArrCnt < structArr.Length; structArrCnt++)
        {
          var structObj = new composed_composition_effect_condition();
          var objArr2 = CSVParser.GetAsMetaArray(structArr[structArrCnt]);
          structObj.condition_type = CSVParser.GetAsInt(objArr2[0]);
          structObj.condition_need = CSVParser.GetAsInt(objArr2[1]);
          structObj.condition_effect = string.Intern(CSVParser.GetAsString(objArr2[2]));
          obj.composition_effect_condition[structArrCnt] = structObj;
        }
      }
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      // Id 305 becomes the key "305"; HasInstance and GetInstance build their keys the same way.
      return general_combo_id.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool general_comboFilter(general_combo obj);
    public static List<general_combo> Find(general_comboFilter filter)
    {
      // Refused once lookups go through the hook, because the dictionary no longer holds the rows.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<general_combo>();
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    public static bool HasInstance(int general_combo_id)
    {
      
      var keyStr = general_combo_id.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    public static void AddInstance(general_combo obj)
    {
      
      var keyStr = obj.GetKeyInDict();
      // A duplicate id only logs a warning; the row already stored stays.
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为general_combo的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    public static general_combo GetInstance(int general_combo_id)
    {
      // Returns null until Initialize finishes, so callers must treat null as "not loaded yet".
      if (!_isInited_)
        return null;
      
      var keyStr = general_combo_id.ToString();
      
      // The as cast yields null when the hook returns null or an object of another type.
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(general_combo), keyStr) as general_combo;
      
      general_combo retObj = null;
      // In local mode a missing id throws rather than returning null.
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为general_combo的GDS文件中没有发现key : " + keyStr);
      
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
        // Keys and values are gathered in the same pass, so equal indexes match.
        var keyList = new List<string>();
        var valueList = new List<System.Object>();
        foreach (var k_v in _dict_)
        {
          keyList.Add(k_v.Key);
          valueList.Add(k_v.Value);
        }
        externalDumper(typeof(general_combo), keyList, valueList);
      }
      // Cleared even when doDump is false, which discards the rows without passing them on.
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
