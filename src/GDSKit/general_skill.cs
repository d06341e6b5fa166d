/*
 * Holds general_skill rows in a static dictionary whose key is skill_id and skill_level joined by
 * "^", so one skill id can have a row per level. Initialize builds each row once via
 * CreateInstance, which also splits column 5 into the table_id list. GetInstance and HasInstance
 * recompute the composite key from their two ints, Find filters every stored row, and AddInstance
 * skips keys already taken. TransitionToExternalMode routes GetInstance to a hook and clears the
 * local rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class general_skill
	{
		public delegate bool general_skillFilter(general_skill obj);
		
		public int skill_id;
		public int skill_level;
		public string skill_name;
		public string skill_icon;
		public int corresponding_table;
		/// <summary>
		/// The list is created with each object, so CreateInstance can append to it without a null
		/// check.
		/// </summary>
		public List<int> table_id = new List<int>();
		public int skill_book_cost;
		public int silver_cost;
		public int skill_power;
		
		
	
		private static Dictionary<string, general_skill> _dict_ = new Dictionary<string, general_skill>();
		
		private static Func<System.Type, string, System.Object> _externalDataSource_;
        
		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
		{
			if( _isInited_ ) {
				return;
			}
		
            foreach (string[] a in data)
            {
				general_skill b = CreateInstance(a);
				string c =  b.GetKeyInDict();
				// The same skill_id and skill_level pair appearing twice makes Add throw and stops
				// Initialize.
				_dict_.Add(c, b);
            }
			_isInited_ = true;
		}
		
		private static general_skill CreateInstance(string[] objArr)
		{
			general_skill a = new general_skill();
			
			a.skill_id = CSVParser.GetAsInt(objArr[0]);
			a.skill_level = CSVParser.GetAsInt(objArr[1]);
			a.skill_name = string.Intern(CSVParser.GetAsString(objArr[2]));
			a.skill_icon = string.Intern(CSVParser.GetAsString(objArr[3]));
			a.corresponding_table = CSVParser.GetAsInt(objArr[4]);
			// Column 5 is a list; each part is parsed as an int and appended in its original
			// order.
			string[] b1 = CSVParser.GetAsMetaArray(objArr[5]);
			foreach( var b in b1 )
				a.table_id.Add(CSVParser.GetAsInt(b));
			// Columns 6 to 8 follow the list column as plain ints.
			a.skill_book_cost = CSVParser.GetAsInt(objArr[6]);
			a.silver_cost = CSVParser.GetAsInt(objArr[7]);
			a.skill_power = CSVParser.GetAsInt(objArr[8]);
			
			return a;
		}
		
		private string GetKeyInDict()
		{ 
		
			// Skill 1001 at level 2 gives "1001^2", and HasInstance and GetInstance build the same
			// string.
			return skill_id.ToString() + "^" + skill_level.ToString();
		
		}
		
		public static List<general_skill> Find( general_skillFilter filter )
		{
			if( _externalDataSource_ != null ){
				// Find cannot scan the hook's data, so it throws as soon as external mode is set.
				throw new NotImplementedException();
			}
			List<general_skill> results = new List<general_skill>();
			
			foreach (KeyValuePair<string, general_skill> kv in _dict_)
			{
				if( filter(kv.Value) )
					results.Add(kv.Value);
			}
			return results;
		}
		
		public static bool HasInstance(int skill_id, int skill_level)
		{
			var key = skill_id.ToString() + "^" + skill_level.ToString();
			return _dict_.ContainsKey(key);
		}
		
		public static void AddInstance(general_skill obj)
		{
			var key = obj.GetKeyInDict();
			if( _dict_.ContainsKey(key) ){
				Debug.LogWarning("在名为general_skill的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add( key, obj);
		}
		
		public static general_skill GetInstance(int skill_id, int skill_level)
		{
			if( !_isInited_ ) {
				return null;
			}
		
			var key = skill_id.ToString() + "^" + skill_level.ToString();
			
			if( _externalDataSource_ != null ){
				// The hook sees the joined key, for example "1001^2", not the two separate ints.
				return _externalDataSource_(typeof(general_skill), key) as general_skill;
			}

			general_skill ret = null;
			if (!_dict_.TryGetValue(key, out ret) )
			{
				throw new Exception("在名为general_skill的GDS文件中没有发现key : " + key);
			}
			return ret;
		}

		public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook,
			 bool doDump, Action<Type, List<string>,List<System.Object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if( doDump ) {

				var keyList = new List<string>();
				var valueList = new List<object>();
				foreach( var kv in _dict_ ) {
					keyList.Add(kv.Key);
					valueList.Add(kv.Value);
				}
				externalDumper(typeof(general_skill), keyList, valueList);
			}

			_dict_.Clear();
		}
		
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}//namespace GDSKit
