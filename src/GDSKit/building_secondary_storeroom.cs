/*
 * Builds a static table of storage rows, seven integers each, keyed by level, and returns them by
 * level. Initialize converts every string row via CreateInstance and adds it under the level text.
 * AddInstance inserts further rows, but only for new levels. Reads come from the same dictionary
 * until TransitionToExternalMode installs a hook; the hook then serves GetInstance and the
 * dictionary is cleared.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
	public sealed class building_secondary_storeroom
	{
		public int secondary_storeroom_lv;
		public int own_foodlimit;
		public int own_woodlimit;
		public int own_silverlimit;
		public int protect_foodlimit;
		public int protect_woodlimit;
		public int protect_silverlimit;

		private static Dictionary<string, building_secondary_storeroom> _dict_ = new Dictionary<string, building_secondary_storeroom> ();
		private static bool _isInited_ = false;
		public static void Initialize (List<string[]> data)
		{
			if (_isInited_) {
				return;
			}
			foreach (string[] objArr in data) {
				building_secondary_storeroom temp_obj = CreateInstance (objArr);
				string keyInDict_ = temp_obj.GetKeyInDict ();
				_dict_.Add (keyInDict_, temp_obj);
			}
			_isInited_ = true;
		}
		private static building_secondary_storeroom CreateInstance (string[] objArr)
		{
			building_secondary_storeroom newObj = new building_secondary_storeroom ();

			// Cell 0 is the level, cells 1 to 3 the own limits for food, wood and silver, and
			// cells 4 to 6 the protect limits in the same order.
			newObj.secondary_storeroom_lv = CSVParser.GetAsInt (objArr[0]);
			newObj.own_foodlimit = CSVParser.GetAsInt (objArr[1]);
			newObj.own_woodlimit = CSVParser.GetAsInt (objArr[2]);
			newObj.own_silverlimit = CSVParser.GetAsInt (objArr[3]);
			newObj.protect_foodlimit = CSVParser.GetAsInt (objArr[4]);
			newObj.protect_woodlimit = CSVParser.GetAsInt (objArr[5]);
			newObj.protect_silverlimit = CSVParser.GetAsInt (objArr[6]);
			return newObj;
		}
		private string GetKeyInDict ()
		{
			return secondary_storeroom_lv.ToString ();
		}
		/// <summary>
		/// Filter signature for Find: return true to keep a row.
		/// </summary>
		public delegate bool building_secondary_storeroomFilter(building_secondary_storeroom obj);
		public static List<building_secondary_storeroom> Find (building_secondary_storeroomFilter filter)
		{
			// Find works only on the local table; in external mode it throws before reading
			// anything.
			if (_externalDataSource_ != null) {
				throw new System.NotImplementedException();
			}
			List<building_secondary_storeroom> result = new List<building_secondary_storeroom>();
			foreach(var kv in _dict_)
			{
				if(filter(kv.Value))
				{
					result.Add(kv.Value);
				}
			}
			return result;
		}
		public static bool HasInstance(int secondary_storeroom_lv)
		{
			string key = secondary_storeroom_lv.ToString();
			return _dict_.ContainsKey(key);
		}
		public static void AddInstance(building_secondary_storeroom obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key))
			{
				// The first row stored for a level wins, and the rejected obj is not kept
				// anywhere.
				UnityEngine.Debug.LogWarning("在名为building_secondary_storeroom的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		public static building_secondary_storeroom GetInstance(int secondary_storeroom_lv)
		{
			if (!_isInited_) {
				return null;
			}
			string key = secondary_storeroom_lv.ToString();
			if(_externalDataSource_ != null)
			{
				// Results from the hook are not cached in the dictionary, so each call goes to the
				// hook again.
				return _externalDataSource_(typeof(building_secondary_storeroom), key) as building_secondary_storeroom;
			}
			building_secondary_storeroom result = null;
			if(!_dict_.TryGetValue(key, out result))
			{
				throw new System.Exception("在名为building_secondary_storeroom的GDS文件中没有发现key : " + key);
			}
			return result;
		}

		private static System.Func<System.Type, string, object> _externalDataSource_;
		public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, List<string>, List<object>> externalDumper)
		{
			// When doDump is false the dumper is never invoked, so externalDumper may then be
			// null.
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
				externalDumper(typeof(building_secondary_storeroom), keys, objs);
			}
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
