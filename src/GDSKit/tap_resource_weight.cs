/*
 * Keeps the tap_resource_weight rows in a static dictionary keyed by lucky_times as text.
 * Initialize loads them once; GetInstance, HasInstance, Find and GetCount read them, and
 * TransitionToExternalMode hands lookups to an external hook and drops the local copy.
 */
using System;
using GDSKit;
using System.Collections.Generic;

namespace GDSKit
{

	public sealed class tap_resource_weight
	{
		public int lucky_times;
		public int lucky_weight;

		public delegate bool tap_resource_weightFilter( tap_resource_weight obj );

		private static System.Func<Type, string, object> _externalDataSource_;
	
		private static Dictionary<string, tap_resource_weight> _dict_ = new Dictionary<string, tap_resource_weight>();
		/// <summary>
		/// True only after a complete load; GetInstance answers null until then.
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
				// Add throws on a second row with the same lucky_times, ending the load with
				// earlier rows kept.
				_dict_.Add( key, record );
			}
			
			_isInited_ = true;
		}
	
		private static tap_resource_weight CreateInstance ( string[] objArr )
		{
			var obj = new tap_resource_weight( );
			// Column 0 holds the key and column 1 the weight; both go through CSVParser.GetAsInt.
			obj.lucky_times = CSVParser.GetAsInt( objArr[0] );
			obj.lucky_weight = CSVParser.GetAsInt( objArr[1] );
			
			return obj;
		}
	
		private string GetKeyInDict ( )
		{
			// lucky_times 7 gives "7", matching what HasInstance and GetInstance build from an
			// int.
			string key = this.lucky_times.ToString();
			return key;
		}
	
	
		public static List<tap_resource_weight> Find ( tap_resource_weightFilter filter )
		{
			if ( _externalDataSource_ != null ) {
				throw new NotImplementedException( );
			}
		
			var resList = new List<tap_resource_weight>( );
			foreach( var kv in _dict_ ) {
				// Each record is tested once, in dictionary enumeration order; the returned list
				// is new but holds the stored objects themselves.
				if ( filter( kv.Value ) ) {
					resList.Add( kv.Value );
				}
			}
			return resList;
		}
	
		public static bool HasInstance ( int lucky_times )
		{
			string key = lucky_times.ToString();
			return _dict_.ContainsKey( key );
		}
	
		public static void AddInstance ( tap_resource_weight obj )
		{
			string key = obj.GetKeyInDict( );
			// A repeated key leaves the first record in place and only logs a warning.
			if( _dict_.ContainsKey( key ) ) {
				UnityEngine.Debug.LogWarning( "在名为tap_resource_weight的GDS文件中已经存在: " + key );
			} else {
				_dict_.Add( key, obj );
			}
		}
	
		public static tap_resource_weight GetInstance ( int lucky_times )
		{
			if ( !_isInited_ ) {
				return null;
			}
		
			string key = lucky_times.ToString();
			if ( _externalDataSource_ != null ) {
				// The hook is consulted only after Initialize; an object of another type comes
				// back as null.
				return _externalDataSource_(typeof(tap_resource_weight), key) as tap_resource_weight;
			}
		
			tap_resource_weight retObj = null;
			// Past initialization a missing key throws instead of returning null.
			if( !_dict_.TryGetValue( key, out retObj ) ) {
				throw new Exception( "在名为tap_resource_weight的GDS文件中没有发现key : " + key );
			}
			return retObj;
		}
	
		public static void TransitionToExternalMode(System.Func<Type, string, object> externalHook, 
			bool doDump,
			System.Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			if ( doDump ) {
				List<string> keys = new List<string>();
				List<object> values = new List<object>();
				foreach( var kv in _dict_ ) {
					keys.Add(kv.Key);
					values.Add(kv.Value);
				}
				externalDumper(typeof(tap_resource_weight), keys, values);
			}

			// Runs after the optional dump, so the dumper still receives every record.
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
	
}
