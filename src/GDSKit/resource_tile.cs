/*
 * Loads rows of a resource-point table into a static dictionary. Each row is keyed by its name and
 * level joined with "^", and the class then serves lookups, filtered searches and counts from that
 * dictionary. GetInstance returns nothing until Initialize has run. TransitionToExternalMode can
 * later hand lookups to a caller's hook, optionally dumping the loaded rows first, and then
 * empties the dictionary.
 */
namespace GDSKit
{

using System;
using System.Collections.Generic;
using UnityEngine;

// 资源点配表
public sealed class resource_tile
{

	public string resource_tile_name; // 名称
	public int resource_field_level; // 等级
	public int resource_field_type; // 资源类型
	public string art_resource; // 资源地图表现
	public int map_region; // 出生范围
	public int camp_region; // 阵营范围
	public int collect_speed; // 采集速度
	public int total_quantity; // 资源点总量
	public int resource_capacity; // 采集上限
	public int refresh_time; // 刷新时间
	public int refresh_quantity; // 单次刷新资源增加量
	public int need_playerlv; // 刷新需求

public resource_tile() {}

private static Dictionary<string, resource_tile> _dict_ = new Dictionary<string, resource_tile>();
private static bool _isInited_ = false;

public static void Initialize(List<string[]> data)
{
	// A second call is ignored, so rows cannot be loaded twice. A duplicate key inside one batch
	// makes Dictionary.Add throw, which leaves earlier rows stored and the flag still false.
	if (_isInited_ == true)
		return;
	
	foreach (string[] objArr in data)
	{
		resource_tile obj = CreateInstance(objArr);
		string key = obj.GetKeyInDict();
		_dict_.Add(key, obj);
	}
	_isInited_ = true;
}

private static  resource_tile CreateInstance(string[] objArr)
{
	resource_tile obj = new resource_tile();

	// Cells are read by fixed position, so a row shorter than twelve cells throws
	// IndexOutOfRangeException. Interning lets equal text across rows share one string instance.
	obj.resource_tile_name = string.Intern(CSVParser.GetAsString(objArr[0]));
	obj.resource_field_level = CSVParser.GetAsInt(objArr[1]);
	obj.resource_field_type = CSVParser.GetAsInt(objArr[2]);
	obj.art_resource = string.Intern(CSVParser.GetAsString(objArr[3]));
	obj.map_region = CSVParser.GetAsInt(objArr[4]);
	obj.camp_region = CSVParser.GetAsInt(objArr[5]);
	obj.collect_speed = CSVParser.GetAsInt(objArr[6]);
	obj.total_quantity = CSVParser.GetAsInt(objArr[7]);
	obj.resource_capacity = CSVParser.GetAsInt(objArr[8]);
	obj.refresh_time = CSVParser.GetAsInt(objArr[9]);
	obj.refresh_quantity = CSVParser.GetAsInt(objArr[10]);
	obj.need_playerlv = CSVParser.GetAsInt(objArr[11]);
	return obj;
}

private string GetKeyInDict()
{
	// For name "Farm" and level 3 the key is "Farm^3"; HasInstance and GetInstance rebuild the
	// same format from their arguments.
	return resource_tile_name.ToString() + "^" + resource_field_level.ToString();
}

public delegate bool resource_tileFilter(resource_tile obj);

public static List<resource_tile> Find(resource_tileFilter filter)
{
	// The hook replaces the dictionary only for single-key lookups, so searching is not supported
	// in external mode.
	if (_externalDataSource_ != null)
		throw new NotImplementedException();

	List<resource_tile> list = new List<resource_tile>();
	foreach (KeyValuePair<string, resource_tile> pair in _dict_)
	{
		if (filter(pair.Value))
			list.Add(pair.Value);
	}
	return list;
}

public static bool HasInstance(string resource_tile_name, int resource_field_level)
{
	// A null name throws NullReferenceException here. The check reads only the dictionary, so
	// after the switch to external mode it answers false.
	string key = resource_tile_name.ToString() + "^" + resource_field_level.ToString();
	return _dict_.ContainsKey(key);
}

public static void AddInstance(resource_tile obj)
{
	string key = obj.GetKeyInDict();
	if (_dict_.ContainsKey(key))
	{
		UnityEngine.Debug.LogWarning("在名为resource_tile的GDS文件中已经存在: " + key);
		return;
	}
	_dict_.Add(key, obj);
}

public static resource_tile GetInstance(string resource_tile_name, int resource_field_level)
{
	// Before Initialize this returns null even if AddInstance has stored rows. A hook result of
	// another type also becomes null through the as cast.
	if (_isInited_ == false)
		return null;
	
	string key = resource_tile_name.ToString() + "^" + resource_field_level.ToString();
	if (_externalDataSource_ != null)
		return _externalDataSource_(typeof(resource_tile), key) as resource_tile;

	resource_tile obj = null;
	if (!_dict_.TryGetValue(key, out obj))
		throw new Exception("在名为resource_tile的GDS文件中没有发现key : " + key);
	return obj;
}

private static Func<Type, string, object> _externalDataSource_;

/// <summary>
/// The hook is stored before the dump, and the key and object lists stay paired by index.
/// </summary>
public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
{
	_externalDataSource_ = externalHook;
	if (doDump)
	{
		List<string> keyList = new List<string>();
		List<object> objList = new List<object>();
		foreach (KeyValuePair<string, resource_tile> pair in _dict_)
		{
			keyList.Add(pair.Key);
			objList.Add(pair.Value);
		}
		externalDumper(typeof(resource_tile), keyList, objList);
	}
	_dict_.Clear();
}

public static int GetCount()
{
    return _dict_.Count;
}
	
	
	}
}
