/*
 * Loads city war tile rows into a static dictionary keyed by the tile_id string. Each row yields a
 * tile id, a squad list with four positional fields per squad, a list of integer positions, and
 * three integer scores or counts. Initialize must run first, because GetInstance returns null
 * until it has. TransitionToExternalMode then redirects GetInstance to a hook, optionally dumps
 * the stored pairs, and empties the dictionary.
 */
using GDSKit;
namespace GDSKit
{
	//该文件由工具自动生成，任何对此文件的修改都将可能在下次重新生成时被覆盖。
	public sealed class citywar_tile
	{
		public string tile_id;
		/// <summary>
		/// Parsed from column 1, with one entry per struct string.
		/// </summary>
		public composed_squad[] squad;
		/// <summary>
		/// Empty until CreateInstance appends the ints parsed from column 2.
		/// </summary>
		public System.Collections.Generic.List<int> positions = new System.Collections.Generic.List<int>();
		public int score_first_kill;
		/// <summary>
		/// Read from column 4 as its own value; nothing in this class compares it with the length
		/// of squad.
		/// </summary>
		public int squad_count;
		public int score_per_minute;

		/// <summary>
		/// The key is tile_id as written, so "t1" and "T1" would be separate entries.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, citywar_tile> _dict_ = new System.Collections.Generic.Dictionary<string, citywar_tile>();
		private static bool _isInited_ = false;
		public static void Initialize(System.Collections.Generic.List<string[]> data)
		{
			// Later calls return immediately and load nothing.
			if (_isInited_) return;
			foreach(string[] objArr in data)
			{
				citywar_tile loadObj = CreateInstance(objArr);
				string keyStr = loadObj.GetKeyInDict();
				// A duplicate tile_id makes Dictionary.Add throw, and the load stops before
				// _isInited_ is set.
				_dict_.Add(keyStr, loadObj);
			}
			_isInited_ = true;
		}

		private static citywar_tile CreateInstance(string[] objArr)
		{
			citywar_tile ret = new citywar_tile();
			ret.tile_id = string.Intern(CSVParser.GetAsString(objArr[0]));
			string[] tempSquadList = CSVParser.GetAsStructArray(objArr[1]);
			ret.squad = new composed_squad[tempSquadList.Length];
			for(int i=0; i<tempSquadList.Length; i++)	
			{
				composed_squad tempObj = new composed_squad();
				// Squad fields by position: general name at 0, level at 1, troop name at 2,
				// quantity at 3.
				string[] tempArray = CSVParser.GetAsMetaArray(tempSquadList[i]);
				tempObj.general_name = string.Intern(CSVParser.GetAsString(tempArray[0]));
				tempObj.general_level = CSVParser.GetAsInt(tempArray[1]);
				tempObj.troop_name = string.Intern(CSVParser.GetAsString(tempArray[2]));
				tempObj.troop_quantity = CSVParser.GetAsInt(tempArray[3]);
				ret.squad[i] = tempObj;
			}
			string[] tempList0 = CSVParser.GetAsMetaArray(objArr[2]);
			foreach(string curStr in tempList0)
			{
				(ret.positions as System.Collections.Generic.List<int>).Add(CSVParser.GetAsInt(curStr));
			}
			// Columns 3, 4 and 5 follow the two list columns in fixed order.
			ret.score_first_kill = CSVParser.GetAsInt(objArr[3]);
			ret.squad_count = CSVParser.GetAsInt(objArr[4]);
			ret.score_per_minute = CSVParser.GetAsInt(objArr[5]);

			return ret;
		}

		string GetKeyInDict()
		{
			return tile_id.ToString();
		}

		public class composed_squad
		{
			public string general_name;
			public int general_level;
			public string troop_name;
			public int troop_quantity;
		}
		static System.Func<System.Type, string, object> _externalDataSource_ = null;
	
		public delegate bool citywar_tileFilter(citywar_tile obj);
		public static System.Collections.Generic.List<citywar_tile> Find(citywar_tileFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// Find is local-only and throws once a hook is installed.
				throw new System.NotImplementedException();
			}
			System.Collections.Generic.List<citywar_tile> retList = new System.Collections.Generic.List<citywar_tile>();
			foreach(System.Collections.Generic.KeyValuePair<string, citywar_tile> curPair in _dict_)
			{
				// The filter sees each stored tile once, and the result is a new list that may be
				// empty.
				if(filter(curPair.Value))
				{
					retList.Add(curPair.Value);
				}
			}
			return retList;
		}

		public static bool HasInstance(string tile_id)
		{
			string keyStr = tile_id.ToString();
			return _dict_.ContainsKey(keyStr);
		}

		public static void AddInstance(citywar_tile obj)
		{
			string keyStr = obj.GetKeyInDict();
			// A tile_id already present triggers a warning and no insert.
			if(_dict_.ContainsKey(keyStr))
			{
				UnityEngine.Debug.LogWarning("在名为" + "citywar_tile" + "的GDS文件中已经存在: " + keyStr);
				return;
			}
			_dict_.Add(keyStr, obj);
		}

		public static citywar_tile GetInstance(string tile_id)
		{
			// Returns null if Initialize has not run yet.
			if(_isInited_ == false) return null;
			string keyStr = tile_id.ToString();
			if(_externalDataSource_ != null)
			{
				// The hook gets the tile id string unchanged, and results of any other type become
				// null.
				return _externalDataSource_(typeof(citywar_tile), keyStr) as citywar_tile;
			}
			citywar_tile ret = null;
			if(_dict_.TryGetValue(keyStr, out ret) == false)
			{
				// In local mode a missing tile_id throws.
				throw new System.Exception("在名为" + "citywar_tile" + "的GDS文件中没有发现key : " + keyStr);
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
				foreach(System.Collections.Generic.KeyValuePair<string, citywar_tile> curPair in _dict_)
				{
					keyList.Add(curPair.Key);
					valueList.Add(curPair.Value);
				}
				externalDumper(typeof(citywar_tile), keyList, valueList);
			}
			// The dictionary is cleared even when nothing was dumped.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
