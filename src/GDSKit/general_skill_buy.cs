/*
 * Keeps the general_skill_buy table, two int columns per row, in a static dictionary keyed by
 * general_skill_buy_counts as a string. Initialize fills it once from CSV rows. GetInstance and
 * HasInstance format their int argument the same way, so 3 is found under "3". Find filters all
 * rows, AddInstance adds unused counts, and TransitionToExternalMode hands lookups to a hook and
 * empties the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class general_skill_buy
	{
		public delegate bool general_skill_buyFilter(general_skill_buy obj);
		
		public int general_skill_buy_counts;
		public int general_skill_buy_price;
		
		
	
		private static Dictionary<string, general_skill_buy> _dict_ = new Dictionary<string, general_skill_buy>();
		
		private static Func<System.Type, string, System.Object> _externalDataSource_;
        
		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
		{
			if( _isInited_ ) {
				return;
			}
		
            foreach (string[] a in data)
            {
				general_skill_buy b = CreateInstance(a);
				string c =  b.GetKeyInDict();
				// A repeated general_skill_buy_counts value makes Add throw before _isInited_ is
				// set.
				_dict_.Add(c, b);
            }
			_isInited_ = true;
		}
		
		private static general_skill_buy CreateInstance(string[] objArr)
		{
			general_skill_buy a = new general_skill_buy();
			
			// Column 0 is the key value, and column 1 is general_skill_buy_price.
			a.general_skill_buy_counts = CSVParser.GetAsInt(objArr[0]);
			a.general_skill_buy_price = CSVParser.GetAsInt(objArr[1]);
			
			return a;
		}
		
		private string GetKeyInDict()
		{ 
		
			return general_skill_buy_counts.ToString();
		
		}
		
		public static List<general_skill_buy> Find( general_skill_buyFilter filter )
		{
			if( _externalDataSource_ != null ){
				throw new NotImplementedException();
			}
			List<general_skill_buy> results = new List<general_skill_buy>();
			
			foreach (KeyValuePair<string, general_skill_buy> kv in _dict_)
			{
				if( filter(kv.Value) )
					results.Add(kv.Value);
			}
			return results;
		}
		
		public static bool HasInstance(int general_skill_buy_counts)
		{
			var key = general_skill_buy_counts.ToString();
			return _dict_.ContainsKey(key);
		}
		
		public static void AddInstance(general_skill_buy obj)
		{
			var key = obj.GetKeyInDict();
			if( _dict_.ContainsKey(key) ){
				// The existing row is kept, and the new object is discarded after this warning.
				Debug.LogWarning("在名为general_skill_buy的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add( key, obj);
		}
		
		public static general_skill_buy GetInstance(int general_skill_buy_counts)
		{
			if( !_isInited_ ) {
				// Returns null before Initialize completes; after that, a missing count throws
				// instead.
				return null;
			}
		
			var key = general_skill_buy_counts.ToString();
			
			if( _externalDataSource_ != null ){
				return _externalDataSource_(typeof(general_skill_buy), key) as general_skill_buy;
			}

			general_skill_buy ret = null;
			if (!_dict_.TryGetValue(key, out ret) )
			{
				throw new Exception("在名为general_skill_buy的GDS文件中没有发现key : " + key);
			}
			return ret;
		}

		public static void TransitionToExternalMode(Func<System.Type, string, System.Object> externalHook,
			 bool doDump, Action<Type, List<string>,List<System.Object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			// With doDump false, externalDumper is never called and the rows are simply discarded.
			if( doDump ) {

				var keyList = new List<string>();
				var valueList = new List<object>();
				foreach( var kv in _dict_ ) {
					keyList.Add(kv.Key);
					valueList.Add(kv.Value);
				}
				externalDumper(typeof(general_skill_buy), keyList, valueList);
			}

			_dict_.Clear();
		}
		
		public static int GetCount()
		{
			// Only local rows are counted, so the result does not reflect what the external hook
			// can return.
			return _dict_.Count;
		}
	}
}//namespace GDSKit
