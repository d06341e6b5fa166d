/*
 * Turns city building CSV rows into objects and stores them in a static dictionary keyed by name
 * and level joined with a caret. CreateInstance reads seventeen columns by position. Three of them
 * are lists of structs, each split into a name and a number, which become the item, building and
 * research requirements. Initialize fills the dictionary once, GetInstance and HasInstance rebuild
 * the same composite key from their arguments, and TransitionToExternalMode can move lookups to a
 * hook after dumping and clearing the stored rows.
 */
using GDSKit;
namespace GDSKit
{
	//该文件由工具自动生成，任何对此文件的修改都将可能在下次重新生成时被覆盖。
	public sealed class city_building
	{
		/// <summary>
		/// Part of the key together with level, so several rows may share a name at different
		/// levels.
		/// </summary>
		public string name;
		public int level;
		public int building_type;
		public int isdefault;
		public int destroy;
		public int need_food;
		public int need_wood;
		public int need_silver;
		public int need_time;
		public int need_ruby;
		public int need_playerlv;
		/// <summary>
		/// Filled from column 11; each entry holds an interned name and a count.
		/// </summary>
		public composed_need_item[] need_item;
		/// <summary>
		/// Filled from column 12; each entry holds an interned name and a level.
		/// </summary>
		public composed_need_building[] need_building;
		/// <summary>
		/// Filled from column 13; each entry has the same name-and-level shape as need_building.
		/// </summary>
		public composed_need_research[] need_research;
		public int power;
		public int exp;
		public int city_defense;

		/// <summary>
		/// Name "A" with level 3 is stored under "A^3"; GetKeyInDict, HasInstance and GetInstance
		/// all build the key this way.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, city_building> _dict_ = new System.Collections.Generic.Dictionary<string, city_building>();
		private static bool _isInited_ = false;
		public static void Initialize(System.Collections.Generic.List<string[]> data)
		{
			// Runs only once; later calls leave the dictionary unchanged.
			if (_isInited_) return;
			foreach(string[] objArr in data)
			{
				city_building loadObj = CreateInstance(objArr);
				string keyStr = loadObj.GetKeyInDict();
				// A repeated name and level pair makes Dictionary.Add throw and stops the load
				// with _isInited_ still false.
				_dict_.Add(keyStr, loadObj);
			}
			_isInited_ = true;
		}

		private static city_building CreateInstance(string[] objArr)
		{
			city_building ret = new city_building();
			// Interned so equal names across levels share one string instance.
			ret.name = string.Intern(CSVParser.GetAsString(objArr[0]));
			ret.level = CSVParser.GetAsInt(objArr[1]);
			ret.building_type = CSVParser.GetAsInt(objArr[2]);
			ret.isdefault = CSVParser.GetAsInt(objArr[3]);
			ret.destroy = CSVParser.GetAsInt(objArr[4]);
			ret.need_food = CSVParser.GetAsInt(objArr[5]);
			ret.need_wood = CSVParser.GetAsInt(objArr[6]);
			ret.need_silver = CSVParser.GetAsInt(objArr[7]);
			ret.need_time = CSVParser.GetAsInt(objArr[8]);
			ret.need_ruby = CSVParser.GetAsInt(objArr[9]);
			ret.need_playerlv = CSVParser.GetAsInt(objArr[10]);
			// Columns 0 to 10 are scalars, 11 to 13 are struct lists, and 14 to 16 are scalars
			// again, so column order must match this layout.
			string[] tempNeedItemList = CSVParser.GetAsStructArray(objArr[11]);
			ret.need_item = new composed_need_item[tempNeedItemList.Length];
			for(int i=0; i<tempNeedItemList.Length; i++)	
			{
				composed_need_item tempObj = new composed_need_item();
				// Within a struct, the name sits at position 0 and the number at position 1.
				string[] tempArray = CSVParser.GetAsMetaArray(tempNeedItemList[i]);
				tempObj.name = string.Intern(CSVParser.GetAsString(tempArray[0]));
				tempObj.num = CSVParser.GetAsInt(tempArray[1]);
				ret.need_item[i] = tempObj;
			}
			string[] tempNeedBuildingList = CSVParser.GetAsStructArray(objArr[12]);
			ret.need_building = new composed_need_building[tempNeedBuildingList.Length];
			for(int i=0; i<tempNeedBuildingList.Length; i++)	
			{
				composed_need_building tempObj = new composed_need_building();
				string[] tempArray = CSVParser.GetAsMetaArray(tempNeedBuildingList[i]);
				tempObj.name = string.Intern(CSVParser.GetAsString(tempArray[0]));
				tempObj.lv = CSVParser.GetAsInt(tempArray[1]);
				ret.need_building[i] = tempObj;
			}
			string[] tempNeedResearchList = CSVParser.GetAsStructArray(objArr[13]);
			ret.need_research = new composed_need_research[tempNeedResearchList.Length];
			for(int i=0; i<tempNeedResearchList.Length; i++)	
			{
				composed_need_research tempObj = new composed_need_research();
				string[] tempArray = CSVParser.GetAsMetaArray(tempNeedResearchList[i]);
				tempObj.name = string.Intern(CSVParser.GetAsString(tempArray[0]));
				tempObj.lv = CSVParser.GetAsInt(tempArray[1]);
				ret.need_research[i] = tempObj;
			}
			ret.power = CSVParser.GetAsInt(objArr[14]);
			ret.exp = CSVParser.GetAsInt(objArr[15]);
			ret.city_defense = CSVParser.GetAsInt(objArr[16]);

			return ret;
		}

