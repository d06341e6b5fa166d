/*
 * Keeps one table of integer rows in a static dictionary keyed by the string form of farm_lv,
 * filled once by Initialize from pre-split CSV rows through CreateInstance. GetInstance,
 * HasInstance, Find and GetCount then read that dictionary. TransitionToExternalMode installs a
 * lookup callback, can hand the loaded rows to a dumper, and empties the dictionary. After that,
 * GetInstance asks the callback and Find throws. GetInstance returns null until Initialize has
 * finished, in either mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_farm
{ 
    
	//5_农场_食物 
public int farm_lv; 
	//产出速率 
public int food_rate; 
	//采集值上限 
public int food_collectlimit; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_farmFilter(building_farm obj);
    
	
    /// <summary>
    /// Level 3 is stored under "3", so a level can appear only once.
    /// </summary>
    private static Dictionary<string, building_farm> _dict_ = new Dictionary<string, building_farm>();

    private static bool _isInited_ = false;

    public static void Initialize(List<string[]> data)
    {
        if (_isInited_)
        {
            return;
        }
        foreach (string[] item in data)
        {
            building_farm obj = CreateInstance(item);
            string key = obj.GetKeyInDict();
            // Dictionary.Add throws on a repeated level, leaving earlier rows stored and the flag
            // below still false.
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    /// <summary>
    /// Columns are read by position: 0 level, 1 food_rate, 2 food_collectlimit. A row with fewer
    /// than three entries throws IndexOutOfRangeException.
    /// </summary>
    private static building_farm CreateInstance(string[] objArr)
    {
        return new building_farm()
        {
	            farm_lv = CSVParser.GetAsInt(objArr[0]),
	            food_rate = CSVParser.GetAsInt(objArr[1]),
	            food_collectlimit = CSVParser.GetAsInt(objArr[2]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return farm_lv.ToString(); 
    }

    /// <summary>
    /// Collects every stored row the filter accepts, in dictionary enumeration order; an empty
    /// table yields an empty list.
    /// </summary>
    public static List<building_farm> Find(building_farmFilter  filter)
    {
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_farm> result = new List<building_farm>();
        foreach (KeyValuePair<string, building_farm> item in _dict_)
        {
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    public static bool HasInstance(int farm_lv)
    {
        string key = farm_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// A duplicate level keeps the first row and only logs a warning; no initialized check is made
    /// here.
    /// </summary>
    public static void AddInstance(building_farm obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_farm的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_farm GetInstance(int farm_lv)
    {
		if(!_isInited_)
		{
			return null;
		}
        string key = farm_lv.ToString();
        if(_externalDataSource_ != null)
        {
            // The result is cast with as, so an object of another type comes back as null.
            return _externalDataSource_(typeof(building_farm), key) as building_farm;
        }   
        building_farm result = null;
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_farm的GDS文件中没有发现key : " + key);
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
            foreach (KeyValuePair<string, building_farm> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_farm), keyStrList, valueStrList);
            
        }
        // Runs whether or not rows were dumped; the initialized flag is left as it was.
        _dict_.Clear();
    }
    
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
