/*
 * Keeps one table of integer rows keyed by pikemancamp_lv in a static dictionary that every caller
 * shares. Initialize fills it once from parsed string rows, and GetInstance returns null until
 * that has happened. AddInstance, HasInstance, Find and GetCount use the dictionary directly.
 * TransitionToExternalMode redirects GetInstance to a caller-supplied function, can hand the
 * current rows to a dumper, then empties the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_pikemancamp
	{
		public int pikemancamp_lv;
		public int troop_capacity;
		public int train_capacity;

		public delegate bool building_pikemancampFilter(building_pikemancamp obj);
		/// <summary>
		/// Keys are the level as a decimal string: a row with level 3 is stored under "3", and
		/// GetInstance(3) rebuilds "3" because joining a one-element array with "_" returns that
		/// element unchanged.
		/// </summary>
		private static Dictionary<string, building_pikemancamp> _dict_ = new Dictionary<string, building_pikemancamp>();
		private static bool _isInited_ = false;


		public static void Initialize(List<string[]> data)
		{
			if (_isInited_) 
				return;

			foreach (var objArr in data)
			{
				var obj = CreateInstance(objArr);
				string key = obj.GetKeyInDict();
				// Dictionary.Add throws on a repeated level; rows stored before it stay in the
				// dictionary and _isInited_ stays false.
				_dict_.Add(key, obj);
			}
			_isInited_ = true;
		}
		static private building_pikemancamp CreateInstance(string[] objArr)
		{
			var ret = new building_pikemancamp();			
			// Columns are read by position, with column 0 as the key; a row with fewer than three
			// entries throws IndexOutOfRangeException.
			ret.pikemancamp_lv=CSVParser.GetAsInt(objArr[0]);
			ret.troop_capacity=CSVParser.GetAsInt(objArr[1]);
			ret.train_capacity=CSVParser.GetAsInt(objArr[2]);
						return ret;
		}		
		string GetKeyInDict()
		{
			return this.pikemancamp_lv.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_pikemancamp> Find(building_pikemancampFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_pikemancamp>();
			foreach (var item in _dict_)
			{
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(int	pikemancamp_lv)
		{
			string[] keys = new string[]
			{
				pikemancamp_lv.ToString(),
			};
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_pikemancamp obj)
		{
			string key = obj.GetKeyInDict();
			if (_dict_.ContainsKey(key))
			{
				Debug.LogWarning("在名为building_pikemancamp的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_pikemancamp GetInstance(int	pikemancamp_lv)
		{
			// Returns null before Initialize, even when rows were already added through
			// AddInstance.
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				pikemancamp_lv.ToString(),
			};
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_pikemancamp), key) as building_pikemancamp;
			}
			else
			{
				building_pikemancamp ret = null;
				if(!_dict_.TryGetValue(key, out ret))
				{
					throw new Exception("在名为building_pikemancamp的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(building_pikemancamp), keyList, instanceList);
			}
			// Once cleared, HasInstance answers false and GetCount returns 0, while GetInstance
			// keeps using the hook.
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
