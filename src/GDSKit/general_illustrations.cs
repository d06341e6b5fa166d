/*
 * Loads general_illustrations rows from parsed CSV data into a static dictionary keyed by
 * general_collection_effect_name. Initialize runs once and builds each row through CreateInstance,
 * and GetInstance, HasInstance and Find then answer from that dictionary. AddInstance can append
 * rows afterwards. TransitionToExternalMode swaps local lookups for a supplied hook, optionally
 * passing all rows to a dumper before clearing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class general_illustrations
	{
		public delegate bool general_illustrationsFilter(general_illustrations obj);
		
		public string general_collection_effect_name;
		public int need_general_quality;
		public int need_general_count;
		public int buff_table_id;
		
		
	
		private static Dictionary<string, general_illustrations> _dict_ = new Dictionary<string, general_illustrations>();
		
		private static Func<System.Type, string, System.Object> _externalDataSource_;
        
		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
		{
			if( _isInited_ ) {
				return;
			}
		
            foreach (string[] a in data)
            {
				general_illustrations b = CreateInstance(a);
				string c =  b.GetKeyInDict();
				// A repeated effect name makes Add throw, so Initialize stops with the earlier
				// rows kept and _isInited_ still false.
				_dict_.Add(c, b);
            }
			_isInited_ = true;
		}
		
		private static general_illustrations CreateInstance(string[] objArr)
		{
			general_illustrations a = new general_illustrations();
			
			// Column 0 is the interned effect name used as the key; columns 1 to 3 are ints.
			a.general_collection_effect_name = string.Intern(CSVParser.GetAsString(objArr[0]));
			a.need_general_quality = CSVParser.GetAsInt(objArr[1]);
			a.need_general_count = CSVParser.GetAsInt(objArr[2]);
			a.buff_table_id = CSVParser.GetAsInt(objArr[3]);
			
			return a;
		}
		
		private string GetKeyInDict()
		{ 
		
			return general_collection_effect_name.ToString();
		
		}
		
		public static List<general_illustrations> Find( general_illustrationsFilter filter )
		{
			if( _externalDataSource_ != null ){
				throw new NotImplementedException();
			}
			List<general_illustrations> results = new List<general_illustrations>();
			
			// Results follow dictionary enumeration order, which is not guaranteed to match the
			// row order in the data.
			foreach (KeyValuePair<string, general_illustrations> kv in _dict_)
			{
				if( filter(kv.Value) )
					results.Add(kv.Value);
			}
			return results;
		}
		
		public static bool HasInstance(string general_collection_effect_name)
		{
			// A null name throws NullReferenceException here rather than returning false.
			var key = general_collection_effect_name.ToString();
			return _dict_.ContainsKey(key);
		}
		
		public static void AddInstance(general_illustrations obj)
		{
			var key = obj.GetKeyInDict();
			if( _dict_.ContainsKey(key) ){
				Debug.LogWarning("在名为general_illustrations的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add( key, obj);
		}
		
		public static general_illustrations GetInstance(string general_collection_effect_name)
		{
			if( !_isInited_ ) {
				return null;
			}
		
			var key = general_collection_effect_name.ToString();
			
			if( _externalDataSource_ != null ){
				return _externalDataSource_(typeof(general_illustrations), key) as general_illustrations;
			}

			general_illustrations ret = null;
			if (!_dict_.TryGetValue(key, out ret) )
			{
				// Before Initialize the method returns null, but after it a missing key is an
				// exception.
				throw new Exception("在名为general_illustrations的GDS文件中没有发现key : " + key);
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
				// keyList[i] and valueList[i] come from the same entry, so the dumper can pair
				// them by index.
				foreach( var kv in _dict_ ) {
					keyList.Add(kv.Key);
					valueList.Add(kv.Value);
				}
				externalDumper(typeof(general_illustrations), keyList, valueList);
			}

			_dict_.Clear();
		}
		
		public static int GetCount()
		{
			// Only local rows are counted, so this is 0 after TransitionToExternalMode unless
			// AddInstance has stored rows since.
			return _dict_.Count;
		}
	}
}//namespace GDSKit
