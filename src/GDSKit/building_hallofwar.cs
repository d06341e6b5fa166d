/*
 * Provides level-keyed access to a three-column integer table held in a static dictionary.
 * Initialize runs once, building each object with CreateInstance and storing it under hallofwar_lv
 * as a string; a repeated level in the input makes it throw. Reads go through GetInstance by
 * level, HasInstance, Find with a predicate, or GetCount. After TransitionToExternalMode the
 * dictionary is empty and GetInstance forwards every level to the installed callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_hallofwar
{ 
    
	//3_战争殿堂_战争 
public int hallofwar_lv; 
	//可派遣部队数量 
public int squad_count; 
	//体力值上限 
public int stamina_limit; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_hallofwarFilter(building_hallofwar obj);
    
	
    private static Dictionary<string, building_hallofwar> _dict_ = new Dictionary<string, building_hallofwar>();

    private static bool _isInited_ = false;

    public static void Initialize(List<string[]> data)
    {
        if (_isInited_)
        {
            return;
        }
        foreach (string[] item in data)
        {
            building_hallofwar obj = CreateInstance(item);
            // Uses the same key format that HasInstance and GetInstance build from their level
            // argument, so lookups match stored rows.
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    /// <summary>
    /// Positions: 0 hallofwar_lv, 1 squad_count, 2 stamina_limit. Parsing of each cell is left to
    /// CSVParser.GetAsInt.
    /// </summary>
    private static building_hallofwar CreateInstance(string[] objArr)
    {
        return new building_hallofwar()
        {
	            hallofwar_lv = CSVParser.GetAsInt(objArr[0]),
	            squad_count = CSVParser.GetAsInt(objArr[1]),
	            stamina_limit = CSVParser.GetAsInt(objArr[2]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return hallofwar_lv.ToString(); 
    }

    public static List<building_hallofwar> Find(building_hallofwarFilter  filter)
    {
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_hallofwar> result = new List<building_hallofwar>();
        foreach (KeyValuePair<string, building_hallofwar> item in _dict_)
        {
            // Called once per stored row; a filter that throws stops the search with nothing
            // returned.
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    public static bool HasInstance(int hallofwar_lv)
    {
        string key = hallofwar_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// Does not require Initialize. A level added here first will make Initialize's Add throw when
    /// the data contains it.
    /// </summary>
    public static void AddInstance(building_hallofwar obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_hallofwar的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_hallofwar GetInstance(int hallofwar_lv)
    {
		if(!_isInited_)
		{
			return null;
		}
        string key = hallofwar_lv.ToString();
        if(_externalDataSource_ != null)
        {
            return _externalDataSource_(typeof(building_hallofwar), key) as building_hallofwar;
        }   
        building_hallofwar result = null;
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_hallofwar的GDS文件中没有发现key : " + key);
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
            // Keys and values are filled in one loop, so index i in both lists is the same row.
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            foreach (KeyValuePair<string, building_hallofwar> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_hallofwar), keyStrList, valueStrList);
            
        }
        _dict_.Clear();
    }
    
    /// <summary>
    /// Counts local rows only, so it returns 0 after the switch to external mode.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
