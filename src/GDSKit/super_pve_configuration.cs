/*
 * Loads super PVE configuration rows keyed by pve_tile_name alone. Each row holds map art, spawn
 * and camp ranges, refresh time, how many exist at once, four icons, reward bonuses, a list of
 * drop ids and a stamina cost. Initialize fills a static dictionary once from pre-split rows, and
 * GetInstance, HasInstance, Find and GetCount read it. TransitionToExternalMode moves single-key
 * lookups to a hook and empties the dictionary.
 */
namespace GDSKit
{

using System;
using System.Collections.Generic;
using UnityEngine;

// 超级PVE配表
public sealed class super_pve_configuration
{

	public string pve_tile_name; // 名称
	public int pve_tile_level; // 等级
	public string art_pve; // 超级PVE地图表现
	public int map_region; // 出生范围
	public int camp_region; // 阵营范围
	public int refresh_time; // 刷新时间
	public int total_quantity; // 同时在地图上的数量
	public string display_icon1; // 展示icon1
	public string display_icon2; // 展示icon2
	public string display_icon3; // 展示icon3
	public string display_icon4; // 展示icon4
	public int exp_bonus; // 经验加成
	public int food_bonus; // 食物加成
	public int wood_bonus; // 木材加成
	public int silver_bonus; // 银币加成
	/// <summary>
	/// Created with each object, so CreateInstance appends to a fresh empty list for every row.
	/// </summary>
	public List<int> drop_pve = new List<int>(); // 掉落表
	public int stamina_cost; // 消耗体力

public super_pve_configuration() {}

/// <summary>
/// Because the key is the name only, two rows with the same name but different pve_tile_level share
/// a key: Initialize throws and AddInstance keeps the first.
/// </summary>
private static Dictionary<string, super_pve_configuration> _dict_ = new Dictionary<string, super_pve_configuration>();
private static bool _isInited_ = false;

public static void Initialize(List<string[]> data)
{
	if (_isInited_ == true)
		return;
	
	foreach (string[] objArr in data)
	{
		super_pve_configuration obj = CreateInstance(objArr);
		string key = obj.GetKeyInDict();
		_dict_.Add(key, obj);
	}
	_isInited_ = true;
}

private static  super_pve_configuration CreateInstance(string[] objArr)
{
	super_pve_configuration obj = new super_pve_configuration();

	// Seventeen cells are read by position, 0 through 16, so a shorter row throws
	// IndexOutOfRangeException.
	obj.pve_tile_name = string.Intern(CSVParser.GetAsString(objArr[0]));
	obj.pve_tile_level = CSVParser.GetAsInt(objArr[1]);
	obj.art_pve = string.Intern(CSVParser.GetAsString(objArr[2]));
	obj.map_region = CSVParser.GetAsInt(objArr[3]);
	obj.camp_region = CSVParser.GetAsInt(objArr[4]);
	obj.refresh_time = CSVParser.GetAsInt(objArr[5]);
	obj.total_quantity = CSVParser.GetAsInt(objArr[6]);
	obj.display_icon1 = string.Intern(CSVParser.GetAsString(objArr[7]));
	obj.display_icon2 = string.Intern(CSVParser.GetAsString(objArr[8]));
	obj.display_icon3 = string.Intern(CSVParser.GetAsString(objArr[9]));
	obj.display_icon4 = string.Intern(CSVParser.GetAsString(objArr[10]));
	obj.exp_bonus = CSVParser.GetAsInt(objArr[11]);
	obj.food_bonus = CSVParser.GetAsInt(objArr[12]);
	obj.wood_bonus = CSVParser.GetAsInt(objArr[13]);
	obj.silver_bonus = CSVParser.GetAsInt(objArr[14]);
	// Unlike the single integers, this cell is split into parts, each parsed as an int and
	// appended in order, so drop ids keep their cell order and repeats are kept.
	string[] tmpArr15 = CSVParser.GetAsMetaArray(objArr[15]);
	foreach (string tmp in tmpArr15)
		obj.drop_pve.Add(CSVParser.GetAsInt(tmp));
	// Read after the drop list, from the last cell.
	obj.stamina_cost = CSVParser.GetAsInt(objArr[16]);
	return obj;
}

private string GetKeyInDict()
{
	return pve_tile_name.ToString();
}

public delegate bool super_pve_configurationFilter(super_pve_configuration obj);

public static List<super_pve_configuration> Find(super_pve_configurationFilter filter)
{
	if (_externalDataSource_ != null)
		throw new NotImplementedException();

	List<super_pve_configuration> list = new List<super_pve_configuration>();
	foreach (KeyValuePair<string, super_pve_configuration> pair in _dict_)
	{
		if (filter(pair.Value))
			list.Add(pair.Value);
	}
	return list;
}

public static bool HasInstance(string pve_tile_name)
{
	// A null name throws NullReferenceException on ToString.
	string key = pve_tile_name.ToString();
	return _dict_.ContainsKey(key);
}

public static void AddInstance(super_pve_configuration obj)
{
	string key = obj.GetKeyInDict();
	if (_dict_.ContainsKey(key))
	{
		UnityEngine.Debug.LogWarning("在名为super_pve_configuration的GDS文件中已经存在: " + key);
		return;
	}
	_dict_.Add(key, obj);
}

public static super_pve_configuration GetInstance(string pve_tile_name)
{
	// Tested before the name is used, so a null name returns null rather than throwing while
	// uninitialized.
	if (_isInited_ == false)
		return null;
	
	string key = pve_tile_name.ToString();
	if (_externalDataSource_ != null)
		return _externalDataSource_(typeof(super_pve_configuration), key) as super_pve_configuration;

	super_pve_configuration obj = null;
	if (!_dict_.TryGetValue(key, out obj))
		throw new Exception("在名为super_pve_configuration的GDS文件中没有发现key : " + key);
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
		foreach (KeyValuePair<string, super_pve_configuration> pair in _dict_)
		{
			keyList.Add(pair.Key);
			objList.Add(pair.Value);
		}
		externalDumper(typeof(super_pve_configuration), keyList, objList);
	}
	// After this, Find throws, HasInstance returns false and GetCount returns 0 until AddInstance
	// stores new rows.
	_dict_.Clear();
}

public static int GetCount()
{
    return _dict_.Count;
}
	
	
	}
}
