/*
 * Stores one level table of silver figures in a static dictionary keyed by home_lv text and looks
 * rows up from it. Rows arrive as string arrays in Initialize, which runs only once and builds
 * each object with CreateInstance. GetInstance returns null before that and throws on an unknown
 * level. After TransitionToExternalMode it asks the external callback instead. HasInstance and
 * GetCount see only the local dictionary, which the transition empties.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GDSKit
{
public sealed class building_home
{ 
    
	//1_居民区_漂流银 
public int home_lv; 
	//产出速率 
public int silver_rate; 
	//采集值上限 
public int silver_collectlimit; 
	
    /// <summary>
    /// 查询条件，返回值
    /// 的方式实现，但幸运
    /// 的是，我们用的是静
    /// 态语言C#，可以通过
    /// 委托，方法指针，实
    /// 现上述功能
    /// </summary>
    public delegate bool building_homeFilter(building_home obj);
    
	
    /// <summary>
    /// Static, so every caller in the process shares one table.
    /// </summary>
    private static Dictionary<string, building_home> _dict_ = new Dictionary<string, building_home>();

    private static bool _isInited_ = false;

    public static void Initialize(List<string[]> data)
    {
        if (_isInited_)
        {
            return;
        }
        foreach (string[] item in data)
        {
            building_home obj = CreateInstance(item);
            // The key comes from the object's own level, e.g. home_lv 5 gives "5".
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        // Only reached if every row was added; an exception above leaves it false with partial
        // rows stored.
        _isInited_ = true;
    }

    private static building_home CreateInstance(string[] objArr)
    {
        // Three columns are read by index: home_lv, silver_rate, silver_collectlimit. A short row
        // throws IndexOutOfRangeException.
        return new building_home()
        {
	            home_lv = CSVParser.GetAsInt(objArr[0]),
	            silver_rate = CSVParser.GetAsInt(objArr[1]),
	            silver_collectlimit = CSVParser.GetAsInt(objArr[2]),
	        };
    }
	
    private string GetKeyInDict()
    {
        return home_lv.ToString(); 
    }

    public static List<building_home> Find(building_homeFilter  filter)
    {
        // External mode has no local rows to search, so this throws NotImplementedException.
        if(_externalDataSource_ != null)
        {
            throw new NotImplementedException();
        }
        List<building_home> result = new List<building_home>();
        foreach (KeyValuePair<string, building_home> item in _dict_)
        {
            if (filter(item.Value))
            {
                result.Add(item.Value);
            }
        }
        return result;
    }
	
    public static bool HasInstance(int home_lv)
    {
        string key = home_lv.ToString();
        return _dict_.ContainsKey(key);
    }

    public static void AddInstance(building_home obj)
    {
        // Duplicates are logged and dropped, leaving the earlier row in place.
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key))
        {
            Debug.LogWarning("在名为building_home的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    public static building_home GetInstance(int home_lv)
    {
		if(!_isInited_)
		{
			return null;
		}
        string key = home_lv.ToString();
        if(_externalDataSource_ != null)
        {
            return _externalDataSource_(typeof(building_home), key) as building_home;
        }   
        building_home result = null;
        if (!_dict_.TryGetValue(key, out result))
        {
            throw new Exception("在名为building_home的GDS文件中没有发现key : " + key);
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
        // When false, externalDumper is never invoked and the rows are discarded by the clear
        // below.
        if (doDump)
        {
            List<string> keyStrList = new List<string>();
            List<System.Object> valueStrList = new List<System.Object>();
            foreach (KeyValuePair<string, building_home> pair in _dict_)
            {
                keyStrList.Add(pair.Key);
                valueStrList.Add(pair.Value);
            }
            externalDumper(typeof(building_home), keyStrList, valueStrList);
            
        }
        _dict_.Clear();
    }
    
    public static int GetCount()
    {
        return _dict_.Count;
    }
	
	
}
}
