/*
 * Holds a static table of general_fragment_state rows built from parsed CSV rows and keyed by
 * general_fragment_name. Initialize turns each string[] row into an instance through
 * CreateInstance and stores it under GetKeyInDict, and GetInstance, HasInstance, Find and GetCount
 * then read that shared dictionary. AddInstance can insert further rows and skips keys already
 * present. TransitionToExternalMode redirects GetInstance to a caller-supplied hook, optionally
 * hands every stored row to a dumper, and then empties the dictionary, so it is meant to follow
 * Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class general_fragment_state
	{
		public delegate bool general_fragment_stateFilter(general_fragment_state obj);
		
		public string general_fragment_name;
		public string fragment_matching_general;
		public string general_fragment_icon;
		public int generl_exchange_fragment;
		public int general_fragment_value;
		
		
	
		private static Dictionary<string, general_fragment_state> _dict_ = new Dictionary<string, general_fragment_state>();
		
		/// <summary>
		/// When non-null, GetInstance forwards every lookup here and Find throws instead of
		/// scanning.
		/// </summary>
		private static Func<System.Type, string, System.Object> _externalDataSource_;
        
		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
		{
			if( _isInited_ ) {
				return;
			}
		
            foreach (string[] a in data)
            {
				general_fragment_state b = CreateInstance(a);
				string c =  b.GetKeyInDict();
				// Dictionary.Add throws on a repeated name, which aborts Initialize with
				// _isInited_ still false and keeps the rows added so far.
				_dict_.Add(c, b);
            }
			_isInited_ = true;
		}
		
		private static general_fragment_state CreateInstance(string[] objArr)
		{
			general_fragment_state a = new general_fragment_state();
			
			// Columns 0 to 2 are strings, interned so rows with equal text share one instance;
			// columns 3 and 4 are ints.
			a.general_fragment_name = string.Intern(CSVParser.GetAsString(objArr[0]));
			a.fragment_matching_general = string.Intern(CSVParser.GetAsString(objArr[1]));
			a.general_fragment_icon = string.Intern(CSVParser.GetAsString(objArr[2]));
			a.generl_exchange_fragment = CSVParser.GetAsInt(objArr[3]);
			a.general_fragment_value = CSVParser.GetAsInt(objArr[4]);
			
			return a;
		}
		
		private string GetKeyInDict()
		{ 
		
			return general_fragment_name.ToString();
		
		}
		
		public static List<general_fragment_state> Find( general_fragment_stateFilter filter )
		{
			if( _externalDataSource_ != null ){
				throw new NotImplementedException();
			}
			List<general_fragment_state> results = new List<general_fragment_state>();
			
			foreach (KeyValuePair<string, general_fragment_state> kv in _dict_)
			{
				if( filter(kv.Value) )
					results.Add(kv.Value);
			}
			return results;
		}
		
		public static bool HasInstance(string general_fragment_name)
		{
			// A null name throws NullReferenceException here rather than returning false.
			var key = general_fragment_name.ToString();
			return _dict_.ContainsKey(key);
		}
		
		public static void AddInstance(general_fragment_state obj)
		{
			var key = obj.GetKeyInDict();
			// The first object stored under a key wins; a later one with the same name is dropped
			// after the warning.
			if( _dict_.ContainsKey(key) ){
				Debug.LogWarning("在名为general_fragment_state的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add( key, obj);
		}
		
		public static general_fragment_state GetInstance(string general_fragment_name)
		{
			if( !_isInited_ ) {
				return null;
			}
		
			var key = general_fragment_name.ToString();
			
			if( _externalDataSource_ != null ){
				return _externalDataSource_(typeof(general_fragment_state), key) as general_fragment_state;
			}

			general_fragment_state ret = null;
			if (!_dict_.TryGetValue(key, out ret) )
			{
				// A missing key throws rather than returning null, so HasInstance can test first
				// when absence is expected.
				throw new Exception("在名为general_fragment_state的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(general_fragment_state), keyList, valueList);
			}

			// The dictionary is cleared with or without a dump, so afterwards GetCount is 0 and
			// HasInstance is false for every name.
			_dict_.Clear();
		}
		
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}//namespace GDSKit
