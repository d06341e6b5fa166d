/*
 * Holds seven-day quest rows keyed by id, each with an unlock day, category, type, sub-type and
 * target value. Each row also carries a list of typed, named, counted rewards parsed from one
 * cell. Initialize fills a static dictionary once, and GetInstance, HasInstance, Find and GetCount
 * read it. TransitionToExternalMode redirects GetInstance to a hook, optionally passing the
 * current rows to a dumper before clearing them.
 */
namespace GDSKit
{

using System;
using System.Collections.Generic;
using UnityEngine;

// 七日中任务奖励表
public sealed class seven_days_quest_reward
{

	public int id; // 唯一id
	public int unlock; // 解锁天数
	public string category; // 任务所属类别
	public string type; // 任务类型
	public int sub_type; // 任务子类型
	public int target_value; // 数量
	public composed_seven_days_reward[] seven_days_reward; // 任务奖励
    public class composed_seven_days_reward
    {
       public int type;    // 奖励类型
       public string name;    // 奖励名字
       public int count;    // 奖励数量
    }

public seven_days_quest_reward() {}

private static Dictionary<string, seven_days_quest_reward> _dict_ = new Dictionary<string, seven_days_quest_reward>();
private static bool _isInited_ = false;

public static void Initialize(List<string[]> data)
{
	// The flag is set only after every row has been added, so an exception mid-batch leaves it
	// false.
	if (_isInited_ == true)
		return;
	
	foreach (string[] objArr in data)
	{
		seven_days_quest_reward obj = CreateInstance(objArr);
		string key = obj.GetKeyInDict();
		_dict_.Add(key, obj);
	}
	_isInited_ = true;
}

private static  seven_days_quest_reward CreateInstance(string[] objArr)
{
	seven_days_quest_reward obj = new seven_days_quest_reward();

	obj.id = CSVParser.GetAsInt(objArr[0]);
	obj.unlock = CSVParser.GetAsInt(objArr[1]);
	// Interning makes rows with the same category or type text share one string instance.
	obj.category = string.Intern(CSVParser.GetAsString(objArr[2]));
	obj.type = string.Intern(CSVParser.GetAsString(objArr[3]));
	obj.sub_type = CSVParser.GetAsInt(objArr[4]);
	obj.target_value = CSVParser.GetAsInt(objArr[5]);
	// Each reward is parsed as type, name and count by position within its group; a group with
	// fewer than three parts throws IndexOutOfRangeException.
	string[] tmpArr6 = CSVParser.GetAsStructArray(objArr[6]);
	obj.seven_days_reward = new composed_seven_days_reward[tmpArr6.Length];
	for (int i = 0; i < tmpArr6.Length; i++)
	{
		composed_seven_days_reward tmpObj = new composed_seven_days_reward();
		string[] tmpArr = CSVParser.GetAsMetaArray(tmpArr6[i]);
		tmpObj.type = CSVParser.GetAsInt(tmpArr[0]);
		tmpObj.name = string.Intern(CSVParser.GetAsString(tmpArr[1]));
		tmpObj.count = CSVParser.GetAsInt(tmpArr[2]);
		obj.seven_days_reward[i] = tmpObj;
	}
	return obj;
}

private string GetKeyInDict()
{
	return id.ToString();
}

public delegate bool seven_days_quest_rewardFilter(seven_days_quest_reward obj);

public static List<seven_days_quest_reward> Find(seven_days_quest_rewardFilter filter)
{
	// After the switch to external mode this throws NotImplementedException, since the hook only
	// answers single keys.
	if (_externalDataSource_ != null)
		throw new NotImplementedException();

	List<seven_days_quest_reward> list = new List<seven_days_quest_reward>();
	foreach (KeyValuePair<string, seven_days_quest_reward> pair in _dict_)
	{
		// The filter runs once per stored row, and results follow the dictionary's enumeration
		// order. A null filter throws once any row exists.
		if (filter(pair.Value))
			list.Add(pair.Value);
	}
	return list;
}

public static bool HasInstance(int id)
{
	string key = id.ToString();
	return _dict_.ContainsKey(key);
}

public static void AddInstance(seven_days_quest_reward obj)
{
	string key = obj.GetKeyInDict();
	if (_dict_.ContainsKey(key))
	{
		UnityEngine.Debug.LogWarning("在名为seven_days_quest_reward的GDS文件中已经存在: " + key);
		return;
	}
	_dict_.Add(key, obj);
}

public static seven_days_quest_reward GetInstance(int id)
{
	// This check comes first, so before Initialize a missing id gives null rather than an
	// exception.
	if (_isInited_ == false)
		return null;
	
	string key = id.ToString();
	if (_externalDataSource_ != null)
		return _externalDataSource_(typeof(seven_days_quest_reward), key) as seven_days_quest_reward;

	seven_days_quest_reward obj = null;
	if (!_dict_.TryGetValue(key, out obj))
		throw new Exception("在名为seven_days_quest_reward的GDS文件中没有发现key : " + key);
	return obj;
}

private static Func<Type, string, object> _externalDataSource_;

public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
{
	// Passing a null hook leaves lookups on the dictionary, which is still cleared below.
	_externalDataSource_ = externalHook;
	if (doDump)
	{
		List<string> keyList = new List<string>();
		List<object> objList = new List<object>();
		foreach (KeyValuePair<string, seven_days_quest_reward> pair in _dict_)
		{
			keyList.Add(pair.Key);
			objList.Add(pair.Value);
		}
		externalDumper(typeof(seven_days_quest_reward), keyList, objList);
	}
	_dict_.Clear();
}

public static int GetCount()
{
    return _dict_.Count;
}
	
	
	}
}
