/*
 * Keeps the tap_resource_price rows, one per buy_times value, in a static dictionary keyed by that
 * value as text. Initialize loads the rows once, GetInstance and HasInstance look up a single
 * count, and TransitionToExternalMode can move lookups to an external hook and clear the local
 * data.
 */
using System;
using GDSKit;
using System.Collections.Generic;

namespace GDSKit
{

	public sealed class tap_resource_price
	{
		public int buy_times;
		public int need_gold;

		public delegate bool tap_resource_priceFilter( tap_resource_price obj );

		private static System.Func<Type, string, object> _externalDataSource_;
	
		private static Dictionary<string, tap_resource_price> _dict_ = new Dictionary<string, tap_resource_price>();
		/// <summary>
		/// Stays false if Initialize throws partway, so GetInstance keeps returning null.
		/// </summary>
		private static bool _isInited_ = false;
		public static void Initialize ( List<string[]> data )
		{
			if (_isInited_) {
				return;
			}

			foreach( string[] e in data ) {
				var record = CreateInstance( e );
				string key = record.GetKeyInDict( );
				// Two rows with the same buy_times make Add throw and stop the load.
				_dict_.Add( key, record );
			}
			
			_isInited_ = true;
		}
	
		private static tap_resource_price CreateInstance ( string[] objArr )
		{
			var obj = new tap_resource_price( );
			// Column 0 is the key and column 1 the price; any further columns are ignored.
			obj.buy_times = CSVParser.GetAsInt( objArr[0] );
			obj.need_gold = CSVParser.GetAsInt( objArr[1] );
			
			return obj;
		}
	
		private string GetKeyInDict ( )
		{
			// buy_times 3 gives the key "3", the same text HasInstance and GetInstance build.
			string key = this.buy_times.ToString();
			return key;
		}
	
	
		public static List<tap_resource_price> Find ( tap_resource_priceFilter filter )
		{
			// In external mode the local dictionary is empty, so a search is refused.
			if ( _externalDataSource_ != null ) {
				throw new NotImplementedException( );
			}
		
			var resList = new List<tap_resource_price>( );
			foreach( var kv in _dict_ ) {
				if ( filter( kv.Value ) ) {
					resList.Add( kv.Value );
				}
			}
			return resList;
		}
	
		public static bool HasInstance ( int buy_times )
		{
			string key = buy_times.ToString();
			return _dict_.ContainsKey( key );
		}
	
		public static void AddInstance ( tap_resource_price obj )
		{
			string key = obj.GetKeyInDict( );
			// Keeps the first record stored under a key and only logs a warning.
			if( _dict_.ContainsKey( key ) ) {
				UnityEngine.Debug.LogWarning( "在名为tap_resource_price的GDS文件中已经存在: " + key );
			} else {
				_dict_.Add( key, obj );
			}
		}
	
		public static tap_resource_price GetInstance ( int buy_times )
		{
			// Returns null before Initialize, even when an external hook is already set.
			if ( !_isInited_ ) {
				return null;
			}
		
			string key = buy_times.ToString();
			if ( _externalDataSource_ != null ) {
				return _externalDataSource_(typeof(tap_resource_price), key) as tap_resource_price;
			}
		
			tap_resource_price retObj = null;
			// A buy count with no row throws once initialized.
			if( !_dict_.TryGetValue( key, out retObj ) ) {
				throw new Exception( "在名为tap_resource_price的GDS文件中没有发现key : " + key );
			}
			return retObj;
		}
	
		public static void TransitionToExternalMode(System.Func<Type, string, object> externalHook, 
			bool doDump,
			System.Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			// Keys and values are gathered in matching order before the dictionary is cleared.
			if ( doDump ) {
				List<string> keys = new List<string>();
				List<object> values = new List<object>();
				foreach( var kv in _dict_ ) {
					keys.Add(kv.Key);
					values.Add(kv.Value);
				}
				externalDumper(typeof(tap_resource_price), keys, values);
			}

			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
	
}
