/*
 * Maps a building name to a troop name and keeps one row per building_name in a static dictionary
 * that all callers share. Initialize turns parsed string rows into instances once. GetInstance and
 * HasInstance look rows up by the same name string. After TransitionToExternalMode, GetInstance
 * switches to an external hook; the transition can dump the rows first and then clears them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_relatetroop
	{
		public string building_name;
		public string troop_name;

		public delegate bool building_relatetroopFilter(building_relatetroop obj);
		/// <summary>
		/// Keys are the building name itself, so lookups are ordinal and case-sensitive: a row
		/// stored under "Farm" is not found with "farm".
		/// </summary>
		private static Dictionary<string, building_relatetroop> _dict_ = new Dictionary<string, building_relatetroop>();
		private static bool _isInited_ = false;


		public static void Initialize(List<string[]> data)
		{
			if (_isInited_) 
				return;

			foreach (var objArr in data)
			{
				var obj = CreateInstance(objArr);
				string key = obj.GetKeyInDict();
				_dict_.Add(key, obj);
			}
			_isInited_ = true;
		}
		static private building_relatetroop CreateInstance(string[] objArr)
		{
			var ret = new building_relatetroop();			
			// string.Intern throws ArgumentNullException on null, so a stored row never has a null
			// building_name, and equal names share one string instance.
			ret.building_name=string.Intern(CSVParser.GetAsString(objArr[0]));
			ret.troop_name=string.Intern(CSVParser.GetAsString(objArr[1]));
						return ret;
		}		
		string GetKeyInDict()
		{
			// ToString on a string returns that same string, so the key equals building_name.
			return this.building_name.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_relatetroop> Find(building_relatetroopFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_relatetroop>();
			foreach (var item in _dict_)
			{
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(string	building_name)
		{
			// A null building_name throws NullReferenceException here instead of returning false.
			string[] keys = new string[]
			{
				building_name.ToString(),
			};
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_relatetroop obj)
		{
			// An object whose building_name is null throws NullReferenceException in GetKeyInDict
			// before the duplicate check runs.
			string key = obj.GetKeyInDict();
			if (_dict_.ContainsKey(key))
			{
				Debug.LogWarning("在名为building_relatetroop的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_relatetroop GetInstance(string	building_name)
		{
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				building_name.ToString(),
			};
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_relatetroop), key) as building_relatetroop;
			}
			else
			{
				building_relatetroop ret = null;
				if(!_dict_.TryGetValue(key, out ret))
				{
					// A name that is not in the table throws here, so call HasInstance first when
					// the name may be absent.
					throw new Exception("在名为building_relatetroop的GDS文件中没有发现key : " + key);
				}
				return ret;
			}
		}
		
		static System.Func<Type, string, object> _externalDataSource_ = null;
		// 转换到外部数据源模式
		static public void TransitionToExternalMode(System.Func<Type, string, object> externalHook, bool doDump, System.Action<Type, System.Collections.Generic.List<string>, System.Collections.Generic.List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			
			if(doDump)
			{
				System.Collections.Generic.List<string> keyList = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<object> instanceList = new System.Collections.Generic.List<object>();
				foreach (var item in _dict_)
				{
					keyList.Add(item.Key);
					instanceList.Add(item.Value);
				}
				externalDumper(typeof(building_relatetroop), keyList, instanceList);
			}
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
