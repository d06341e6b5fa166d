/*
 * Builds a table of upgrade costs for secondary city towers, keyed by the id as decimal text. Each
 * row holds food, wood and silver amounts plus a list of named items with counts. Rows come in
 * once through Initialize. Lookups then go to the dictionary, or to an external hook once
 * TransitionToExternalMode has run, which also empties the dictionary.
 */
namespace GDSKit
{

using System;
using System.Collections.Generic;
using UnityEngine;

// 升级二级城塔
public sealed class secondary_city
{

	public int secondary_city_id; // 1^2^3^4分别对应4种类型二级城塔
	public int need_food; // 升级所需食物
	public int need_wood; // 升级所需木材
	public int need_silver; // 升级所需银币
	public composed_need_item[] need_item; // 升级所需道具__套数用";"分开
    public class composed_need_item
    {
       public string name;    // 道具名称
       public int num;    // 道具个数
    }

public secondary_city() {}

private static Dictionary<string, secondary_city> _dict_ = new Dictionary<string, secondary_city>();
private static bool _isInited_ = false;

public static void Initialize(List<string[]> data)
{
	// Once loaded, later batches are dropped silently; AddInstance adds single rows instead.
	if (_isInited_ == true)
		return;
	
	foreach (string[] objArr in data)
	{
		secondary_city obj = CreateInstance(objArr);
		string key = obj.GetKeyInDict();
		_dict_.Add(key, obj);
	}
	_isInited_ = true;
}

private static  secondary_city CreateInstance(string[] objArr)
{
	secondary_city obj = new secondary_city();

	obj.secondary_city_id = CSVParser.GetAsInt(objArr[0]);
	obj.need_food = CSVParser.GetAsInt(objArr[1]);
	obj.need_wood = CSVParser.GetAsInt(objArr[2]);
	obj.need_silver = CSVParser.GetAsInt(objArr[3]);
	// Each element from GetAsStructArray becomes one item entry, in order. Its first part is the
	// name and its second the count, so an entry with fewer than two parts throws
	// IndexOutOfRangeException.
	string[] tmpArr4 = CSVParser.GetAsStructArray(objArr[4]);
	obj.need_item = new composed_need_item[tmpArr4.Length];
	for (int i = 0; i < tmpArr4.Length; i++)
	{
		composed_need_item tmpObj = new composed_need_item();
		string[] tmpArr = CSVParser.GetAsMetaArray(tmpArr4[i]);
		tmpObj.name = string.Intern(CSVParser.GetAsString(tmpArr[0]));
		tmpObj.num = CSVParser.GetAsInt(tmpArr[1]);
		obj.need_item[i] = tmpObj;
	}
	return obj;
}

private string GetKeyInDict()
{
	// Id 12 gives key "12", the same text HasInstance and GetInstance build from an int argument.
	return secondary_city_id.ToString();
}

public delegate bool secondary_cityFilter(secondary_city obj);

public static List<secondary_city> Find(secondary_cityFilter filter)
{
	if (_externalDataSource_ != null)
		throw new NotImplementedException();

	List<secondary_city> list = new List<secondary_city>();
	foreach (KeyValuePair<string, secondary_city> pair in _dict_)
	{
		if (filter(pair.Value))
			list.Add(pair.Value);
	}
	return list;
}

public static bool HasInstance(int secondary_city_id)
{
	string key = secondary_city_id.ToString();
	return _dict_.ContainsKey(key);
}

public static void AddInstance(secondary_city obj)
{
	string key = obj.GetKeyInDict();
	// A duplicate is logged as a warning and the stored row is kept, whereas in Initialize a
	// duplicate throws.
	if (_dict_.ContainsKey(key))
	{
		UnityEngine.Debug.LogWarning("在名为secondary_city的GDS文件中已经存在: " + key);
		return;
	}
	_dict_.Add(key, obj);
}

public static secondary_city GetInstance(int secondary_city_id)
{
	if (_isInited_ == false)
		return null;
	
	string key = secondary_city_id.ToString();
	if (_externalDataSource_ != null)
		return _externalDataSource_(typeof(secondary_city), key) as secondary_city;

	secondary_city obj = null;
	// A missing id throws with the key in the message; HasInstance can check first without
	// throwing.
	if (!_dict_.TryGetValue(key, out obj))
		throw new Exception("在名为secondary_city的GDS文件中没有发现key : " + key);
	return obj;
}

private static Func<Type, string, object> _externalDataSource_;

public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
{
	_externalDataSource_ = externalHook;
	if (doDump)
	{
		List<string> keyList = new List<string>();
		List<object> objList = new List<object>();
		foreach (KeyValuePair<string, secondary_city> pair in _dict_)
		{
			keyList.Add(pair.Key);
			objList.Add(pair.Value);
		}
		externalDumper(typeof(secondary_city), keyList, objList);
	}
	// The dictionary is cleared whether or not a dump ran, so GetCount then returns 0 and
	// HasInstance false.
	_dict_.Clear();
}

public static int GetCount()
{
    return _dict_.Count;
}
	
	
	}
}
