/*
 * Stores level-keyed rows of two integers in one static dictionary and looks them up by level.
 * Rows enter through Initialize, which loads once, or AddInstance, one at a time. Reads go through
 * GetInstance, HasInstance, Find and GetCount. After TransitionToExternalMode, GetInstance calls
 * the supplied hook and the dictionary is left empty.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
	public sealed class building_secondary_robcenter
	{
		public int secondary_robcenter_lv;
		public int city_pvp_load;

		/// <summary>
		/// Filled by Initialize and AddInstance, and cleared by TransitionToExternalMode.
		/// </summary>
		private static Dictionary<string, building_secondary_robcenter> _dict_ = new Dictionary<string, building_secondary_robcenter> ();
		private static bool _isInited_ = false;
		public static void Initialize (List<string[]> data)
		{
			if (_isInited_) {
				return;
			}
			foreach (string[] objArr in data) {
				building_secondary_robcenter temp_obj = CreateInstance (objArr);
				string keyInDict_ = temp_obj.GetKeyInDict ();
				_dict_.Add (keyInDict_, temp_obj);
			}
			_isInited_ = true;
		}
		private static building_secondary_robcenter CreateInstance (string[] objArr)
		{
			building_secondary_robcenter newObj = new building_secondary_robcenter ();

			// The level comes from cell 0 and the load value from cell 1.
			newObj.secondary_robcenter_lv = CSVParser.GetAsInt (objArr[0]);
			newObj.city_pvp_load = CSVParser.GetAsInt (objArr[1]);
			return newObj;
		}
		private string GetKeyInDict ()
		{
			return secondary_robcenter_lv.ToString ();
		}
		public delegate bool building_secondary_robcenterFilter(building_secondary_robcenter obj);
		/// <summary>
		/// Each row is passed to the filter once. The result is a fresh list, so adding to it does
		/// not change the table.
		/// </summary>
		public static List<building_secondary_robcenter> Find (building_secondary_robcenterFilter filter)
		{
			if (_externalDataSource_ != null) {
				throw new System.NotImplementedException();
			}
			List<building_secondary_robcenter> result = new List<building_secondary_robcenter>();
			foreach(var kv in _dict_)
			{
				if(filter(kv.Value))
				{
					result.Add(kv.Value);
				}
			}
			return result;
		}
		public static bool HasInstance(int secondary_robcenter_lv)
		{
			// Uses the same key form as GetKeyInDict: level 2 looks up "2".
			string key = secondary_robcenter_lv.ToString();
			return _dict_.ContainsKey(key);
		}
		public static void AddInstance(building_secondary_robcenter obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key))
			{
				UnityEngine.Debug.LogWarning("在名为building_secondary_robcenter的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		public static building_secondary_robcenter GetInstance(int secondary_robcenter_lv)
		{
			// The init flag is checked first, so even in external mode this returns null if
			// Initialize never ran.
			if (!_isInited_) {
				return null;
			}
			string key = secondary_robcenter_lv.ToString();
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_robcenter), key) as building_secondary_robcenter;
			}
			building_secondary_robcenter result = null;
			if(!_dict_.TryGetValue(key, out result))
			{
				throw new System.Exception("在名为building_secondary_robcenter的GDS文件中没有发现key : " + key);
			}
			return result;
		}

		private static System.Func<System.Type, string, object> _externalDataSource_;
		public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump)
			{
				var keys = new List<string>();
				var objs = new List<object>();
				foreach(var kv in _dict_)
				{
					keys.Add(kv.Key);
					objs.Add (kv.Value);
				}
				externalDumper(typeof(building_secondary_robcenter), keys, objs);
			}
			_dict_.Clear();
		}
		public static int GetCount()
		{
			// Counts only the local rows. In external mode this is 0 unless rows were added
			// afterwards.
			return _dict_.Count;
		}
	}
}
