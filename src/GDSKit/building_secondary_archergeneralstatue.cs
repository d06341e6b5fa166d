/*
 * Gives the archer_general_leadership value for each secondary_archergeneralstatue_lv, loaded once
 * into a static dictionary keyed by that level. Initialize parses the string rows and marks the
 * table ready. GetInstance then returns the matching row, or throws when it is missing. Callers
 * can add rows later, test for them, filter them, or move lookups to an external source through
 * TransitionToExternalMode, which empties the local table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_secondary_archergeneralstatue
	{
		public int secondary_archergeneralstatue_lv;
		public int archer_general_leadership;

		public delegate bool building_secondary_archergeneralstatueFilter(building_secondary_archergeneralstatue obj);
		private static Dictionary<string, building_secondary_archergeneralstatue> _dict_ = new Dictionary<string, building_secondary_archergeneralstatue>();
		private static bool _isInited_ = false;


		public static void Initialize(List<string[]> data)
		{
			// Guards against loading twice: without it, a second Initialize would throw on the
			// first level already stored.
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
		static private building_secondary_archergeneralstatue CreateInstance(string[] objArr)
		{
			var ret = new building_secondary_archergeneralstatue();			
			// Both columns go through CSVParser.GetAsInt; column 0 is the level used as the key
			// and column 1 is the leadership.
			ret.secondary_archergeneralstatue_lv=CSVParser.GetAsInt(objArr[0]);
			ret.archer_general_leadership=CSVParser.GetAsInt(objArr[1]);
						return ret;
		}		
		string GetKeyInDict()
		{
			return this.secondary_archergeneralstatue_lv.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_secondary_archergeneralstatue> Find(building_secondary_archergeneralstatueFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_secondary_archergeneralstatue>();
			foreach (var item in _dict_)
			{
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(int	secondary_archergeneralstatue_lv)
		{
			string[] keys = new string[]
			{
				secondary_archergeneralstatue_lv.ToString(),
			};
			// Checks only the local dictionary and ignores the external hook, so after the
			// transition it is false for every level, even when the hook can supply the row.
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_secondary_archergeneralstatue obj)
		{
			// Works before or after Initialize, but rows added before it stay invisible to
			// GetInstance until Initialize has run; a row whose level already exists is logged and
			// dropped.
			string key = obj.GetKeyInDict();
			if (_dict_.ContainsKey(key))
			{
				Debug.LogWarning("在名为building_secondary_archergeneralstatue的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_secondary_archergeneralstatue GetInstance(int	secondary_archergeneralstatue_lv)
		{
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				secondary_archergeneralstatue_lv.ToString(),
			};
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				// For level 4 the hook is called with this type and the key "4", and the hook
				// decides what to return.
				return _externalDataSource_(typeof(building_secondary_archergeneralstatue), key) as building_secondary_archergeneralstatue;
			}
			else
			{
				building_secondary_archergeneralstatue ret = null;
				if(!_dict_.TryGetValue(key, out ret))
				{
					throw new Exception("在名为building_secondary_archergeneralstatue的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(building_secondary_archergeneralstatue), keyList, instanceList);
			}
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
