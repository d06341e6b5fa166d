/*
 * Gives by-level access to a three-column integer table kept in a static dictionary keyed by
 * infantrycamp_lv as text. Initialize fills it once from string rows via CreateInstance;
 * AddInstance can add rows at any time, skipping duplicates. GetInstance serves from the
 * dictionary, or from an external callback once TransitionToExternalMode has installed one, and
 * returns null before Initialize. The transition may pass every loaded row to a dumper and then
 * clears the dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_infantrycamp
{ 
    
	//4_军营 
public int infantrycamp_lv; 
	//最大兵力 
public int troop_capacity; 
	//最大训练量 
public int train_capacity; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_infantrycampFilter(building_infantrycamp obj);
    
	
    private static Dictionary<string, building_infantrycamp> _dict_ = new Dictionary<string, building_infantrycamp>();

    private static bool _isInited_ = false;

    /// <summary>
    /// Each row must yield a distinct level, since a repeat throws from Dictionary.Add.
    /// </summary>
    public static void Initialize(List<string[]> data)
    {
        // Later calls return here, so new data cannot replace the loaded table.
        if (_isInited_)
        {
            return;
        }
        foreach (string[] item in data)
        {
            building_infantrycamp obj = CreateInstance(item);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }

    private static building_infantrycamp CreateInstance(string[] objArr)
    {
        // Column 0 infantrycamp_lv, 1 troop_capacity, 2 train_capacity.
        return new building_infantrycamp()
        {
	            infantrycamp_lv = CSVParser.GetAsInt(objArr[0]),
	            troop_capacity = CSVParser.GetAsInt(objArr[1]),
	            train_capacity = CSVParser.GetAsInt(objArr[2]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return infantrycamp_lv.ToString(); 
    }

    /// <summary>
    /// The filter decides inclusion. The returned list is new, but its elements are the stored
    /// objects themselves.
    /// </summary>
    public static List<building_infantrycamp> Find(building_infantrycampFilter  filter)
    {
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_infantrycamp> result = new List<building_infantrycamp>();
        foreach (KeyValuePair<string, building_infantrycamp> item in _dict_)
        {
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    /// <summary>
    /// Ignores the initialized flag and the external callback.
    /// </summary>
    public static bool HasInstance(int infantrycamp_lv)
    {
        string key = infantrycamp_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    public static void AddInstance(building_infantrycamp obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_infantrycamp的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_infantrycamp GetInstance(int infantrycamp_lv)
    {
		if(!_isInited_)
		{
			return null;
		}
        string key = infantrycamp_lv.ToString();
        if(_externalDataSource_ != null)
        {
            // Whatever the callback returns for the key is cast with as, so a result of another
            // type becomes null.
            return _externalDataSource_(typeof(building_infantrycamp), key) as building_infantrycamp;
        }   
        building_infantrycamp result = null;
        // A miss in local mode throws an Exception naming the key.
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_infantrycamp的GDS文件中没有发现key : " + key);
        }
        return result;
    }
    
    private static Func<System.Type, string, System.Object> _externalDataSource_;
    
    /// <summary>
    /// 由外部导入驱动，改变数据源
    /// </summary>
    public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook, bool doDump, Action<System.Type, List<string>, List<System.Object> > externalDumper)
    {
        // A null hook returns reads to the local dictionary, which the clear below has emptied.
        _externalDataSource_ = externalHook;
        if (doDump)
        {
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            foreach (KeyValuePair<string, building_infantrycamp> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_infantrycamp), keyStrList, valueStrList);
            
        }
        _dict_.Clear();
    }
    
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
