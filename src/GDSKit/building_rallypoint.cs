/*
 * Looks up rows of rallypoint_level and squad_count by level. Initialize takes the rows as string
 * arrays, runs once and fills a static dictionary. GetInstance then reads that dictionary, or asks
 * the installed hook instead after TransitionToExternalMode. The dictionary is the only shared
 * state, and the transition empties it after an optional dump.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_rallypoint
	{
		public int rallypoint_level;
		public int squad_count;

		public delegate bool building_rallypointFilter(building_rallypoint obj);
		private static Dictionary<string, building_rallypoint> _dict_ = new Dictionary<string, building_rallypoint>();
		/// <summary>
		/// Set only after every row is stored; it gates GetInstance but not HasInstance, Find,
		/// AddInstance or GetCount.
		/// </summary>
		private static bool _isInited_ = false;


		public static void Initialize(List<string[]> data)
		{
			// A later call does nothing, so any data passed to it is dropped.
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
		static private building_rallypoint CreateInstance(string[] objArr)
		{
			var ret = new building_rallypoint();			
			// Column 0 becomes the key and column 1 becomes squad_count; extra columns are
			// ignored.
			ret.rallypoint_level=CSVParser.GetAsInt(objArr[0]);
			ret.squad_count=CSVParser.GetAsInt(objArr[1]);
						return ret;
		}		
		string GetKeyInDict()
		{
			return this.rallypoint_level.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_rallypoint> Find(building_rallypointFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// Find has no external path: once a hook is installed it always throws, because
				// the local rows were cleared.
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_rallypoint>();
			foreach (var item in _dict_)
			{
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(int	rallypoint_level)
		{
			string[] keys = new string[]
			{
				rallypoint_level.ToString(),
			};
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_rallypoint obj)
		{
			string key = obj.GetKeyInDict();
			// A duplicate level is logged and skipped, so the first object is kept; Initialize
			// throws on duplicates instead.
			if (_dict_.ContainsKey(key))
			{
				Debug.LogWarning("在名为building_rallypoint的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_rallypoint GetInstance(int	rallypoint_level)
		{
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				rallypoint_level.ToString(),
			};
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				// The as cast turns a hook result of another type, or null, into null instead of
				// throwing.
				return _externalDataSource_(typeof(building_rallypoint), key) as building_rallypoint;
			}
			else
			{
				building_rallypoint ret = null;
				if(!_dict_.TryGetValue(key, out ret))
				{
					throw new Exception("在名为building_rallypoint的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(building_rallypoint), keyList, instanceList);
			}
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
