/*
 * Provides lookups by mass_lv into a two-column integer table stored in a static dictionary under
 * each level's text. Initialize loads it once from string rows through CreateInstance; until then
 * GetInstance returns null. GetInstance throws for a level missing from the table, HasInstance
 * tests membership, Find filters with a predicate, and GetCount reports size.
 * TransitionToExternalMode hands lookups to a callback and empties the table, optionally dumping
 * it first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_mass_center
{ 
    
	//2_集结中心_集结 
public int mass_lv; 
	//可集结兵力数量 
public int mass_squad_quantity; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_mass_centerFilter(building_mass_center obj);
    
	
    /// <summary>
    /// Emptied only by TransitionToExternalMode; nothing removes single rows.
    /// </summary>
    private static Dictionary<string, building_mass_center> _dict_ = new Dictionary<string, building_mass_center>();

    private static bool _isInited_ = false;

    public static void Initialize(List<string[]> data)
    {
        if (_isInited_)
        {
            return;
        }
        // Rows are added in list order; an empty list still marks the table loaded with zero rows.
        foreach (string[] item in data)
        {
            building_mass_center obj = CreateInstance(item);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    private static building_mass_center CreateInstance(string[] objArr)
    {
        // Column 0 mass_lv, column 1 mass_squad_quantity.
        return new building_mass_center()
        {
	            mass_lv = CSVParser.GetAsInt(objArr[0]),
	            mass_squad_quantity = CSVParser.GetAsInt(objArr[1]),
	        };
    }
	
    /// <summary>
    /// Both Initialize and AddInstance file objects under this value.
    /// </summary>
    private string GetKeyInDict()
    {
        return mass_lv.ToString(); 
    }

    public static List<building_mass_center> Find(building_mass_centerFilter  filter)
    {
        // After the switch the rows live behind the callback, so no local search is done.
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_mass_center> result = new List<building_mass_center>();
        foreach (KeyValuePair<string, building_mass_center> item in _dict_)
        {
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    public static bool HasInstance(int mass_lv)
    {
        string key = mass_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// Can add rows before or after Initialize. A row added first collides with the same level in
    /// Initialize's data.
    /// </summary>
    public static void AddInstance(building_mass_center obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_mass_center的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_mass_center GetInstance(int mass_lv)
    {
		if(!_isInited_)
		{
			return null;
		}
        string key = mass_lv.ToString();
        if(_externalDataSource_ != null)
        {
            // The callback receives this type and the level text, e.g. "2".
            return _externalDataSource_(typeof(building_mass_center), key) as building_mass_center;
        }   
        building_mass_center result = null;
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_mass_center的GDS文件中没有发现key : " + key);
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
        // The dumper is only called here, so with doDump false it may be null.
        if (doDump)
        {
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            foreach (KeyValuePair<string, building_mass_center> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_mass_center), keyStrList, valueStrList);
            
        }
        _dict_.Clear();
    }
    
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
