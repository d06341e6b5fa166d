/*
 * Maps each level to a row of two integers, held in a static dictionary that every member of the
 * class shares. Initialize must run first, since GetInstance answers null until it has.
 * AddInstance may then add rows whose level is not yet present. TransitionToExternalMode sends
 * later GetInstance calls to an outside function and drops the local rows, optionally after
 * passing them to a dumper.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
	public sealed class building_secondary_pikemangeneralstatue
	{
		public int secondary_pikemangeneralstatue_lv;
		public int pikeman_general_leadership;

		/// <summary>
		/// The key is the level's decimal text; the value is the parsed row object.
		/// </summary>
		private static Dictionary<string, building_secondary_pikemangeneralstatue> _dict_ = new Dictionary<string, building_secondary_pikemangeneralstatue> ();
		/// <summary>
		/// Set only at the end of a successful Initialize; nothing resets it.
		/// </summary>
		private static bool _isInited_ = false;
		public static void Initialize (List<string[]> data)
		{
			if (_isInited_) {
				return;
			}
			foreach (string[] objArr in data) {
				building_secondary_pikemangeneralstatue temp_obj = CreateInstance (objArr);
				string keyInDict_ = temp_obj.GetKeyInDict ();
				_dict_.Add (keyInDict_, temp_obj);
			}
			_isInited_ = true;
		}
		private static building_secondary_pikemangeneralstatue CreateInstance (string[] objArr)
		{
			building_secondary_pikemangeneralstatue newObj = new building_secondary_pikemangeneralstatue ();

			// Cell order is fixed: level first, then leadership.
			newObj.secondary_pikemangeneralstatue_lv = CSVParser.GetAsInt (objArr[0]);
			newObj.pikeman_general_leadership = CSVParser.GetAsInt (objArr[1]);
			return newObj;
		}
		private string GetKeyInDict ()
		{
			return secondary_pikemangeneralstatue_lv.ToString ();
		}
		public delegate bool building_secondary_pikemangeneralstatueFilter(building_secondary_pikemangeneralstatue obj);
		public static List<building_secondary_pikemangeneralstatue> Find (building_secondary_pikemangeneralstatueFilter filter)
		{
			if (_externalDataSource_ != null) {
				throw new System.NotImplementedException();
			}
			List<building_secondary_pikemangeneralstatue> result = new List<building_secondary_pikemangeneralstatue>();
			foreach(var kv in _dict_)
			{
				// A null filter throws NullReferenceException on the first row. When there are no
				// rows, the filter is never called.
				if(filter(kv.Value))
				{
					result.Add(kv.Value);
				}
			}
			return result;
		}
		public static bool HasInstance(int secondary_pikemangeneralstatue_lv)
		{
			string key = secondary_pikemangeneralstatue_lv.ToString();
			return _dict_.ContainsKey(key);
		}
		public static void AddInstance(building_secondary_pikemangeneralstatue obj)
		{
			// A null obj throws NullReferenceException here, before the duplicate check runs.
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key))
			{
				UnityEngine.Debug.LogWarning("在名为building_secondary_pikemangeneralstatue的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		public static building_secondary_pikemangeneralstatue GetInstance(int secondary_pikemangeneralstatue_lv)
		{
			if (!_isInited_) {
				return null;
			}
			string key = secondary_pikemangeneralstatue_lv.ToString();
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_pikemangeneralstatue), key) as building_secondary_pikemangeneralstatue;
			}
			building_secondary_pikemangeneralstatue result = null;
			if(!_dict_.TryGetValue(key, out result))
			{
				throw new System.Exception("在名为building_secondary_pikemangeneralstatue的GDS文件中没有发现key : " + key);
			}
			return result;
		}

		private static System.Func<System.Type, string, object> _externalDataSource_;
		public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, List<string>, List<object>> externalDumper)
		{
			// Passing a null hook returns the class to dictionary lookups, but with the table
			// emptied below.
			_externalDataSource_ = externalHook;
			if(doDump)
			{
				var keys = new List<string>();
				var objs = new List<object>();
				// Keys and objs are filled in the same pass, so index i in each list belongs to
				// the same row.
				foreach(var kv in _dict_)
				{
					keys.Add(kv.Key);
					objs.Add (kv.Value);
				}
				externalDumper(typeof(building_secondary_pikemangeneralstatue), keys, objs);
			}
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
