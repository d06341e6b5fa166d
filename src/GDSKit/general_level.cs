/*
 * Stores the general_level table, two int columns per row, in a static dictionary keyed by
 * general_lv as a decimal string. Initialize fills it once from CSV rows. GetInstance and
 * HasInstance convert their int argument the same way, so level 5 is looked up under "5". Find
 * filters all rows, AddInstance adds new levels, and TransitionToExternalMode hands lookups to an
 * external hook and clears the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class general_level
	{
		public delegate bool general_levelFilter(general_level obj);
		
		public int general_lv;
		public int general_exp;
		
		
	
		private static Dictionary<string, general_level> _dict_ = new Dictionary<string, general_level>();
		
		private static Func<System.Type, string, System.Object> _externalDataSource_;
        
		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
		{
			if( _isInited_ ) {
				return;
			}
		
            foreach (string[] a in data)
            {
				general_level b = CreateInstance(a);
				string c =  b.GetKeyInDict();
				// A level that appears twice throws from Add and leaves initialization incomplete.
				_dict_.Add(c, b);
            }
			_isInited_ = true;
		}
		
		private static general_level CreateInstance(string[] objArr)
		{
			general_level a = new general_level();
			
			// Column 0 is the level and key, and column 1 is the general_exp value.
			a.general_lv = CSVParser.GetAsInt(objArr[0]);
			a.general_exp = CSVParser.GetAsInt(objArr[1]);
			
			return a;
		}
		
		private string GetKeyInDict()
		{ 
		
			return general_lv.ToString();
		
		}
		
		public static List<general_level> Find( general_levelFilter filter )
		{
			if( _externalDataSource_ != null ){
				throw new NotImplementedException();
			}
			List<general_level> results = new List<general_level>();
			
			foreach (KeyValuePair<string, general_level> kv in _dict_)
			{
				if( filter(kv.Value) )
					results.Add(kv.Value);
			}
			return results;
		}
		
		public static bool HasInstance(int general_lv)
		{
			var key = general_lv.ToString();
			return _dict_.ContainsKey(key);
		}
		
		public static void AddInstance(general_level obj)
		{
			var key = obj.GetKeyInDict();
			if( _dict_.ContainsKey(key) ){
				Debug.LogWarning("在名为general_level的GDS文件中已经存在: " + key);
				// Returning here keeps the existing row for this level unchanged.
				return;
			}
			_dict_.Add( key, obj);
		}
		
		public static general_level GetInstance(int general_lv)
		{
			if( !_isInited_ ) {
				// Callers must handle null here, because it is the result whenever Initialize has
				// not completed.
				return null;
			}
		
			var key = general_lv.ToString();
			
			if( _externalDataSource_ != null ){
				return _externalDataSource_(typeof(general_level), key) as general_level;
			}

			general_level ret = null;
			if (!_dict_.TryGetValue(key, out ret) )
			{
				throw new Exception("在名为general_level的GDS文件中没有发现key : " + key);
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
				// The dumper runs before the clear, so it sees every row still stored.
				externalDumper(typeof(general_level), keyList, valueList);
			}

			// After this, GetCount reports 0 unless AddInstance stores rows again.
			_dict_.Clear();
		}
		
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}//namespace GDSKit
