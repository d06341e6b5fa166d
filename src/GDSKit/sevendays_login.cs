/*
 * Holds the daily login rewards for a seven-day event, one row per login_day. Each row has a list
 * of entries giving reward type, name and quantity. Initialize parses the rows once into a static
 * dictionary keyed by the day as text, and GetInstance then reads it. After
 * TransitionToExternalMode, GetInstance asks a caller's hook instead while the dictionary is
 * emptied.
 */
namespace GDSKit
{

using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class sevendays_login
{

	public int login_day;
	public composed_sevendayslogin_reward_content[] sevendayslogin_reward_content;
    public class composed_sevendayslogin_reward_content
    {
       public int reward_type;
       public string reward_name;
       public int item_quantity;
    }

public sevendays_login() {}

private static Dictionary<string, sevendays_login> _dict_ = new Dictionary<string, sevendays_login>();
private static bool _isInited_ = false;

public static void Initialize(List<string[]> data)
{
	// Guarding on the flag makes repeated calls harmless once loading has finished.
	if (_isInited_ == true)
		return;
	
	foreach (string[] objArr in data)
	{
		sevendays_login obj = CreateInstance(objArr);
		string key = obj.GetKeyInDict();
		_dict_.Add(key, obj);
	}
	_isInited_ = true;
}

private static  sevendays_login CreateInstance(string[] objArr)
{
	sevendays_login obj = new sevendays_login();

	obj.login_day = CSVParser.GetAsInt(objArr[0]);
	// Each group becomes one reward entry; reward_type and item_quantity are read as integers and
	// reward_name as an interned string.
	string[] tmpArr1 = CSVParser.GetAsStructArray(objArr[1]);
	obj.sevendayslogin_reward_content = new composed_sevendayslogin_reward_content[tmpArr1.Length];
	for (int i = 0; i < tmpArr1.Length; i++)
	{
		composed_sevendayslogin_reward_content tmpObj = new composed_sevendayslogin_reward_content();
		string[] tmpArr = CSVParser.GetAsMetaArray(tmpArr1[i]);
		tmpObj.reward_type = CSVParser.GetAsInt(tmpArr[0]);
		tmpObj.reward_name = string.Intern(CSVParser.GetAsString(tmpArr[1]));
		tmpObj.item_quantity = CSVParser.GetAsInt(tmpArr[2]);
		obj.sevendayslogin_reward_content[i] = tmpObj;
	}
	return obj;
}

private string GetKeyInDict()
{
	// Day 3 gives key "3", matching what GetInstance(3) and HasInstance(3) build.
	return login_day.ToString();
}

public delegate bool sevendays_loginFilter(sevendays_login obj);

public static List<sevendays_login> Find(sevendays_loginFilter filter)
{
	if (_externalDataSource_ != null)
		throw new NotImplementedException();

	List<sevendays_login> list = new List<sevendays_login>();
	foreach (KeyValuePair<string, sevendays_login> pair in _dict_)
	{
		if (filter(pair.Value))
			list.Add(pair.Value);
	}
	return list;
}

public static bool HasInstance(int login_day)
{
	string key = login_day.ToString();
	// Reads only the dictionary, so it ignores any external hook and also answers true for rows
	// added before Initialize.
	return _dict_.ContainsKey(key);
}

public static void AddInstance(sevendays_login obj)
{
	// Usable before Initialize, but GetInstance keeps returning null until Initialize runs. A
	// later Initialize batch containing the same day would then throw.
	string key = obj.GetKeyInDict();
	if (_dict_.ContainsKey(key))
	{
		UnityEngine.Debug.LogWarning("在名为sevendays_login的GDS文件中已经存在: " + key);
		return;
	}
	_dict_.Add(key, obj);
}

public static sevendays_login GetInstance(int login_day)
{
	if (_isInited_ == false)
		return null;
	
	string key = login_day.ToString();
	if (_externalDataSource_ != null)
		return _externalDataSource_(typeof(sevendays_login), key) as sevendays_login;

	sevendays_login obj = null;
	// Once loaded, an unknown day throws rather than returning null, so HasInstance should be
	// checked first when the day may be outside the table.
	if (!_dict_.TryGetValue(key, out obj))
		throw new Exception("在名为sevendays_login的GDS文件中没有发现key : " + key);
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
		foreach (KeyValuePair<string, sevendays_login> pair in _dict_)
		{
			keyList.Add(pair.Key);
			objList.Add(pair.Value);
		}
		// The dumper receives this class's type with key and object lists whose entries match
		// index for index.
		externalDumper(typeof(sevendays_login), keyList, objList);
	}
	_dict_.Clear();
}

public static int GetCount()
{
    return _dict_.Count;
}
	
	
	}
}
