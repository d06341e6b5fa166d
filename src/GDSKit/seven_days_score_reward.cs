/*
 * Maps score milestones, keyed by goal_step as text, to the lists of rewards granted on reaching
 * them. Each row is a goal_step cell followed by one cell of reward groups, parsed into entries of
 * type, name and count. Rows load once through Initialize. Later lookups hit the static dictionary
 * until TransitionToExternalMode hands them to a hook and clears it.
 */
namespace GDSKit
{

using System;
using System.Collections.Generic;
using UnityEngine;

// 七日任务积分奖励表
public sealed class seven_days_score_reward
{

	public int goal_step; // 目标进程
	public composed_seven_days_reward[] seven_days_reward; // 任务奖励
    /// <summary>
    /// Declared inside this class, so it is a distinct type from the nested reward class of
    /// seven_days_quest_reward even though the fields match.
    /// </summary>
    public class composed_seven_days_reward
    {
       public int type;    // 奖励类型
       public string name;    // 奖励名字
       public int count;    // 奖励数量
    }

public seven_days_score_reward() {}

private static Dictionary<string, seven_days_score_reward> _dict_ = new Dictionary<string, seven_days_score_reward>();
private static bool _isInited_ = false;

public static void Initialize(List<string[]> data)
{
	if (_isInited_ == true)
		return;
	
	foreach (string[] objArr in data)
	{
		seven_days_score_reward obj = CreateInstance(objArr);
		string key = obj.GetKeyInDict();
		_dict_.Add(key, obj);
	}
	_isInited_ = true;
}

private static  seven_days_score_reward CreateInstance(string[] objArr)
{
	seven_days_score_reward obj = new seven_days_score_reward();

	// Only two cells are read, so any extra cells in the row are ignored.
	obj.goal_step = CSVParser.GetAsInt(objArr[0]);
	string[] tmpArr1 = CSVParser.GetAsStructArray(objArr[1]);
	// The array length equals the number of groups, so entries fill slots from 0 upward in cell
	// order.
	obj.seven_days_reward = new composed_seven_days_reward[tmpArr1.Length];
	for (int i = 0; i < tmpArr1.Length; i++)
	{
		composed_seven_days_reward tmpObj = new composed_seven_days_reward();
		string[] tmpArr = CSVParser.GetAsMetaArray(tmpArr1[i]);
		tmpObj.type = CSVParser.GetAsInt(tmpArr[0]);
		tmpObj.name = string.Intern(CSVParser.GetAsString(tmpArr[1]));
		tmpObj.count = CSVParser.GetAsInt(tmpArr[2]);
		obj.seven_days_reward[i] = tmpObj;
	}
	return obj;
}

private string GetKeyInDict()
{
	// A goal_step of 100 becomes key "100", so the table holds at most one row per step value.
	return goal_step.ToString();
}

public delegate bool seven_days_score_rewardFilter(seven_days_score_reward obj);

public static List<seven_days_score_reward> Find(seven_days_score_rewardFilter filter)
{
	if (_externalDataSource_ != null)
		throw new NotImplementedException();

	List<seven_days_score_reward> list = new List<seven_days_score_reward>();
	foreach (KeyValuePair<string, seven_days_score_reward> pair in _dict_)
	{
		if (filter(pair.Value))
			list.Add(pair.Value);
	}
	return list;
}

public static bool HasInstance(int goal_step)
{
	string key = goal_step.ToString();
	return _dict_.ContainsKey(key);
}

public static void AddInstance(seven_days_score_reward obj)
{
	string key = obj.GetKeyInDict();
	if (_dict_.ContainsKey(key))
	{
		UnityEngine.Debug.LogWarning("在名为seven_days_score_reward的GDS文件中已经存在: " + key);
		// The warning names the repeated key, and the new object is discarded.
		return;
	}
	_dict_.Add(key, obj);
}

public static seven_days_score_reward GetInstance(int goal_step)
{
	if (_isInited_ == false)
		return null;
	
	string key = goal_step.ToString();
	// In external mode the hook's result is returned even when null, and a missing key never
	// throws here.
	if (_externalDataSource_ != null)
		return _externalDataSource_(typeof(seven_days_score_reward), key) as seven_days_score_reward;

	seven_days_score_reward obj = null;
	if (!_dict_.TryGetValue(key, out obj))
		throw new Exception("在名为seven_days_score_reward的GDS文件中没有发现key : " + key);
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
		foreach (KeyValuePair<string, seven_days_score_reward> pair in _dict_)
		{
			keyList.Add(pair.Key);
			objList.Add(pair.Value);
		}
		externalDumper(typeof(seven_days_score_reward), keyList, objList);
	}
	_dict_.Clear();
}

public static int GetCount()
{
    return _dict_.Count;
}
	
	
	}
}