		string GetKeyInDict()
		{
			// Joins with "^" so that different levels of the same name get distinct keys.
			return name.ToString() + "^" + level.ToString();
		}

		public class composed_need_item
		{
			public string name;
			public int num;
		}
		public class composed_need_building
		{
			public string name;
			public int lv;
		}
		public class composed_need_research
		{
			public string name;
			public int lv;
		}
		static System.Func<System.Type, string, object> _externalDataSource_ = null;
	
		public delegate bool city_buildingFilter(city_building obj);
		public static System.Collections.Generic.List<city_building> Find(city_buildingFilter filter)
		{
			if(_externalDataSource_ != null)
			{
				// Find works only on the local dictionary and throws in external mode.
				throw new System.NotImplementedException();
			}
			System.Collections.Generic.List<city_building> retList = new System.Collections.Generic.List<city_building>();
			foreach(System.Collections.Generic.KeyValuePair<string, city_building> curPair in _dict_)
			{
				// The filter is called once for each stored building, and the matches come back in
				// a new list.
				if(filter(curPair.Value))
				{
					retList.Add(curPair.Value);
				}
			}
			return retList;
		}

		public static bool HasInstance(string name, int level)
		{
			// A null name throws at name.ToString().
			string keyStr = name.ToString() + "^" + level.ToString();
			return _dict_.ContainsKey(keyStr);
		}

		public static void AddInstance(city_building obj)
		{
			string keyStr = obj.GetKeyInDict();
			// A name and level already present only logs a warning, and the existing row is kept.
			if(_dict_.ContainsKey(keyStr))
			{
				UnityEngine.Debug.LogWarning("在名为" + "city_building" + "的GDS文件中已经存在: " + keyStr);
				return;
			}
			_dict_.Add(keyStr, obj);
		}

		public static city_building GetInstance(string name, int level)
		{
			// Returns null until Initialize has run, whatever AddInstance has stored.
			if(_isInited_ == false) return null;
			string keyStr = name.ToString() + "^" + level.ToString();
			if(_externalDataSource_ != null)
			{
				// The hook receives the composite "name^level" key, not the separate arguments.
				return _externalDataSource_(typeof(city_building), keyStr) as city_building;
			}
			city_building ret = null;
			if(_dict_.TryGetValue(keyStr, out ret) == false)
			{
				// A missing name and level pair in local mode raises an exception carrying the
				// composite key.
				throw new System.Exception("在名为" + "city_building" + "的GDS文件中没有发现key : " + keyStr);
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
				// Each key is appended together with its value, keeping the two lists
				// index-aligned for the dumper.
				foreach(System.Collections.Generic.KeyValuePair<string, city_building> curPair in _dict_)
				{
					keyList.Add(curPair.Key);
					valueList.Add(curPair.Value);
				}
				externalDumper(typeof(city_building), keyList, valueList);
			}
			// Leaves _isInited_ true, so GetInstance keeps asking the hook, and a later Initialize
			// call does nothing.
			_dict_.Clear();
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}
