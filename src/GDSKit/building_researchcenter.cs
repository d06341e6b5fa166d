/*
 * Stores rows of researchcenter_lv and research_speed, both integers, in a static dictionary keyed
 * by level. Call Initialize once, then GetInstance, HasInstance, Find or GetCount; AddInstance can
 * append rows at any time. After TransitionToExternalMode, GetInstance defers to the supplied hook
 * and the dictionary is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_researchcenter
	{
		public int researchcenter_lv;
		public int research_speed;

		public delegate bool building_researchcenterFilter(building_researchcenter obj);
		/// <summary>
		/// Find and the dump follow Dictionary enumeration order, which is not guaranteed to match
		/// the order of the input rows.
		/// </summary>
		private static Dictionary<string, building_researchcenter> _dict_ = new Dictionary<string, building_researchcenter>();
		private static bool _isInited_ = false;


		public static void Initialize(List<string[]> data)
		{
			if (_isInited_) 
				return;

			foreach (var objArr in data)
			{
				var obj = CreateInstance(objArr);
				string key = obj.GetKeyInDict();
				// Each instance is stored under the key it computes for itself, so GetKeyInDict
				// must stay consistent with the key that GetInstance and HasInstance build.
				_dict_.Add(key, obj);
			}
			_isInited_ = true;
		}
		static private building_researchcenter CreateInstance(string[] objArr)
		{
			var ret = new building_researchcenter();			
			ret.researchcenter_lv=CSVParser.GetAsInt(objArr[0]);
			ret.research_speed=CSVParser.GetAsInt(objArr[1]);
						return ret;
		}		
		string GetKeyInDict()
		{
			return this.researchcenter_lv.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_researchcenter> Find(building_researchcenterFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_researchcenter>();
			// The filter is called once per stored row, and a null filter throws
			// NullReferenceException as soon as there is a row; an empty table returns an empty
			// list.
			foreach (var item in _dict_)
			{
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(int	researchcenter_lv)
		{
			string[] keys = new string[]
			{
				researchcenter_lv.ToString(),
			};
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_researchcenter obj)
		{
			string key = obj.GetKeyInDict();
			if (_dict_.ContainsKey(key))
			{
				Debug.LogWarning("在名为building_researchcenter的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_researchcenter GetInstance(int	researchcenter_lv)
		{
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				researchcenter_lv.ToString(),
			};
			// With only one key part the join adds no separator: researchcenter_lv 12 gives "12".
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_researchcenter), key) as building_researchcenter;
			}
			else
			{
				building_researchcenter ret = null;
				if(!_dict_.TryGetValue(key, out ret))
				{
					throw new Exception("在名为building_researchcenter的GDS文件中没有发现key : " + key);
				}
				return ret;
			}
		}
		
		static System.Func<Type, string, object> _externalDataSource_ = null;
		// 转换到外部数据源模式
		static public void TransitionToExternalMode(System.Func<Type, string, object> externalHook, bool doDump, System.Action<Type, System.Collections.Generic.List<string>, System.Collections.Generic.List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			
			// The dumper is called only when doDump is true and receives the rows before they are
			// cleared; externalDumper may be null when doDump is false.
			if(doDump)
			{
				System.Collections.Generic.List<string> keyList = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<object> instanceList = new System.Collections.Generic.List<object>();
				foreach (var item in _dict_)
				{
					keyList.Add(item.Key);
					instanceList.Add(item.Value);
				}
				externalDumper(typeof(building_researchcenter), keyList, instanceList);
			}
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
