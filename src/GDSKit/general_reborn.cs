/*
 * Loads general_reborn rows into a static dictionary keyed by general_quality, and each row holds
 * six float multipliers and an array of consume entries. CreateInstance parses the flat columns
 * directly and splits column 7 twice, first into entries and then each entry into its three
 * fields. Initialize fills the dictionary once. GetInstance, HasInstance, Find and AddInstance
 * work on it until TransitionToExternalMode moves lookups to a supplied hook and clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
	public sealed class general_reborn
	{
		public delegate bool general_rebornFilter(general_reborn obj);
		
		public int general_quality;
		public float general_reborn_exp_multiply;
		public float general_reborn_growth_multiply;
		public float general_reborn_silver_multiply;
		public float general_reborn_fragment_multiply;
		public float general_reborn_item_multiply;
		public float general_reborn_skill_book;
		
		/// <summary>
		/// Holds one element per entry parsed from column 7, in the same order.
		/// </summary>
		public composed_general_reborn_consume[] general_reborn_consume;
		
		
		/// <summary>
		/// One consume entry, filled from the three parts of an entry: type, name and quantity.
		/// </summary>
		public class composed_general_reborn_consume
		{
			public int consume_type;
			public string consume_name;
			public int consume_quantity;
		}
	
		private static Dictionary<string, general_reborn> _dict_ = new Dictionary<string, general_reborn>();
		
		private static Func<System.Type, string, System.Object> _externalDataSource_;
        
		private static bool _isInited_ = false;
		public static void Initialize(List<string[]> data)
		{
			if( _isInited_ ) {
				return;
			}
		
            foreach (string[] a in data)
            {
				general_reborn b = CreateInstance(a);
				string c =  b.GetKeyInDict();
				// There is one row per quality, and a second row with the same quality makes Add
				// throw.
				_dict_.Add(c, b);
            }
			_isInited_ = true;
		}
		
		private static general_reborn CreateInstance(string[] objArr)
		{
			general_reborn a = new general_reborn();
			
			a.general_quality = CSVParser.GetAsInt(objArr[0]);
			// Columns 1 to 6 are floats, and column 0 is the int quality used as the key.
			a.general_reborn_exp_multiply = CSVParser.GetAsFloat(objArr[1]);
			a.general_reborn_growth_multiply = CSVParser.GetAsFloat(objArr[2]);
			a.general_reborn_silver_multiply = CSVParser.GetAsFloat(objArr[3]);
			a.general_reborn_fragment_multiply = CSVParser.GetAsFloat(objArr[4]);
			a.general_reborn_item_multiply = CSVParser.GetAsFloat(objArr[5]);
			a.general_reborn_skill_book = CSVParser.GetAsFloat(objArr[6]);
			string[] b1 = CSVParser.GetAsStructArray(objArr[7]);
			// The array is sized from the entry count, so slot i always holds entry i.
			a.general_reborn_consume = new composed_general_reborn_consume[b1.Length];
			for( int i = 0; i < b1.Length; ++i ) {
				composed_general_reborn_consume composed_obj = new composed_general_reborn_consume();
				// An entry with fewer than three parts makes the indexing below throw
				// IndexOutOfRangeException.
				string[] b = CSVParser.GetAsMetaArray(b1[i]);
				composed_obj.consume_type = CSVParser.GetAsInt(b[0]);
				// The name is interned so that equal consume names across rows share one string.
				composed_obj.consume_name = string.Intern(CSVParser.GetAsString(b[1]));
				composed_obj.consume_quantity = CSVParser.GetAsInt(b[2]);
				a.general_reborn_consume[i] = composed_obj;
			}
			
			return a;
		}
		
		private string GetKeyInDict()
		{ 
		
			return general_quality.ToString();
		
		}
		
		public static List<general_reborn> Find( general_rebornFilter filter )
		{
			if( _externalDataSource_ != null ){
				throw new NotImplementedException();
			}
			List<general_reborn> results = new List<general_reborn>();
			
			foreach (KeyValuePair<string, general_reborn> kv in _dict_)
			{
				if( filter(kv.Value) )
					results.Add(kv.Value);
			}
			return results;
		}
		
		public static bool HasInstance(int general_quality)
		{
			var key = general_quality.ToString();
			return _dict_.ContainsKey(key);
		}
		
		public static void AddInstance(general_reborn obj)
		{
			var key = obj.GetKeyInDict();
			if( _dict_.ContainsKey(key) ){
				Debug.LogWarning("在名为general_reborn的GDS文件中已经存在: " + key);
				return;
			}
			_dict_.Add( key, obj);
		}
		
		public static general_reborn GetInstance(int general_quality)
		{
			if( !_isInited_ ) {
				return null;
			}
		
			var key = general_quality.ToString();
			
			if( _externalDataSource_ != null ){
				// With a hook set, the dictionary is not consulted, so rows added by AddInstance
				// are not seen here.
				return _externalDataSource_(typeof(general_reborn), key) as general_reborn;
			}

			general_reborn ret = null;
			if (!_dict_.TryGetValue(key, out ret) )
			{
				// This is reached only in local mode after Initialize, for a quality that has no
				// row.
				throw new Exception("在名为general_reborn的GDS文件中没有发现key : " + key);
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
				externalDumper(typeof(general_reborn), keyList, valueList);
			}

			_dict_.Clear();
		}
		
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
}//namespace GDSKit
