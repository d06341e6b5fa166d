/*
 * Loads rows of two integer columns into a static table keyed by the level's decimal text and
 * serves per-level lookups from it. Initialize parses each string row through CreateInstance and
 * stores it under GetKeyInDict. AddInstance can insert more rows later, and GetInstance,
 * HasInstance, Find and GetCount all read the same dictionary. GetInstance returns null until
 * Initialize has finished once. TransitionToExternalMode switches lookups to a caller-supplied
 * hook, can first hand the current rows to a dumper, and then empties the table.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
	public sealed class building_secondary_infantrygeneralstatue
	{
		public int secondary_infantrygeneralstatue_lv;
		public int infantry_general_leadership;

		private static Dictionary<string, building_secondary_infantrygeneralstatue> _dict_ = new Dictionary<string, building_secondary_infantrygeneralstatue> ();
		private static bool _isInited_ = false;
		/// <summary>
		/// Only the first completed call loads data; later calls return at once. A repeated level
		/// in data makes Dictionary.Add throw, so the flag below is then never set.
		/// </summary>
		public static void Initialize (List<string[]> data)
		{
			if (_isInited_) {
				return;
			}
			foreach (string[] objArr in data) {
				building_secondary_infantrygeneralstatue temp_obj = CreateInstance (objArr);
				string keyInDict_ = temp_obj.GetKeyInDict ();
				_dict_.Add (keyInDict_, temp_obj);
			}
			_isInited_ = true;
		}
		private static building_secondary_infantrygeneralstatue CreateInstance (string[] objArr)
		{
			building_secondary_infantrygeneralstatue newObj = new building_secondary_infantrygeneralstatue ();

			// Column 0 is the level and column 1 the leadership value. A row with fewer than two
			// cells throws IndexOutOfRangeException.
			newObj.secondary_infantrygeneralstatue_lv = CSVParser.GetAsInt (objArr[0]);
			newObj.infantry_general_leadership = CSVParser.GetAsInt (objArr[1]);
			return newObj;
		}
		private string GetKeyInDict ()
		{
			// Level 5 gives key "5". HasInstance and GetInstance build their keys the same way, so
			// their lookups match stored rows.
			return secondary_infantrygeneralstatue_lv.ToString ();
		}
		public delegate bool building_secondary_infantrygeneralstatueFilter(building_secondary_infantrygeneralstatue obj);
		/// <summary>
		/// Returns a new list of every stored row the filter accepts, in dictionary enumeration
		/// order. An empty table yields an empty list without calling the filter.
		/// </summary>
		public static List<building_secondary_infantrygeneralstatue> Find (building_secondary_infantrygeneralstatueFilter filter)
		{
			if (_externalDataSource_ != null) {
				throw new System.NotImplementedException();
			}
			List<building_secondary_infantrygeneralstatue> result = new List<building_secondary_infantrygeneralstatue>();
			foreach(var kv in _dict_)
			{
				if(filter(kv.Value))
				{
					result.Add(kv.Value);
				}
			}
			return result;
		}
		public static bool HasInstance(int secondary_infantrygeneralstatue_lv)
		{
			string key = secondary_infantrygeneralstatue_lv.ToString();
			return _dict_.ContainsKey(key);
		}
		public static void AddInstance(building_secondary_infantrygeneralstatue obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key))
			{
				UnityEngine.Debug.LogWarning("在名为building_secondary_infantrygeneralstatue的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		public static building_secondary_infantrygeneralstatue GetInstance(int secondary_infantrygeneralstatue_lv)
		{
			if (!_isInited_) {
				return null;
			}
			string key = secondary_infantrygeneralstatue_lv.ToString();
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_infantrygeneralstatue), key) as building_secondary_infantrygeneralstatue;
			}
			building_secondary_infantrygeneralstatue result = null;
			if(!_dict_.TryGetValue(key, out result))
			{
				throw new System.Exception("在名为building_secondary_infantrygeneralstatue的GDS文件中没有发现key : " + key);
			}
			return result;
		}

		/// <summary>
		/// Null means local mode. Once it is set, GetInstance uses it instead of the dictionary and
		/// Find throws.
		/// </summary>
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
				externalDumper(typeof(building_secondary_infantrygeneralstatue), keys, objs);
			}
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
