/*
 * Holds a static, level-keyed table of rows with three integer columns and answers lookups by
 * level. Rows arrive as string arrays through Initialize, which converts each one with
 * CreateInstance and files it under the level text. AddInstance inserts single rows afterwards.
 * Lookups use the dictionary until TransitionToExternalMode installs a hook; after that,
 * GetInstance asks the hook and the dictionary is emptied.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
	public sealed class building_secondary_loggingcamp
	{
		public int secondary_loggingcamp_lv;
		public int wood_rate;
		public int wood_collectlimit;

		private static Dictionary<string, building_secondary_loggingcamp> _dict_ = new Dictionary<string, building_secondary_loggingcamp> ();
		private static bool _isInited_ = false;
		public static void Initialize (List<string[]> data)
		{
			if (_isInited_) {
				return;
			}
			foreach (string[] objArr in data) {
				building_secondary_loggingcamp temp_obj = CreateInstance (objArr);
				string keyInDict_ = temp_obj.GetKeyInDict ();
				_dict_.Add (keyInDict_, temp_obj);
			}
			_isInited_ = true;
		}
		private static building_secondary_loggingcamp CreateInstance (string[] objArr)
		{
			building_secondary_loggingcamp newObj = new building_secondary_loggingcamp ();

			// Cells are read by position: 0 is the level, 1 the rate and 2 the collect limit. A
			// shorter row throws before anything is stored.
			newObj.secondary_loggingcamp_lv = CSVParser.GetAsInt (objArr[0]);
			newObj.wood_rate = CSVParser.GetAsInt (objArr[1]);
			newObj.wood_collectlimit = CSVParser.GetAsInt (objArr[2]);
			return newObj;
		}
		private string GetKeyInDict ()
		{
			return secondary_loggingcamp_lv.ToString ();
		}
		public delegate bool building_secondary_loggingcampFilter(building_secondary_loggingcamp obj);
		public static List<building_secondary_loggingcamp> Find (building_secondary_loggingcampFilter filter)
		{
			if (_externalDataSource_ != null) {
				throw new System.NotImplementedException();
			}
			List<building_secondary_loggingcamp> result = new List<building_secondary_loggingcamp>();
			foreach(var kv in _dict_)
			{
				if(filter(kv.Value))
				{
					result.Add(kv.Value);
				}
			}
			return result;
		}
		public static bool HasInstance(int secondary_loggingcamp_lv)
		{
			string key = secondary_loggingcamp_lv.ToString();
			return _dict_.ContainsKey(key);
		}
		public static void AddInstance(building_secondary_loggingcamp obj)
		{
			string key = obj.GetKeyInDict();
			// A duplicate level only logs a warning that includes the key, and the existing row is
			// kept. AddInstance does not set the init flag, so GetInstance still returns null
			// until Initialize has run.
			if(_dict_.ContainsKey(key))
			{
				UnityEngine.Debug.LogWarning("在名为building_secondary_loggingcamp的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		public static building_secondary_loggingcamp GetInstance(int secondary_loggingcamp_lv)
		{
			// Before Initialize completes, this returns null rather than throwing, even for a
			// level that is present.
			if (!_isInited_) {
				return null;
			}
			string key = secondary_loggingcamp_lv.ToString();
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(building_secondary_loggingcamp), key) as building_secondary_loggingcamp;
			}
			building_secondary_loggingcamp result = null;
			if(!_dict_.TryGetValue(key, out result))
			{
				throw new System.Exception("在名为building_secondary_loggingcamp的GDS文件中没有发现key : " + key);
			}
			return result;
		}

		private static System.Func<System.Type, string, object> _externalDataSource_;
		public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, List<string>, List<object>> externalDumper)
		{
			// The hook is stored before any dumping. The table is cleared whether or not doDump is
			// true, so afterwards HasInstance is false and GetCount is 0 until AddInstance adds
			// rows again.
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
				externalDumper(typeof(building_secondary_loggingcamp), keys, objs);
			}
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
