/*
 * Loads a level table of wood_rate and wood_collectlimit values once into a static dictionary
 * keyed by the text of loggingcamp_lv. Initialize parses rows through CreateInstance. GetInstance,
 * HasInstance, Find and GetCount then read the table, and AddInstance can extend it.
 * TransitionToExternalMode reroutes GetInstance to a callback and clears the table, optionally
 * dumping it first. Initialize must run before GetInstance returns anything, in both modes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_loggingcamp
{ 
    
	//5_伐木场_木材 
public int loggingcamp_lv; 
	//产出速率 
public int wood_rate; 
	//采集值上限 
public int wood_collectlimit; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_loggingcampFilter(building_loggingcamp obj);
    
	
    private static Dictionary<string, building_loggingcamp> _dict_ = new Dictionary<string, building_loggingcamp>();

    /// <summary>
    /// Guards Initialize and GetInstance, and stays true after the switch to external mode.
    /// </summary>
    private static bool _isInited_ = false;

    public static void Initialize(List<string[]> data)
    {
        if (_isInited_)
        {
            return;
        }
        foreach (string[] item in data)
        {
            building_loggingcamp obj = CreateInstance(item);
            string key = obj.GetKeyInDict();
            // A repeated level in data throws ArgumentException here and aborts the load.
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    private static building_loggingcamp CreateInstance(string[] objArr)
    {
        // Values at indexes 0, 1 and 2 become level, rate and limit; entries past index 2 are
        // never read.
        return new building_loggingcamp()
        {
	            loggingcamp_lv = CSVParser.GetAsInt(objArr[0]),
	            wood_rate = CSVParser.GetAsInt(objArr[1]),
	            wood_collectlimit = CSVParser.GetAsInt(objArr[2]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return loggingcamp_lv.ToString(); 
    }

    /// <summary>
    /// Throws NotImplementedException once a callback is set; otherwise scans every local row.
    /// </summary>
    public static List<building_loggingcamp> Find(building_loggingcampFilter  filter)
    {
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_loggingcamp> result = new List<building_loggingcamp>();
        foreach (KeyValuePair<string, building_loggingcamp> item in _dict_)
        {
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    public static bool HasInstance(int loggingcamp_lv)
    {
        // Uses the same conversion as the stored keys, so level 7 checks "7".
        string key = loggingcamp_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    public static void AddInstance(building_loggingcamp obj)
    {
        // Keyed by the object's own level, so the caller sets loggingcamp_lv before adding.
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_loggingcamp的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_loggingcamp GetInstance(int loggingcamp_lv)
    {
		// Returns null rather than throwing, unlike a miss after initialization.
		if(!_isInited_)
		{
			return null;
		}
        string key = loggingcamp_lv.ToString();
        if(_externalDataSource_ != null)
        {
            return _externalDataSource_(typeof(building_loggingcamp), key) as building_loggingcamp;
        }   
        building_loggingcamp result = null;
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_loggingcamp的GDS文件中没有发现key : " + key);
        }
        return result;
    }
    
    private static Func<System.Type, string, System.Object> _externalDataSource_;
    
    /// <summary>
    /// 由外部导入驱动，改变数据源
    /// </summary>
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object> > externalDumper)
    {
        _externalDataSource_ = externalHook;
        if (doDump)
        {
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            // Collected in dictionary enumeration order, with both lists kept aligned by index.
            foreach (KeyValuePair<string, building_loggingcamp> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_loggingcamp), keyStrList, valueStrList);
            
        }
        _dict_.Clear();
    }
    
    /// <summary>
    /// Reports only what is in the local dictionary.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
