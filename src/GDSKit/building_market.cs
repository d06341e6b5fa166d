/*
 * Keeps a four-column integer table keyed by market_lv in a static dictionary, loaded once by
 * Initialize from string rows. Each row becomes an object through CreateInstance and is stored
 * under its level's text. Reads go through GetInstance, HasInstance, Find and GetCount.
 * TransitionToExternalMode moves GetInstance onto a supplied callback, can pass the loaded rows to
 * a dumper, and clears the dictionary, after which Find throws.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_market
{ 
    
	//1。商会 
public int market_lv; 
	//可运送物资上限 
public int max_resource_transportation; 
	//关税比率 
public int tax_rate; 
	//可派遣部队数量 
public int squad_count; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_marketFilter(building_market obj);
    
	
    private static Dictionary<string, building_market> _dict_ = new Dictionary<string, building_market>();

    private static bool _isInited_ = false;

    public static void Initialize(List<string[]> data)
    {
        // Once the table is loaded, further calls do nothing.
        if (_isInited_)
        {
            return;
        }
        foreach (string[] item in data)
        {
            building_market obj = CreateInstance(item);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    private static building_market CreateInstance(string[] objArr)
    {
        // Needs at least four entries per row: 0 level, 1 max_resource_transportation, 2 tax_rate,
        // 3 squad_count. A shorter row throws IndexOutOfRangeException.
        return new building_market()
        {
	            market_lv = CSVParser.GetAsInt(objArr[0]),
	            max_resource_transportation = CSVParser.GetAsInt(objArr[1]),
	            tax_rate = CSVParser.GetAsInt(objArr[2]),
	            squad_count = CSVParser.GetAsInt(objArr[3]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return market_lv.ToString(); 
    }

    public static List<building_market> Find(building_marketFilter  filter)
    {
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_market> result = new List<building_market>();
        foreach (KeyValuePair<string, building_market> item in _dict_)
        {
            // Every stored row is passed to the filter once, and a true result keeps it.
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    public static bool HasInstance(int market_lv)
    {
        string key = market_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    public static void AddInstance(building_market obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            // Logs the level that already exists and leaves the stored row unchanged.
            Debug.LogWarning("在名为building_market的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_market GetInstance(int market_lv)
    {
		// Checked first, so even in external mode nothing is returned before Initialize.
		if(!_isInited_)
		{
			return null;
		}
        string key = market_lv.ToString();
        if(_externalDataSource_ != null)
        {
            return _externalDataSource_(typeof(building_market), key) as building_market;
        }   
        building_market result = null;
        // A level not in the table throws, so in local mode HasInstance can be checked first when
        // a level may be absent.
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_market的GDS文件中没有发现key : " + key);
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
        // The dumper receives the type, the keys and the objects, in matching order.
        if (doDump)
        {
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            foreach (KeyValuePair<string, building_market> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_market), keyStrList, valueStrList);
            
        }
        // Unconditional, so without a dump the loaded rows are gone.
        _dict_.Clear();
    }
    
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
