/*
 * Maps each fortress level to three integer recovery values read from one CSV row, and keeps the
 * rows in a static dictionary keyed by the level's decimal text. Initialize parses and stores
 * every row once, and lookups go through GetInstance, HasInstance and Find. After
 * TransitionToExternalMode, GetInstance asks the supplied hook instead, and the local rows are
 * dropped.
 */
using GDSKit;
namespace GDSKit
{
	//该文件由工具自动生成，任何对此文件的修改都将可能在下次重新生成时被覆盖。
	public sealed class city_defense_repair
	{
		/// <summary>
		/// Serves as the unique key, so each fortress level may appear in only one row.
		/// </summary>
		public int fortress_level;
		public int level_step_one_recovery;
		public int level_step_two_recovery;
		public int level_step_three_recovery;

		/// <summary>
		/// Fortress level 10 is stored under "10".
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, city_defense_repair> _dict_ = new System.Collections.Generic.Dictionary<string, city_defense_repair>();
		private static bool _isInited_ = false;
		public static void Initialize(System.Collections.Generic.List<string[]> data)
		{
			// A repeat call skips parsing entirely and keeps the first load.
			if (_isInited_) return;
			foreach(string[] objArr in data)
			{
				city_defense_repair loadObj = CreateInstance(objArr);
				string keyStr = loadObj.GetKeyInDict();
				// Dictionary.Add throws on a repeated fortress level, aborting the load before
				// _isInited_ becomes true.
				_dict_.Add(keyStr, loadObj);
			}
			_isInited_ = true;
		}

		private static city_defense_repair CreateInstance(string[] objArr)
		{
			city_defense_repair ret = new city_defense_repair();
			// Columns 0 to 3 are read in fixed order: the level, then the step one, two and three
			// values.
			ret.fortress_level = CSVParser.GetAsInt(objArr[0]);
			ret.level_step_one_recovery = CSVParser.GetAsInt(objArr[1]);
			ret.level_step_two_recovery = CSVParser.GetAsInt(objArr[2]);
			ret.level_step_three_recovery = CSVParser.GetAsInt(objArr[3]);

			return ret;
		}

		string GetKeyInDict()
		{
			return fortress_level.ToString();
		}

		static System.Func<System.Type, string, object> _externalDataSource_ = null;
	
		public delegate bool city_defense_repairFilter(city_defense_repair obj);
		public static System.Collections.Generic.List<city_defense_repair> Find(city_defense_repairFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// No filtering is offered against the external source, so Find throws once a hook
				// is set.
				throw new System.NotImplementedException();
			}
			System.Collections.Generic.List<city_defense_repair> retList = new System.Collections.Generic.List<city_defense_repair>();
			foreach(System.Collections.Generic.KeyValuePair<string, city_defense_repair> curPair in _dict_)
			{
				// Each stored row is passed to the filter exactly once.
				if(filter(curPair.Value))
				{
					retList.Add(curPair.Value);
				}
			}
			return retList;
		}

		public static bool HasInstance(int fortress_level)
		{
			string keyStr = fortress_level.ToString();
			return _dict_.ContainsKey(keyStr);
		}

		public static void AddInstance(city_defense_repair obj)
		{
			string keyStr = obj.GetKeyInDict();
			// A level already present causes a warning and no change, in contrast to the exception
			// Initialize raises.
			if(_dict_.ContainsKey(keyStr))
			{
				UnityEngine.Debug.LogWarning("在名为" + "city_defense_repair" + "的GDS文件中已经存在: " + keyStr);
				return;
			}
			_dict_.Add(keyStr, obj);
		}

		public static city_defense_repair GetInstance(int fortress_level)
		{
			// Before Initialize, null is returned even for a level that AddInstance stored.
			if(_isInited_ == false) return null;
			string keyStr = fortress_level.ToString();
			if(_externalDataSource_ != null)
			{
				// A hook result that is not a city_defense_repair becomes null through the as
				// cast.
				return _externalDataSource_(typeof(city_defense_repair), keyStr) as city_defense_repair;
			}
			city_defense_repair ret = null;
			if(_dict_.TryGetValue(keyStr, out ret) == false)
			{
				// A level missing from the dictionary throws in local mode.
				throw new System.Exception("在名为" + "city_defense_repair" + "的GDS文件中没有发现key : " + keyStr);
			}
			return ret;
		}

		public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, System.Collections.Generic.List<string>, System.Collections.Generic.List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump)
			{
				System.Collections.Generic.List<string> keyList = new System.Collections.Generic.List<string>();
				System.Collections.Generic.List<object> valueList = new System.Collections.Generic.List<object>();
				foreach(System.Collections.Generic.KeyValuePair<string, city_defense_repair> curPair in _dict_)
				{
					keyList.Add(curPair.Key);
					valueList.Add(curPair.Value);
				}
				// The dumper receives this type and two lists whose entries at the same index form
				// one key and value pair.
				externalDumper(typeof(city_defense_repair), keyList, valueList);
			}
			// Runs even when doDump is false, so the local rows are lost either way.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			// Reports only local rows: 0 after the switch to external mode.
			return _dict_.Count;
		}
	}
}
