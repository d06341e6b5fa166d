/*
 * Keeps the cavalry_general_leadership for each secondary_cavalrygeneralstatue_lv as instances in
 * a static dictionary keyed by the level's string form. Initialize builds the instances from
 * string rows once, and GetInstance serves them afterwards. AddInstance can add more rows without
 * touching any external store. TransitionToExternalMode reroutes GetInstance through a hook and
 * may first pass every current key and instance to a dumper before clearing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class building_secondary_cavalrygeneralstatue
	{
		public int secondary_cavalrygeneralstatue_lv;
		public int cavalry_general_leadership;

		public delegate bool building_secondary_cavalrygeneralstatueFilter(building_secondary_cavalrygeneralstatue obj);
		private static Dictionary<string, building_secondary_cavalrygeneralstatue> _dict_ = new Dictionary<string, building_secondary_cavalrygeneralstatue>();
		/// <summary>
		/// Stays false if Initialize throws partway, so GetInstance keeps returning null while the
		/// partly filled dictionary still answers HasInstance and GetCount.
		/// </summary>
		private static bool _isInited_ = false;


		public static void Initialize(List<string[]> data)
		{
			if (_isInited_) 
				return;

			foreach (var objArr in data)
			{
				var obj = CreateInstance(objArr);
				string key = obj.GetKeyInDict();
				// A repeated level throws ArgumentException from Dictionary.Add and stops the
				// load.
				_dict_.Add(key, obj);
			}
			_isInited_ = true;
		}
		static private building_secondary_cavalrygeneralstatue CreateInstance(string[] objArr)
		{
			var ret = new building_secondary_cavalrygeneralstatue();			
			ret.secondary_cavalrygeneralstatue_lv=CSVParser.GetAsInt(objArr[0]);
			ret.cavalry_general_leadership=CSVParser.GetAsInt(objArr[1]);
						return ret;
		}		
		string GetKeyInDict()
		{
			// The key depends only on the level, so two rows with the same level and different
			// leadership values collide.
			return this.secondary_cavalrygeneralstatue_lv.ToString();
		}

		// filter : return true 表示属性可以添加到返回列表中
		static public System.Collections.Generic.List<building_secondary_cavalrygeneralstatue> Find(building_secondary_cavalrygeneralstatueFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				throw new NotImplementedException();
			}
			var lsRet = new System.Collections.Generic.List<building_secondary_cavalrygeneralstatue>();
			// The returned list is new, but its elements are the stored instances, so changing a
			// field through it changes what GetInstance returns later.
			foreach (var item in _dict_)
			{
				if(filter(item.Value))
					lsRet.Add(item.Value);
			}
			return lsRet;
		}
		
		static public bool HasInstance(int	secondary_cavalrygeneralstatue_lv)
		{
			string[] keys = new string[]
			{
				secondary_cavalrygeneralstatue_lv.ToString(),
			};
			return _dict_.ContainsKey(string.Join("_", keys));
		}

		/// 注意：此种方式添加对象不会更新外部数据源
		static public void AddInstance(building_secondary_cavalrygeneralstatue obj)
		{
			string key = obj.GetKeyInDict();
			if (_dict_.ContainsKey(key))
			{
				Debug.LogWarning("在名为building_secondary_cavalrygeneralstatue的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}

		static public building_secondary_cavalrygeneralstatue GetInstance(int	secondary_cavalrygeneralstatue_lv)
		{
			if(!_isInited_)
				return null;
			string[] keys = new string[]
			{
				secondary_cavalrygeneralstatue_lv.ToString(),
			};
			string key = string.Join("_", keys);
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_cavalrygeneralstatue), key) as building_secondary_cavalrygeneralstatue;
			}
			else
			{
				building_secondary_cavalrygeneralstatue ret = null;
				if(!_dict_.TryGetValue(key, out ret))
				{
					// Reached only in dictionary mode after Initialize; the message carries the
					// key that was looked up.
					throw new Exception("在名为building_secondary_cavalrygeneralstatue的GDS文件中没有发现key : " + key);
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
				// Keys and instances are added together, so keyList[i] is always the key of
				// instanceList[i].
				foreach (var item in _dict_)
				{
					keyList.Add(item.Key);
					instanceList.Add(item.Value);
				}
				externalDumper(typeof(building_secondary_cavalrygeneralstatue), keyList, instanceList);
			}
			_dict_.Clear();
		}

		static public int GetCount()
		{
			return _dict_.Count;
		}
	}
	}
