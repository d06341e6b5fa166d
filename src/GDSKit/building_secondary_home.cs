/*
 * Stores silver_rate and silver_collectlimit for each secondary_home_lv in a static dictionary
 * that all callers share. Loading happens once through Initialize. Reads go through GetInstance,
 * which throws for an unknown level, or through HasInstance and Find, which look only at local
 * rows. TransitionToExternalMode hands GetInstance to an external hook and clears the local rows,
 * optionally passing them to a dumper first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_secondary_home
	{
		public int secondary_home_lv;
		public int silver_rate;
		public int silver_collectlimit;

		public delegate bool building_secondary_homeFilter(building_secondary_home obj);
		private static Dictionary<string, building_secondary_home> _dict_ = new Dictionary<string, building_secondary_home>();
		/// <summary>
		/// Never reset to false, not even by TransitionToExternalMode, so Initialize cannot reload
		/// the table after it has succeeded.
		/// </summary>
		private static bool _isInited_ = false;


		public static void Initialize(List<string[]> data)
		{
			if (_isInited_) 
				return;

			foreach (var objArr in data)
			{
				// A null row, or one shorter than three entries, makes CreateInstance throw and
				// leaves the load incomplete.
				var obj = CreateInstance(objArr);
				string key = obj.GetKeyInDict();
				_dict_.Add(key, obj);
			}
			_isInited_ = true;
		}
		static private building_secondary_home CreateInstance(string[] objArr)
		{
			var ret = new building_secondary_home();			
			ret.secondary_home_lv=CSVParser.GetAsInt(objArr[0]);
			ret.silver_rate=CSVParser.GetAsInt(objArr[1]);
			ret.silver_collectlimit=CSVParser.GetAsInt(objArr[2]);
						return ret;
		}		
		string GetKeyInDict()
		{
			return this.secondary_home_lv.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_secondary_home> Find(building_secondary_homeFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_secondary_home>();
			foreach (var item in _dict_)
			{
				// Rows are visited in Dictionary enumeration order, so the result is not sorted by
				// level.
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(int	secondary_home_lv)
		{
			string[] keys = new string[]
			{
				secondary_home_lv.ToString(),
			};
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_secondary_home obj)
		{
			string key = obj.GetKeyInDict();
			if (_dict_.ContainsKey(key))
			{
				// The warning names the duplicate key; the passed object is discarded and the
				// stored one is kept.
				Debug.LogWarning("在名为building_secondary_home的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_secondary_home GetInstance(int	secondary_home_lv)
		{
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				secondary_home_lv.ToString(),
			};
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_home), key) as building_secondary_home;
			}
			else
			{
				building_secondary_home ret = null;
				// TryGetValue tests for the level and fetches the row in a single probe.
				if(!_dict_.TryGetValue(key, out ret))
				{
					throw new Exception("在名为building_secondary_home的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(building_secondary_home), keyList, instanceList);
			}
			// Clearing runs whether or not doDump is set, so the rows are lost locally unless they
			// were dumped.
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
