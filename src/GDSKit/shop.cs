/*
 * Keeps the rows of a four-column table in a static dictionary keyed by item_name: a string key
 * followed by three integer columns. Initialize parses each string array through CreateInstance
 * and fills the dictionary on its first call only. GetInstance returns null before that.
 * Afterwards it reads the dictionary, or asks the external hook once TransitionToExternalMode has
 * set one. That call can pass every key and object to a dumper, then always clears the dictionary,
 * so Find throws from then on and HasInstance and GetCount reflect only entries that AddInstance
 * adds later.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GDSKit
{
  public sealed class shop
  {
    public string item_name;
    public int default_price;
    public int off_price;
    public int is_hot;
        
    #region Auto generated codes : ctor
    #endregion
    #region Auto generated codes : GDS parser
    /// <summary>
    /// A repeated item_name among Initialize's rows makes Dictionary.Add throw ArgumentException.
    /// AddInstance instead logs a warning and skips it.
    /// </summary>
    private static Dictionary<string, shop> _dict_ = new Dictionary<string, shop>();
    /// <summary>
    /// Becomes true only once every row is in, so an exception part way leaves it false.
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
        _dict_.Add(keyStr, obj);
      }
      _isInited_ = true;
    }
    
    private static shop CreateInstance(string[] objArr)
    {
      var obj = new shop();
      // Only the key column is interned, so equal names share one string instance.
      obj.item_name = string.Intern(CSVParser.GetAsString(objArr[0]));
      // Columns 1 to 3 go through CSVParser.GetAsInt in this order, so every row needs at least
      // four entries.
      obj.default_price = CSVParser.GetAsInt(objArr[1]);
      obj.off_price = CSVParser.GetAsInt(objArr[2]);
      obj.is_hot = CSVParser.GetAsInt(objArr[3]);
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      return item_name.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool shopFilter(shop obj);
    public static List<shop> Find(shopFilter filter)
    {
      // The dictionary was cleared on the switch, and the hook cannot enumerate.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<shop>();
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    /// <summary>
    /// Does not consult the hook or require Initialize. A null name throws NullReferenceException
    /// at ToString.
    /// </summary>
    public static bool HasInstance(string item_name)
    {
      
      var keyStr = item_name.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    /// <summary>
    /// Entries added before Initialize collide with rows of the same key there.
    /// </summary>
    public static void AddInstance(shop obj)
    {
      
      var keyStr = obj.GetKeyInDict();
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为shop的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    /// <summary>
    /// A missing key throws here, while the hook path hands back null for an unknown or wrongly
    /// typed result because of the as cast.
    /// </summary>
    public static shop GetInstance(string item_name)
    {
      if (!_isInited_)
        return null;
      
      var keyStr = item_name.ToString();
      
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(shop), keyStr) as shop;
      
      shop retObj = null;
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为shop的GDS文件中没有发现key : " + keyStr);
      
      return retObj;
    }
    #endregion
    #region Auto generated codes : DataAccess Layer external hook
    
    private static Func<System.Type, string, System.Object> _externalDataSource_ = null;
    /// <summary>
    /// The hook is set before dumping, and the dumper receives keys and values in matching order.
    /// _isInited_ is not touched.
    /// </summary>
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object>> externalDumper)
    {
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
        externalDumper(typeof(shop), keyList, valueList);
      }
      _dict_.Clear();
    }
    #endregion
    #region Auto generated codes : Count Entry
    /// <summary>
    /// Counts only the local dictionary, so it is 0 right after the switch.
    /// </summary>
    public static int GetCount()
    {
      
      return _dict_.Count;
    }    
    #endregion
  }        
}
