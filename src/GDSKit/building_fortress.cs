/*
 * Loads a two-column integer table, keyed by fortress_lv, into a static dictionary once and serves
 * lookups from it. Initialize turns each string row into an object via CreateInstance and files it
 * under the level's string form. GetInstance, HasInstance, Find and GetCount read the same
 * dictionary. A later call to TransitionToExternalMode moves lookups to a caller-supplied
 * callback, optionally passing the loaded rows to a dumper first, and then clears the dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_fortress
{ 
    
	//6。战斗-要塞 
public int fortress_lv; 
	//可接收帮助时间 
public int receive_help_time; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_fortressFilter(building_fortress obj);
    
	
    private static Dictionary<string, building_fortress> _dict_ = new Dictionary<string, building_fortress>();

    /// <summary>
    /// Set only after every row has been added; while it is false, GetInstance returns null.
    /// </summary>
    private static bool _isInited_ = false;

    public static void Initialize(List<string[]> data)
    {
        // A second call is ignored, even with different data.
        if (_isInited_)
        {
            return;
        }
        foreach (string[] item in data)
        {
            building_fortress obj = CreateInstance(item);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    /// <summary>
    /// Column 0 becomes the level and column 1 receive_help_time. Extra columns are ignored;
    /// missing ones throw IndexOutOfRangeException.
    /// </summary>
    private static building_fortress CreateInstance(string[] objArr)
    {
        return new building_fortress()
        {
	            fortress_lv = CSVParser.GetAsInt(objArr[0]),
	            receive_help_time = CSVParser.GetAsInt(objArr[1]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return fortress_lv.ToString(); 
    }

    public static List<building_fortress> Find(building_fortressFilter  filter)
    {
        // Once the callback is installed the local rows are gone, and this throws
        // NotImplementedException instead of searching.
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_fortress> result = new List<building_fortress>();
        foreach (KeyValuePair<string, building_fortress> item in _dict_)
        {
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    /// <summary>
    /// Checks the local dictionary only, so after the switch to external mode it is false for every
    /// level.
    /// </summary>
    public static bool HasInstance(int fortress_lv)
    {
        string key = fortress_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    public static void AddInstance(building_fortress obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_fortress的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_fortress GetInstance(int fortress_lv)
    {
		// Checked before the external callback, so Initialize must run even when data comes from
		// outside.
		if(!_isInited_)
		{
			return null;
		}
        string key = fortress_lv.ToString();
        if(_externalDataSource_ != null)
        {
            return _externalDataSource_(typeof(building_fortress), key) as building_fortress;
        }   
        building_fortress result = null;
        // A missing level throws rather than returning null, unlike the uninitialized case.
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_fortress的GDS文件中没有发现key : " + key);
        }
        return result;
    }
    
    private static Func<System.Type, string, System.Object> _externalDataSource_;
    
    /// <summary>
    /// 由外部导入驱动，改变数据源
    /// </summary>
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object> > externalDumper)
    {
        // Installed before the dump and clear, so every later read goes to this callback.
        _externalDataSource_ = externalHook;
        if (doDump)
        {
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            foreach (KeyValuePair<string, building_fortress> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_fortress), keyStrList, valueStrList);
            
        }
        _dict_.Clear();
    }
    
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
