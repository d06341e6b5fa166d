/*
 * Stores rows of secondary_farm_lv, food_rate and food_collectlimit in a static dictionary keyed
 * by the level as text. Initialize parses the rows once; GetInstance, HasInstance, Find and
 * GetCount then read them. Only GetInstance can use an external hook, once
 * TransitionToExternalMode has installed it. That transition empties the dictionary, optionally
 * after dumping it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_secondary_farm
	{
		public int secondary_farm_lv;
		public int food_rate;
		public int food_collectlimit;

		public delegate bool building_secondary_farmFilter(building_secondary_farm obj);
		private static Dictionary<string, building_secondary_farm> _dict_ = new Dictionary<string, building_secondary_farm>();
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
		static private building_secondary_farm CreateInstance(string[] objArr)
		{
			var ret = new building_secondary_farm();			
			// Parsing is by fixed position: 0 is the level, 1 is food_rate and 2 is
			// food_collectlimit; what GetAsInt does with blank or non-numeric text is up to
			// CSVParser.
			ret.secondary_farm_lv=CSVParser.GetAsInt(objArr[0]);
			ret.food_rate=CSVParser.GetAsInt(objArr[1]);
			ret.food_collectlimit=CSVParser.GetAsInt(objArr[2]);
						return ret;
		}		
		string GetKeyInDict()
		{
			// Level 10 yields "10", so GetInstance(10) must build the identical string to find it.
			return this.secondary_farm_lv.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_secondary_farm> Find(building_secondary_farmFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// Find checks for the hook before touching the dictionary, so even a filter that
				// matches nothing throws in external mode.
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_secondary_farm>();
			foreach (var item in _dict_)
			{
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(int	secondary_farm_lv)
		{
			// Builds the key the same way as GetInstance, giving "2" for level 2, but looks it up
			// without the _isInited_ check.
			string[] keys = new string[]
			{
				secondary_farm_lv.ToString(),
			};
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_secondary_farm obj)
		{
			string key = obj.GetKeyInDict();
			if (_dict_.ContainsKey(key))
			{
				Debug.LogWarning("在名为building_secondary_farm的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_secondary_farm GetInstance(int	secondary_farm_lv)
		{
			// The initialized flag is checked before the hook, so even in external mode
			// GetInstance returns null until Initialize has run.
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				secondary_farm_lv.ToString(),
			};
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_farm), key) as building_secondary_farm;
			}
			else
			{
				building_secondary_farm ret = null;
				if(!_dict_.TryGetValue(key, out ret))
				{
					throw new Exception("在名为building_secondary_farm的GDS文件中没有发现key : " + key);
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
				// Passing typeof(building_secondary_farm) tells the dumper which table the two
				// lists belong to.
				externalDumper(typeof(building_secondary_farm), keyList, instanceList);
			}
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
