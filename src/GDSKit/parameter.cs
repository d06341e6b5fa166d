/*
 * Keeps the rows of a two-column name/value table in a static dictionary keyed by parameter_name.
 * Initialize builds one object per string array through CreateInstance and fills the dictionary
 * once. GetInstance returns null until Initialize has run. After that it reads the local
 * dictionary, or the external hook once TransitionToExternalMode has set one. That call can first
 * hand every entry to a dumper, and it always empties the dictionary, so in external mode Find
 * throws and HasInstance and GetCount only see entries AddInstance adds afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GDSKit
{
  public sealed class parameter
  {
    public string parameter_name;
    public string parameter_value;
        
    #region Auto generated codes : ctor
    #endregion
    #region Auto generated codes : GDS parser
    /// <summary>
    /// Keys come from GetKeyInDict. Dictionary.Add in Initialize throws ArgumentException on a
    /// repeated name, while AddInstance logs and keeps the first entry.
    /// </summary>
    private static Dictionary<string, parameter> _dict_ = new Dictionary<string, parameter>();
    /// <summary>
    /// Set only after the whole loop has run, so a row that throws leaves it false.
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
    
    private static parameter CreateInstance(string[] objArr)
    {
      var obj = new parameter();
      // Column 0 is the key. Interning makes equal names share one string instance.
      obj.parameter_name = string.Intern(CSVParser.GetAsString(objArr[0]));
      obj.parameter_value = CSVParser.GetAsString(objArr[1]);
      return obj;
    }
    #endregion
    #region Auto generated codes : GDS Dictionary functions
    private string GetKeyInDict()
    {
      
      return parameter_name.ToString();
    }
    #endregion

    #region Auto generated codes : GDS Find functions
    public delegate bool parameterFilter(parameter obj);
    public static List<parameter> Find(parameterFilter filter)
    {
      // TransitionToExternalMode has emptied the dictionary by now, and the hook only answers
      // single keys.
      if (_externalDataSource_ != null)
        throw new NotImplementedException();
      
      var ret = new List<parameter>();
      // Results keep the dictionary's enumeration order. An empty dictionary or a filter matching
      // nothing gives an empty list.
      foreach (var k_v in _dict_)
      {
        if (filter(k_v.Value))
          ret.Add(k_v.Value);
      }
      
      return ret;
    }
    /// <summary>
    /// Reads only the local dictionary: it ignores the external hook and does not need Initialize.
    /// A null name throws at ToString.
    /// </summary>
    public static bool HasInstance(string parameter_name)
    {
      
      var keyStr = parameter_name.ToString();
      return _dict_.ContainsKey(keyStr);
    }
    
    /// <summary>
    /// An entry added before Initialize makes Initialize throw if a row has the same key.
    /// </summary>
    public static void AddInstance(parameter obj)
    {
      
      var keyStr = obj.GetKeyInDict();
      if (_dict_.ContainsKey(keyStr))
      {
        UnityEngine.Debug.LogWarning("在名为parameter的GDS文件中已经存在: " + keyStr);
        return;
      }
      _dict_.Add(keyStr, obj);
    }
    /// <summary>
    /// Checks run in this order: not initialised gives null, then the hook (an object of another
    /// type becomes null through as), then the local lookup, which throws for a missing key.
    /// </summary>
    public static parameter GetInstance(string parameter_name)
    {
      if (!_isInited_)
        return null;
      
      var keyStr = parameter_name.ToString();
      
      if (_externalDataSource_ != null)
        return _externalDataSource_(typeof(parameter), keyStr) as parameter;
      
      parameter retObj = null;
      if (!_dict_.TryGetValue(keyStr, out retObj))
        throw new Exception("在名为parameter的GDS文件中没有发现key : " + keyStr);
      
      return retObj;
    }
    #endregion
    #region Auto generated codes : DataAccess Layer external hook
    
    private static Func<System.Type, string, System.Object> _externalDataSource_ = null;
    /// <summary>
    /// _isInited_ is left as it is, so GetInstance still returns null unless Initialize ran
    /// earlier. When dumped, the two lists are parallel: index i of each holds the same entry.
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
        externalDumper(typeof(parameter), keyList, valueList);
      }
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
