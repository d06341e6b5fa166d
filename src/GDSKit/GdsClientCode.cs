/*
 * Holds read-only game configuration tables, one sealed class per table, each caching its rows in
 * a private static dictionary keyed by the string form of the row's first column. Initialize turns
 * each string[] row into an instance through CreateInstance, which converts the columns by
 * position with CSVParser. Initialize must run before GetInstance returns anything but null.
 * Lookups then go to the dictionary, or, after TransitionToExternalMode, to an external hook; that
 * call can pass the cache to a dump callback and then clears it. Find, HasInstance, AddInstance
 * and GetCount work only on the local dictionary, and Find throws once a hook is set.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

using UnityEngine;

namespace GDSKit
{
	/// <summary>
	/// One row of the skill effect table. The public fields follow columns 0 to 10 in order, and
	/// skill_effect_id is the lookup key.
	/// </summary>
	public sealed class general_skill_effect
	{
		public int skill_effect_id;
		public int basic_effect_id;
		public string skill_effect_desc;
		public int target_type;
		public int target_id;
		public int triggercondition;
		public int triggered_logic;
		public int value_type;
		public float value;
		public float triggered_probability;
		public int last_time;

		/// <summary>
		/// Predicate passed to Find. It is called once for each cached row, and the rows for which
		/// it returns true are collected.
		/// </summary>
		public delegate bool general_skill_effectFilter(general_skill_effect obj);

	#region "Dictionary 实现"
		/// <summary>
		/// Cache of every loaded row, keyed by skill_effect_id rendered with int.ToString, so id
		/// 1001 is stored under "1001". It is static, so the whole process shares one table.
		/// </summary>
		private static Dictionary<string, general_skill_effect> _dict_ = 
			new Dictionary<string, general_skill_effect>();
		/// <summary>
		/// Set only after a full Initialize pass. While it is false, GetInstance returns null, even
		/// for rows added through AddInstance.
		/// </summary>
		private static bool _isInited_ = false;
		/// <summary>
		/// Null means lookups read _dict_. Once TransitionToExternalMode stores a delegate here,
		/// GetInstance forwards to it instead.
		/// </summary>
		private static Func<Type, string, object> _externalDataSource_;
	
		/// <summary>
		/// Builds the cache from parsed rows and runs at most once; later calls return at once. A
		/// repeated key makes Dictionary.Add throw before _isInited_ is set, and the rows added so
		/// far stay in _dict_, including any placed there earlier by AddInstance.
		/// </summary>
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				general_skill_effect instance = general_skill_effect.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		/// <summary>
		/// Maps columns by fixed position, so each row needs at least 11 entries or indexing throws
		/// IndexOutOfRangeException. String.Intern makes identical description texts across rows
		/// share one string instance.
		/// </summary>
		private static general_skill_effect CreateInstance(string[] objArr) 
		{
			general_skill_effect obj = new general_skill_effect();
			obj.skill_effect_id = CSVParser.GetAsInt(objArr[0]);
			obj.basic_effect_id = CSVParser.GetAsInt(objArr[1]);
			obj.skill_effect_desc = String.Intern(CSVParser.GetAsString(objArr[2]));
			obj.target_type = CSVParser.GetAsInt(objArr[3]);
			obj.target_id = CSVParser.GetAsInt(objArr[4]);
			obj.triggercondition = CSVParser.GetAsInt(objArr[5]);
			obj.triggered_logic = CSVParser.GetAsInt(objArr[6]);
			obj.value_type = CSVParser.GetAsInt(objArr[7]);
			obj.value = CSVParser.GetAsFloat(objArr[8]);
			obj.triggered_probability = CSVParser.GetAsFloat(objArr[9]);
			obj.last_time = CSVParser.GetAsInt(objArr[10]);
			return obj;
		}
		
		/// <summary>
		/// This key must match the one HasInstance and GetInstance build from their argument; all
		/// three convert the id with the same ToString call.
		/// </summary>
		private string GetKeyInDict() 
		{
			return skill_effect_id.ToString();
		}
		
		/// <summary>
		/// Scans the whole cache on each call, so the cost grows with the row count. It returns a
		/// new list that holds references to the cached objects, so editing a result edits the
		/// cached row. Results come in dictionary enumeration order, which is not a defined order.
		/// </summary>
		public static List<general_skill_effect> Find(general_skill_effectFilter filter)
		{
			// Once a hook is set, this always throws NotImplementedException, because
			// TransitionToExternalMode has cleared _dict_ by then.
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<general_skill_effect> result = new List<general_skill_effect>();
			foreach(KeyValuePair<string, general_skill_effect> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// Checks _dict_ only, ignoring _isInited_ and any external hook, so after
		/// TransitionToExternalMode it returns false for every id.
		/// </summary>
		public static bool HasInstance(int skill_effect_id)
		{
			string key = skill_effect_id.ToString();
			return _dict_.ContainsKey(key);
		}

		/// <summary>
		/// Unlike Initialize, a duplicate key here is logged as a warning and the new object is
		/// dropped, keeping the first one. It also works before Initialize has run.
		/// </summary>
		public static void AddInstance(general_skill_effect obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为general_skill_effect的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		/// <summary>
		/// Resolves in this order: before Initialize it returns null; a set hook comes next;
		/// otherwise a missing key throws rather than returning null. For example, with row 1001
		/// loaded and no hook, GetInstance(1001) returns that row and GetInstance(1002) throws.
		/// </summary>
		public static general_skill_effect GetInstance(int skill_effect_id)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = skill_effect_id.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				// The as cast turns any object of another type returned by the hook into null.
				return _externalDataSource_(typeof(general_skill_effect), key) as general_skill_effect;
			}
			
			general_skill_effect result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为general_skill_effect的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		/// <summary>
		/// Switches this table to the external source. It stores the hook, optionally passes all
		/// keys and values to externalDumper as two parallel lists of equal length in matching
		/// order, then clears _dict_. The dump has to come before the Clear or it would receive
		/// empty lists. Passing a null hook leaves GetInstance reading the emptied dictionary.
		/// </summary>
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, general_skill_effect> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(general_skill_effect), keys, objs);
			}
			// Clear runs whether or not a dump happened, so the local rows are dropped either way.
			_dict_.Clear();			
		}
		
		/// <summary>
		/// Counts only locally cached rows, so it reports 0 after TransitionToExternalMode.
		/// </summary>
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

	/// <summary>
	/// Skill level-up cost table keyed by skill_level. Its cache, lookup and external-mode logic
	/// work the same way as in general_skill_effect.
	/// </summary>
	public sealed class general_skill_levelup
	{
		public int skill_level;
		public int skill_point_cost;
		public int silver_cost;

		public delegate bool general_skill_levelupFilter(general_skill_levelup obj);

	#region "Dictionary 实现"
		private static Dictionary<string, general_skill_levelup> _dict_ = 
			new Dictionary<string, general_skill_levelup>();
		private static bool _isInited_ = false;
		private static Func<Type, string, object> _externalDataSource_;
	
		/// <summary>
		/// One-time load, as in general_skill_effect.Initialize; a repeated skill_level throws from
		/// Dictionary.Add.
		/// </summary>
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				general_skill_levelup instance = general_skill_levelup.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		/// <summary>
		/// Each row needs at least three integer columns, read in the order of the three fields.
		/// </summary>
		private static general_skill_levelup CreateInstance(string[] objArr) 
		{
			general_skill_levelup obj = new general_skill_levelup();
			obj.skill_level = CSVParser.GetAsInt(objArr[0]);
			obj.skill_point_cost = CSVParser.GetAsInt(objArr[1]);
			obj.silver_cost = CSVParser.GetAsInt(objArr[2]);
			return obj;
		}
		
		private string GetKeyInDict() 
		{
			return skill_level.ToString();
		}
		
		public static List<general_skill_levelup> Find(general_skill_levelupFilter filter)
		{
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<general_skill_levelup> result = new List<general_skill_levelup>();
			foreach(KeyValuePair<string, general_skill_levelup> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// Reads only the local dictionary, so it ignores the external hook like every other
		/// HasInstance here.
		/// </summary>
		public static bool HasInstance(int skill_level)
		{
			string key = skill_level.ToString();
			return _dict_.ContainsKey(key);
		}

		public static void AddInstance(general_skill_levelup obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为general_skill_levelup的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		/// <summary>
		/// Level 5 is looked up under the key "5". It returns null before Initialize and throws for
		/// a level that has no row.
		/// </summary>
		public static general_skill_levelup GetInstance(int skill_level)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = skill_level.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				return _externalDataSource_(typeof(general_skill_levelup), key) as general_skill_levelup;
			}
			
			general_skill_levelup result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为general_skill_levelup的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, general_skill_levelup> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(general_skill_levelup), keys, objs);
			}
			_dict_.Clear();			
		}
		
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

	/// <summary>
	/// General stats table keyed by general_name rather than by a number, so HasInstance and
	/// GetInstance take a string.
	/// </summary>
	public sealed class general_stats
	{
		/// <summary>
		/// One entry of the skill_information column: a position, a skill id and an unlock level,
		/// parsed from one sub-record.
		/// </summary>
		public class composed_skill_information {
			public int skill_position;
			public int skill_id;
			public int skill_unlock_level;
		}

		public string general_name;
		public string general_type;
		public string general_icon;
		public string general_image;
		public int general_quality;
		public int initial_attack;
		public int initial_life;
		public int initial_defense;
		public int initial_leadership;
		public float initial_growrate;
		public int initial_hit;
		public int initial_dodge;
		public int initial_crit;
		public int initial_impale;
		public float coefficient_attack;
		public float coefficient_defense;
		public float coefficient_life;
		public float coefficient_leadership;
		/// <summary>
		/// Holds one element per sub-record of column 18, in the order CSVParser.GetAsStructArray
		/// returns them.
		/// </summary>
		public composed_skill_information[] skill_information;
		public string recommend_troop;

		public delegate bool general_statsFilter(general_stats obj);

	#region "Dictionary 实现"
		private static Dictionary<string, general_stats> _dict_ = 
			new Dictionary<string, general_stats>();
		private static bool _isInited_ = false;
		private static Func<Type, string, object> _externalDataSource_;
	
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				general_stats instance = general_stats.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		/// <summary>
		/// Needs 20 columns. Column 18 is split twice: GetAsStructArray gives one text per skill
		/// entry, and GetAsMetaArray splits each text into fields, of which indexes 0 to 2 must
		/// exist. If the first split yields two texts, skill_information gets two elements; if it
		/// yields none, the array is empty.
		/// </summary>
		private static general_stats CreateInstance(string[] objArr) 
		{
			general_stats obj = new general_stats();
			obj.general_name = String.Intern(CSVParser.GetAsString(objArr[0]));
			obj.general_type = String.Intern(CSVParser.GetAsString(objArr[1]));
			obj.general_icon = String.Intern(CSVParser.GetAsString(objArr[2]));
			obj.general_image = String.Intern(CSVParser.GetAsString(objArr[3]));
			obj.general_quality = CSVParser.GetAsInt(objArr[4]);
			obj.initial_attack = CSVParser.GetAsInt(objArr[5]);
			obj.initial_life = CSVParser.GetAsInt(objArr[6]);
			obj.initial_defense = CSVParser.GetAsInt(objArr[7]);
			obj.initial_leadership = CSVParser.GetAsInt(objArr[8]);
			obj.initial_growrate = CSVParser.GetAsFloat(objArr[9]);
			obj.initial_hit = CSVParser.GetAsInt(objArr[10]);
			obj.initial_dodge = CSVParser.GetAsInt(objArr[11]);
			obj.initial_crit = CSVParser.GetAsInt(objArr[12]);
			obj.initial_impale = CSVParser.GetAsInt(objArr[13]);
			obj.coefficient_attack = CSVParser.GetAsFloat(objArr[14]);
			obj.coefficient_defense = CSVParser.GetAsFloat(objArr[15]);
			obj.coefficient_life = CSVParser.GetAsFloat(objArr[16]);
			obj.coefficient_leadership = CSVParser.GetAsFloat(objArr[17]);
			string[] skill_information_text = CSVParser.GetAsStructArray(objArr[18]);
			obj.skill_information = new composed_skill_information[skill_information_text.Length];
			for(int i = 0; i < skill_information_text.Length; i++) {
				composed_skill_information sub_obj = new composed_skill_information();
				string[] tmpArr = CSVParser.GetAsMetaArray(skill_information_text[i]);
				sub_obj.skill_position = CSVParser.GetAsInt(tmpArr[0]);
				sub_obj.skill_id = CSVParser.GetAsInt(tmpArr[1]);
				sub_obj.skill_unlock_level = CSVParser.GetAsInt(tmpArr[2]);
				obj.skill_information[i] = sub_obj;
			}
			obj.recommend_troop = String.Intern(CSVParser.GetAsString(objArr[19]));
			return obj;
		}
		
		/// <summary>
		/// ToString on a string returns the same text, so the key is the name itself, and the name
		/// must be non-null here.
		/// </summary>
		private string GetKeyInDict() 
		{
			return general_name.ToString();
		}
		
		public static List<general_stats> Find(general_statsFilter filter)
		{
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<general_stats> result = new List<general_stats>();
			foreach(KeyValuePair<string, general_stats> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// The argument must be non-null, because ToString is called on it.
		/// </summary>
		public static bool HasInstance(string general_name)
		{
			string key = general_name.ToString();
			return _dict_.ContainsKey(key);
		}

		public static void AddInstance(general_stats obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为general_stats的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		/// <summary>
		/// Needs a non-null name. Otherwise this follows the same null, hook, then
		/// dictionary-or-throw order as the other GetInstance methods.
		/// </summary>
		public static general_stats GetInstance(string general_name)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = general_name.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				return _externalDataSource_(typeof(general_stats), key) as general_stats;
			}
			
			general_stats result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为general_stats的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, general_stats> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(general_stats), keys, objs);
			}
			_dict_.Clear();			
		}
		
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

	/// <summary>
	/// Exchange table keyed by exchange_id. Each row needs four integer columns, read in field
	/// order.
	/// </summary>
	public sealed class glory_exchange
	{
		public int exchange_id;
		public int coin_id;
		public int coin_cost;
		public int glory_amount;

		public delegate bool glory_exchangeFilter(glory_exchange obj);

	#region "Dictionary 实现"
		private static Dictionary<string, glory_exchange> _dict_ = 
			new Dictionary<string, glory_exchange>();
		private static bool _isInited_ = false;
		private static Func<Type, string, object> _externalDataSource_;
	
		/// <summary>
		/// Loads once; a repeated exchange_id throws during the load.
		/// </summary>
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				glory_exchange instance = glory_exchange.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		private static glory_exchange CreateInstance(string[] objArr) 
		{
			glory_exchange obj = new glory_exchange();
			obj.exchange_id = CSVParser.GetAsInt(objArr[0]);
			obj.coin_id = CSVParser.GetAsInt(objArr[1]);
			obj.coin_cost = CSVParser.GetAsInt(objArr[2]);
			obj.glory_amount = CSVParser.GetAsInt(objArr[3]);
			return obj;
		}
		
		private string GetKeyInDict() 
		{
			return exchange_id.ToString();
		}
		
		public static List<glory_exchange> Find(glory_exchangeFilter filter)
		{
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<glory_exchange> result = new List<glory_exchange>();
			foreach(KeyValuePair<string, glory_exchange> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		public static bool HasInstance(int exchange_id)
		{
			string key = exchange_id.ToString();
			return _dict_.ContainsKey(key);
		}

		public static void AddInstance(glory_exchange obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为glory_exchange的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		/// <summary>
		/// Works like general_skill_effect.GetInstance, with exchange_id turned into the string
		/// key.
		/// </summary>
		public static glory_exchange GetInstance(int exchange_id)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = exchange_id.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				return _externalDataSource_(typeof(glory_exchange), key) as glory_exchange;
			}
			
			glory_exchange result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为glory_exchange的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, glory_exchange> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(glory_exchange), keys, objs);
			}
			_dict_.Clear();			
		}
		
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

	/// <summary>
	/// Table keyed by fortress_lv with two integer columns. Its cache and lookup behave like the
	/// classes above.
	/// </summary>
	public sealed class growth_fund
	{
		public int fortress_lv;
		public int fund_gold;

		public delegate bool growth_fundFilter(growth_fund obj);

	#region "Dictionary 实现"
		private static Dictionary<string, growth_fund> _dict_ = 
			new Dictionary<string, growth_fund>();
		private static bool _isInited_ = false;
		private static Func<Type, string, object> _externalDataSource_;
	
		/// <summary>
		/// One-time load; a repeated fortress_lv throws from Dictionary.Add.
		/// </summary>
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				growth_fund instance = growth_fund.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		private static growth_fund CreateInstance(string[] objArr) 
		{
			growth_fund obj = new growth_fund();
			obj.fortress_lv = CSVParser.GetAsInt(objArr[0]);
			obj.fund_gold = CSVParser.GetAsInt(objArr[1]);
			return obj;
		}
		
		private string GetKeyInDict() 
		{
			return fortress_lv.ToString();
		}
		
		public static List<growth_fund> Find(growth_fundFilter filter)
		{
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<growth_fund> result = new List<growth_fund>();
			foreach(KeyValuePair<string, growth_fund> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		public static bool HasInstance(int fortress_lv)
		{
			string key = fortress_lv.ToString();
			return _dict_.ContainsKey(key);
		}

		public static void AddInstance(growth_fund obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为growth_fund的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		/// <summary>
		/// A fortress_lv with no row throws. While the table is still in local mode, HasInstance
		/// can be checked first.
		/// </summary>
		public static growth_fund GetInstance(int fortress_lv)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = fortress_lv.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				return _externalDataSource_(typeof(growth_fund), key) as growth_fund;
			}
			
			growth_fund result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为growth_fund的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, growth_fund> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(growth_fund), keys, objs);
			}
			_dict_.Clear();			
		}
		
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

	/// <summary>
	/// Guide book table keyed by guide_book_id, with one column that holds a list of ids.
	/// </summary>
	public sealed class guide_book
	{
		public int guide_book_id;
		public string guide_book_name;
		public string guide_book_icon;
		public int guide_book_hierarchy;
		/// <summary>
		/// Created along with each object, so CreateInstance can append to it directly. Objects
		/// built elsewhere and passed to AddInstance start with an empty list.
		/// </summary>
		public List<int> guide_book_low_hierarchy_id = new List<int>();
		public int guide_book_rate;
		public string guide_book_function_unlock_name;

		public delegate bool guide_bookFilter(guide_book obj);

	#region "Dictionary 实现"
		private static Dictionary<string, guide_book> _dict_ = 
			new Dictionary<string, guide_book>();
		private static bool _isInited_ = false;
		private static Func<Type, string, object> _externalDataSource_;
	
		/// <summary>
		/// One-time load; a repeated guide_book_id throws.
		/// </summary>
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				guide_book instance = guide_book.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		/// <summary>
		/// Column 4 is split by GetAsMetaArray and each piece is converted with GetAsInt, so three
		/// pieces give three ids in the same order. If the split yields no pieces, the list stays
		/// empty. Each row needs seven columns.
		/// </summary>
		private static guide_book CreateInstance(string[] objArr) 
		{
			guide_book obj = new guide_book();
			obj.guide_book_id = CSVParser.GetAsInt(objArr[0]);
			obj.guide_book_name = String.Intern(CSVParser.GetAsString(objArr[1]));
			obj.guide_book_icon = String.Intern(CSVParser.GetAsString(objArr[2]));
			obj.guide_book_hierarchy = CSVParser.GetAsInt(objArr[3]);
			string[] parray = CSVParser.GetAsMetaArray(objArr[4]);
			foreach(string p in parray) {
				obj.guide_book_low_hierarchy_id.Add(CSVParser.GetAsInt(p));
			}
			obj.guide_book_rate = CSVParser.GetAsInt(objArr[5]);
			obj.guide_book_function_unlock_name = String.Intern(CSVParser.GetAsString(objArr[6]));
			return obj;
		}
		
		private string GetKeyInDict() 
		{
			return guide_book_id.ToString();
		}
		
		public static List<guide_book> Find(guide_bookFilter filter)
		{
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<guide_book> result = new List<guide_book>();
			foreach(KeyValuePair<string, guide_book> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		public static bool HasInstance(int guide_book_id)
		{
			string key = guide_book_id.ToString();
			return _dict_.ContainsKey(key);
		}

		public static void AddInstance(guide_book obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为guide_book的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		public static guide_book GetInstance(int guide_book_id)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = guide_book_id.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				return _externalDataSource_(typeof(guide_book), key) as guide_book;
			}
			
			guide_book result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为guide_book的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, guide_book> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(guide_book), keys, objs);
			}
			_dict_.Clear();			
		}
		
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

	/// <summary>
	/// Item table keyed by item_name, a string, so lookups take the name.
	/// </summary>
	public sealed class item
	{
		public string item_name;
		public string item_icon;
		public int item_quality;
		public int item_order;
		public int item_sort;
		public int item_type;
		public int is_usable;
		public int is_usable_all;
		public int parameter_1;
		public int parameter_2;
		public int item_source;
		public int need_player_level;

		public delegate bool itemFilter(item obj);

	#region "Dictionary 实现"
		private static Dictionary<string, item> _dict_ = 
			new Dictionary<string, item>();
		private static bool _isInited_ = false;
		private static Func<Type, string, object> _externalDataSource_;
	
		/// <summary>
		/// One-time load; two rows with the same item_name make Dictionary.Add throw.
		/// </summary>
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				item instance = item.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		/// <summary>
		/// Needs 12 columns. The two string columns are interned, so rows that repeat an icon text
		/// share one instance.
		/// </summary>
		private static item CreateInstance(string[] objArr) 
		{
			item obj = new item();
			obj.item_name = String.Intern(CSVParser.GetAsString(objArr[0]));
			obj.item_icon = String.Intern(CSVParser.GetAsString(objArr[1]));
			obj.item_quality = CSVParser.GetAsInt(objArr[2]);
			obj.item_order = CSVParser.GetAsInt(objArr[3]);
			obj.item_sort = CSVParser.GetAsInt(objArr[4]);
			obj.item_type = CSVParser.GetAsInt(objArr[5]);
			obj.is_usable = CSVParser.GetAsInt(objArr[6]);
			obj.is_usable_all = CSVParser.GetAsInt(objArr[7]);
			obj.parameter_1 = CSVParser.GetAsInt(objArr[8]);
			obj.parameter_2 = CSVParser.GetAsInt(objArr[9]);
			obj.item_source = CSVParser.GetAsInt(objArr[10]);
			obj.need_player_level = CSVParser.GetAsInt(objArr[11]);
			return obj;
		}
		
		private string GetKeyInDict() 
		{
			return item_name.ToString();
		}
		
		public static List<item> Find(itemFilter filter)
		{
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<item> result = new List<item>();
			foreach(KeyValuePair<string, item> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		/// <summary>
		/// Needs a non-null name, and checks only the local dictionary.
		/// </summary>
		public static bool HasInstance(string item_name)
		{
			string key = item_name.ToString();
			return _dict_.ContainsKey(key);
		}

		public static void AddInstance(item obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为item的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		/// <summary>
		/// The name must be non-null, and its text is used unchanged as the key.
		/// </summary>
		public static item GetInstance(string item_name)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = item_name.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				return _externalDataSource_(typeof(item), key) as item;
			}
			
			item result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为item的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, item> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(item), keys, objs);
			}
			_dict_.Clear();			
		}
		
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

	/// <summary>
	/// Drop list keyed by drop_id, with a nested array of drop entries.
	/// </summary>
	public sealed class item_droplist
	{
		/// <summary>
		/// One sub-record of column 2, holding a type, a name, a quantity and a weight.
		/// </summary>
		public class composed_drop_content {
			public int drop_type;
			public string drop_name;
			public int drop_quantity;
			public int drop_weight;
		}

		public int drop_id;
		public int drop_probability;
		public composed_drop_content[] drop_content;

		public delegate bool item_droplistFilter(item_droplist obj);

	#region "Dictionary 实现"
		private static Dictionary<string, item_droplist> _dict_ = 
			new Dictionary<string, item_droplist>();
		private static bool _isInited_ = false;
		private static Func<Type, string, object> _externalDataSource_;
	
		/// <summary>
		/// One-time load; a repeated drop_id throws.
		/// </summary>
		public static void Initialize(List<string[]> data) 
		{
			if(_isInited_) return;
			foreach(string[] dataArr in data) 
			{
				item_droplist instance = item_droplist.CreateInstance(dataArr);
				string key = instance.GetKeyInDict();
				_dict_.Add(key, instance);
			}	
			_isInited_ = true;
		}
		
		/// <summary>
		/// Column 2 is split into entry texts by GetAsStructArray, and each text into fields by
		/// GetAsMetaArray. Every entry needs indexes 0 to 3, and drop_name is interned. If the
		/// first split yields no texts, drop_content is an empty array.
		/// </summary>
		private static item_droplist CreateInstance(string[] objArr) 
		{
			item_droplist obj = new item_droplist();
			obj.drop_id = CSVParser.GetAsInt(objArr[0]);
			obj.drop_probability = CSVParser.GetAsInt(objArr[1]);
			string[] drop_content_text = CSVParser.GetAsStructArray(objArr[2]);
			obj.drop_content = new composed_drop_content[drop_content_text.Length];
			for(int i = 0; i < drop_content_text.Length; i++) {
				composed_drop_content sub_obj = new composed_drop_content();
				string[] tmpArr = CSVParser.GetAsMetaArray(drop_content_text[i]);
				sub_obj.drop_type = CSVParser.GetAsInt(tmpArr[0]);
				sub_obj.drop_name = String.Intern(CSVParser.GetAsString(tmpArr[1]));
				sub_obj.drop_quantity = CSVParser.GetAsInt(tmpArr[2]);
				sub_obj.drop_weight = CSVParser.GetAsInt(tmpArr[3]);
				obj.drop_content[i] = sub_obj;
			}
			return obj;
		}
		
		private string GetKeyInDict() 
		{
			return drop_id.ToString();
		}
		
		public static List<item_droplist> Find(item_droplistFilter filter)
		{
			if(_externalDataSource_ != null) 
			{	
				throw new NotImplementedException();
			}
	
			List<item_droplist> result = new List<item_droplist>();
			foreach(KeyValuePair<string, item_droplist> pair in _dict_) 
			{
				if(filter(pair.Value)) 
				{
					result.Add(pair.Value);
				}
			}
			return result;
		}

		public static bool HasInstance(int drop_id)
		{
			string key = drop_id.ToString();
			return _dict_.ContainsKey(key);
		}

		public static void AddInstance(item_droplist obj)
		{
			string key = obj.GetKeyInDict();
			if(_dict_.ContainsKey(key)) {
				UnityEngine.Debug.LogWarning("在名为item_droplist的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add(key, obj);
		}
		
		/// <summary>
		/// Returns null before Initialize. Otherwise it uses the hook if one is set, or throws when
		/// drop_id has no cached row.
		/// </summary>
		public static item_droplist GetInstance(int drop_id)
		{
			if(!_isInited_) 
			{
				return null;
			}
			string key = drop_id.ToString();
			
			if(_externalDataSource_ != null) 
			{	
				return _externalDataSource_(typeof(item_droplist), key) as item_droplist;
			}
			
			item_droplist result = null;
			if(!_dict_.TryGetValue(key, out result)) 
			{
				throw new Exception("在名为item_droplist的GDS文件中没有发现key : " + key);
			}
			return result;
		}
		
		/// <summary>
		/// Same switch as the other tables: the hook is stored, keys and rows are optionally
		/// dumped, then the cache is cleared.
		/// </summary>
		public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if(doDump) {
				List<string> keys = new List<string>();
				List<object> objs = new List<object>();
				foreach(KeyValuePair<string, item_droplist> pair in _dict_) {
					keys.Add(pair.Key);
					objs.Add(pair.Value);
				}
				externalDumper(typeof(item_droplist), keys, objs);
			}
			_dict_.Clear();			
		}
		
		/// <summary>
		/// Reports only rows still held locally, so it returns 0 once external mode has cleared the
		/// cache.
		/// </summary>
		public static int GetCount() 
		{
			return _dict_.Count;
		}
	#endregion
	}

}
