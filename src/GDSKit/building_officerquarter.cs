/*
 * Holds a three-column integer table keyed by officerquarter_lv, loaded once into a static
 * dictionary from string rows and queried by level. Initialize builds objects with CreateInstance
 * and stores them under the level's decimal text. GetInstance reads that dictionary, throwing for
 * unknown levels and returning null before Initialize. After TransitionToExternalMode, GetInstance
 * asks an external callback, the dictionary is empty, Find throws, and HasInstance and GetCount
 * see nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_officerquarter
{ 
    
	//2_军官宿舍_武将 
public int officerquarter_lv; 
	//武将最大容纳数量 
public int general_capacity; 
	//可解锁高级装备等级 
public int unlock_equipment_level; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_officerquarterFilter(building_officerquarter obj);
    
	
    private static Dictionary<string, building_officerquarter> _dict_ = new Dictionary<string, building_officerquarter>();

    /// <summary>
    /// Nothing sets it back to false, so Initialize loads data at most once.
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
            building_officerquarter obj = CreateInstance(item);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    private static building_officerquarter CreateInstance(string[] objArr)
    {
        // Index 0 officerquarter_lv, 1 general_capacity, 2 unlock_equipment_level. A row with
        // fewer entries throws IndexOutOfRangeException.
        return new building_officerquarter()
        {
	            officerquarter_lv = CSVParser.GetAsInt(objArr[0]),
	            general_capacity = CSVParser.GetAsInt(objArr[1]),
	            unlock_equipment_level = CSVParser.GetAsInt(objArr[2]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return officerquarter_lv.ToString(); 
    }

    public static List<building_officerquarter> Find(building_officerquarterFilter  filter)
    {
        // Guarded first, so the filter is never called in external mode.
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_officerquarter> result = new List<building_officerquarter>();
        foreach (KeyValuePair<string, building_officerquarter> item in _dict_)
        {
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    public static bool HasInstance(int officerquarter_lv)
    {
        string key = officerquarter_lv.ToString();
        // True only for rows in the local dictionary, from Initialize or AddInstance.
        return _dict_.ContainsKey(key);
    }

    public static void AddInstance(building_officerquarter obj)
    {
        // Built from the object's level, so two objects with the same level collide even if other
        // fields differ.
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_officerquarter的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_officerquarter GetInstance(int officerquarter_lv)
    {
		if(!_isInited_)
		{
			return null;
		}
        // Level 4 looks up "4", in the callback or the dictionary.
        string key = officerquarter_lv.ToString();
        if(_externalDataSource_ != null)
        {
            return _externalDataSource_(typeof(building_officerquarter), key) as building_officerquarter;
        }   
        building_officerquarter result = null;
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_officerquarter的GDS文件中没有发现key : " + key);
        }
        return result;
    }
    
    private static Func<System.Type, string, System.Object> _externalDataSource_;
    
    /// <summary>
    /// 由外部导入驱动，改变数据源
    /// </summary>
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object> > externalDumper)
    {
        // Reads switch at once; the later steps only dump and clear.
        _externalDataSource_ = externalHook;
        if (doDump)
        {
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            foreach (KeyValuePair<string, building_officerquarter> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_officerquarter), keyStrList, valueStrList);
            
        }
        // Because the initialized flag is kept, GetInstance now forwards every level to the
        // callback.
        _dict_.Clear();
    }
    
    public static int GetCount()
    {
        // Returns 0 after the switch.
        return _dict_.Count;
    }
	
	
}
}
