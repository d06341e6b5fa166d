/*
 * Parses city war buff tile rows from CSV string arrays and keeps them in a static dictionary
 * keyed by the buff_tile_id string itself. Each row supplies scalar fields, a list of squads whose
 * four fields are read by position, and a list of integer positions. Initialize loads once, and
 * GetInstance, HasInstance and Find read the dictionary afterwards. AddInstance adds rows without
 * overwriting existing ones, and TransitionToExternalMode hands lookups to a hook, optionally
 * dumps the rows, and clears them.
 */
using GDSKit;
namespace GDSKit
{
	//该文件由工具自动生成，任何对此文件的修改都将可能在下次重新生成时被覆盖。
	public sealed class citywar_buff_tile
	{
		/// <summary>
		/// Used directly as the dictionary key, so it must be unique across rows.
		/// </summary>
		public string buff_tile_id;
		public string buff_tile_type;
		/// <summary>
		/// Built from column 2, with one composed_squad per struct string in the same order.
		/// </summary>
		public composed_squad[] squad;
		/// <summary>
		/// Starts empty on each instance, and CreateInstance appends one parsed int per entry of
		/// column 3.
		/// </summary>
		public System.Collections.Generic.List<int> positions = new System.Collections.Generic.List<int>();
		public int score_first_kill;
		public int buff_type;
		public int buff_id;
		public int buff_triggercondition;
		public int weight;
		public string name;
		public string desc;

		/// <summary>
		/// Because the key is a string id, calling ToString on it returns the same text, so lookups
		/// compare ids exactly as read.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, citywar_buff_tile> _dict_ = new System.Collections.Generic.Dictionary<string, citywar_buff_tile>();
		private static bool _isInited_ = false;
		public static void Initialize(System.Collections.Generic.List<string[]> data)
		{
			// Returns early on repeat calls, so the first data set stays in place.
			if (_isInited_) return;
			foreach(string[] objArr in data)
			{
				citywar_buff_tile loadObj = CreateInstance(objArr);
				string keyStr = loadObj.GetKeyInDict();
				// A repeated buff_tile_id makes Dictionary.Add throw, stopping the load with
				// _isInited_ still false.
				_dict_.Add(keyStr, loadObj);
			}
			_isInited_ = true;
		}

		private static citywar_buff_tile CreateInstance(string[] objArr)
		{
			citywar_buff_tile ret = new citywar_buff_tile();
			ret.buff_tile_id = string.Intern(CSVParser.GetAsString(objArr[0]));
			ret.buff_tile_type = string.Intern(CSVParser.GetAsString(objArr[1]));
			// Columns 0 and 1 are strings, 2 is the squad list, 3 is the position list, and 4 to
			// 10 are the remaining scalars.
			string[] tempSquadList = CSVParser.GetAsStructArray(objArr[2]);
			ret.squad = new composed_squad[tempSquadList.Length];
			for(int i=0; i<tempSquadList.Length; i++)	
			{
				composed_squad tempObj = new composed_squad();
				// Squad fields by position: general name at 0, general level at 1, troop name at
				// 2, troop quantity at 3.
				string[] tempArray = CSVParser.GetAsMetaArray(tempSquadList[i]);
				tempObj.general_name = string.Intern(CSVParser.GetAsString(tempArray[0]));
				tempObj.general_level = CSVParser.GetAsInt(tempArray[1]);
				tempObj.troop_name = string.Intern(CSVParser.GetAsString(tempArray[2]));
				tempObj.troop_quantity = CSVParser.GetAsInt(tempArray[3]);
				ret.squad[i] = tempObj;
			}
			string[] tempList0 = CSVParser.GetAsMetaArray(objArr[3]);
			foreach(string curStr in tempList0)
			{
				(ret.positions as System.Collections.Generic.List<int>).Add(CSVParser.GetAsInt(curStr));
			}
			ret.score_first_kill = CSVParser.GetAsInt(objArr[4]);
			ret.buff_type = CSVParser.GetAsInt(objArr[5]);
			ret.buff_id = CSVParser.GetAsInt(objArr[6]);
			ret.buff_triggercondition = CSVParser.GetAsInt(objArr[7]);
			ret.weight = CSVParser.GetAsInt(objArr[8]);
			// Name and description are interned so identical texts across tiles share one
			// instance.
			ret.name = string.Intern(CSVParser.GetAsString(objArr[9]));
			ret.desc = string.Intern(CSVParser.GetAsString(objArr[10]));

			return ret;
		}

		string GetKeyInDict()
		{
			return buff_tile_id.ToString();
		}

		public class composed_squad
		{
			public string general_name;
			public int general_level;
			public string troop_name;
			public int troop_quantity;
		}
		static System.Func<System.Type, string, object> _externalDataSource_ = null;
	
		public delegate bool citywar_buff_tileFilter(citywar_buff_tile obj);
		public static System.Collections.Generic.List<citywar_buff_tile> Find(citywar_buff_tileFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// Throws in external mode because only the local dictionary can be filtered.
				throw new System.NotImplementedException();
			}
			System.Collections.Generic.List<citywar_buff_tile> retList = new System.Collections.Generic.List<citywar_buff_tile>();
			foreach(System.Collections.Generic.KeyValuePair<string, citywar_buff_tile> curPair in _dict_)
			{
				// Called once per stored tile, and matches are collected in dictionary enumeration
				// order.
				if(filter(curPair.Value))
				{
					retList.Add(curPair.Value);
				}
			}
			return retList;
		}

		public static bool HasInstance(string buff_tile_id)
		{
			// A null buff_tile_id throws at ToString.
			string keyStr = buff_tile_id.ToString();
			return _dict_.ContainsKey(keyStr);
		}

		public static void AddInstance(citywar_buff_tile obj)
		{
			string keyStr = obj.GetKeyInDict();
			// A duplicate id only logs a warning, and the first tile stored is kept.
			if(_dict_.ContainsKey(keyStr))
			{
				UnityEngine.Debug.LogWarning("在名为" + "citywar_buff_tile" + "的GDS文件中已经存在: " + keyStr);
				return;
			}
			_dict_.Add(keyStr, obj);
		}

		public static citywar_buff_tile GetInstance(string buff_tile_id)
		{
			// Null before Initialize, regardless of rows added through AddInstance.
			if(_isInited_ == false) return null;
			string keyStr = buff_tile_id.ToString();
			if(_externalDataSource_ != null)
			{
				return _externalDataSource_(typeof(citywar_buff_tile), keyStr) as citywar_buff_tile;
			}
			citywar_buff_tile ret = null;
			if(_dict_.TryGetValue(keyStr, out ret) == false)
			{
				// An unknown id in local mode throws rather than returning null.
				throw new System.Exception("在名为" + "citywar_buff_tile" + "的GDS文件中没有发现key : " + keyStr);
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
				foreach(System.Collections.Generic.KeyValuePair<string, citywar_buff_tile> curPair in _dict_)
				{
					keyList.Add(curPair.Key);
					valueList.Add(curPair.Value);
				}
				externalDumper(typeof(citywar_buff_tile), keyList, valueList);
			}
			// Afterwards GetCount is 0 and HasInstance is false, while GetInstance consults only
			// the hook.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
