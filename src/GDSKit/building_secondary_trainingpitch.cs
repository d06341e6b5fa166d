/*
 * Keeps a static dictionary from level text to rows of three integers and serves lookups by level.
 * Initialize fills it once from parsed string rows, AddInstance adds single rows, and the read
 * methods query it. TransitionToExternalMode redirects GetInstance to a caller's function,
 * optionally reports the current rows to a dumper, and empties the table.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
	public sealed class building_secondary_trainingpitch
	{
		public int secondary_trainingpitch_lv;
		public int troop_capacity;
		public int train_speed;

		private static Dictionary<string, building_secondary_trainingpitch> _dict_ = new Dictionary<string, building_secondary_trainingpitch> ();
		/// <summary>
		/// Keeps Initialize from loading twice and makes GetInstance return null until it is set.
		/// </summary>
		private static bool _isInited_ = false;
		public static void Initialize (List<string[]> data)
		{
			if (_isInited_) {
				return;
			}
			foreach (string[] objArr in data) {
				building_secondary_trainingpitch temp_obj = CreateInstance (objArr);
				string keyInDict_ = temp_obj.GetKeyInDict ();
				_dict_.Add (keyInDict_, temp_obj);
			}
			_isInited_ = true;
		}
		private static building_secondary_trainingpitch CreateInstance (string[] objArr)
		{
			building_secondary_trainingpitch newObj = new building_secondary_trainingpitch ();

			// Cell 0 is the level, 1 the troop capacity and 2 the train speed. Any cells beyond
			// index 2 are ignored.
			newObj.secondary_trainingpitch_lv = CSVParser.GetAsInt (objArr[0]);
			newObj.troop_capacity = CSVParser.GetAsInt (objArr[1]);
			newObj.train_speed = CSVParser.GetAsInt (objArr[2]);
			return newObj;
		}
		private string GetKeyInDict ()
		{
			return secondary_trainingpitch_lv.ToString ();
		}
		public delegate bool building_secondary_trainingpitchFilter(building_secondary_trainingpitch obj);
		public static List<building_secondary_trainingpitch> Find (building_secondary_trainingpitchFilter filter)
		{
			if (_externalDataSource_ != null) {
				throw new System.NotImplementedException();
			}
			List<building_secondary_trainingpitch> result = new List<building_secondary_trainingpitch>();
			foreach(var kv in _dict_)
			{
				if(filter(kv.Value))
				{
					result.Add(kv.Value);
				}
			}
			return result;
		}
		public static bool HasInstance(int secondary_trainingpitch_lv)
		{
			// Level 10 becomes "10". There is no init or hook check, so the answer reflects only
			// the local table.
			string key = secondary_trainingpitch_lv.ToString();
			return _dict_.ContainsKey(key);
		}
		public static void AddInstance(building_secondary_trainingpitch obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key))
			{
				UnityEngine.Debug.LogWarning("在名为building_secondary_trainingpitch的GDS文件中已经存在: " + key);
				return;
			}
			// Adding before Initialize is allowed, but Initialize will later throw if its data
			// repeats this level.
			_dict_.Add(key, obj);
		}
		public static building_secondary_trainingpitch GetInstance(int secondary_trainingpitch_lv)
		{
			if (!_isInited_) {
				return null;
			}
			string key = secondary_trainingpitch_lv.ToString();
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_trainingpitch), key) as building_secondary_trainingpitch;
			}
			building_secondary_trainingpitch result = null;
			// TryGetValue does a single lookup. On a miss this throws with the key text rather
			// than returning null.
			if(!_dict_.TryGetValue(key, out result))
			{
				throw new System.Exception("在名为building_secondary_trainingpitch的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(building_secondary_trainingpitch), keys, objs);
			}
			// The dumped lists still hold the row objects after Clear, since Clear only removes
			// them from the dictionary.
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
