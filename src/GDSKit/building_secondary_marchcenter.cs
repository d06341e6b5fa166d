/*
 * Keeps a static lookup of two-integer rows per level, filled from string rows and queried by
 * level. Initialize and AddInstance write the dictionary, keyed by the level's ToString text.
 * GetInstance, HasInstance, Find and GetCount read it. Once TransitionToExternalMode sets a hook,
 * GetInstance goes through the hook, Find throws, and the local table is empty.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
	public sealed class building_secondary_marchcenter
	{
		public int secondary_marchcenter_lv;
		public int other_region_march_speed;

		private static Dictionary<string, building_secondary_marchcenter> _dict_ = new Dictionary<string, building_secondary_marchcenter> ();
		private static bool _isInited_ = false;
		public static void Initialize (List<string[]> data)
		{
			if (_isInited_) {
				return;
			}
			foreach (string[] objArr in data) {
				building_secondary_marchcenter temp_obj = CreateInstance (objArr);
				string keyInDict_ = temp_obj.GetKeyInDict ();
				_dict_.Add (keyInDict_, temp_obj);
			}
			_isInited_ = true;
		}
		private static building_secondary_marchcenter CreateInstance (string[] objArr)
		{
			building_secondary_marchcenter newObj = new building_secondary_marchcenter ();

			// The level is in cell 0 and the speed value in cell 1.
			newObj.secondary_marchcenter_lv = CSVParser.GetAsInt (objArr[0]);
			newObj.other_region_march_speed = CSVParser.GetAsInt (objArr[1]);
			return newObj;
		}
		private string GetKeyInDict ()
		{
			return secondary_marchcenter_lv.ToString ();
		}
		public delegate bool building_secondary_marchcenterFilter(building_secondary_marchcenter obj);
		public static List<building_secondary_marchcenter> Find (building_secondary_marchcenterFilter filter)
		{
			// In external mode the rows are no longer held locally, so filtering is refused with
			// NotImplementedException instead of returning an empty result.
			if (_externalDataSource_ != null) {
				throw new System.NotImplementedException();
			}
			List<building_secondary_marchcenter> result = new List<building_secondary_marchcenter>();
			foreach(var kv in _dict_)
			{
				if(filter(kv.Value))
				{
					result.Add(kv.Value);
				}
			}
			return result;
		}
		public static bool HasInstance(int secondary_marchcenter_lv)
		{
			string key = secondary_marchcenter_lv.ToString();
			// Checks only the local table and ignores both the init flag and the hook. After the
			// switch to external mode it reports false unless AddInstance has added the level.
			return _dict_.ContainsKey(key);
		}
		public static void AddInstance(building_secondary_marchcenter obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key))
			{
				UnityEngine.Debug.LogWarning("在名为building_secondary_marchcenter的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		public static building_secondary_marchcenter GetInstance(int secondary_marchcenter_lv)
		{
			if (!_isInited_) {
				return null;
			}
			string key = secondary_marchcenter_lv.ToString();
			if(_externalDataSource_ != null)
			{
				// The hook receives this type and the key text. If it returns null or an object of
				// another type, the as cast makes the result null.
				return _externalDataSource_(typeof(building_secondary_marchcenter), key) as building_secondary_marchcenter;
			}
			building_secondary_marchcenter result = null;
			if(!_dict_.TryGetValue(key, out result))
			{
				// For example, if level 7 is absent from the table, this throws with key "7" in
				// the message.
				throw new System.Exception("在名为building_secondary_marchcenter的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(building_secondary_marchcenter), keys, objs);
			}
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
