/*
 * Keeps the super_resource_tile rows in a static dictionary, keyed by field level and field type
 * joined by "^". Initialize parses each row once through CreateInstance, and GetInstance,
 * HasInstance, Find and GetCount read the stored records. TransitionToExternalMode switches
 * GetInstance to an external hook and empties the dictionary, optionally dumping it first.
 */
using System;
using GDSKit;
using System.Collections.Generic;

namespace GDSKit
{

	public sealed class super_resource_tile
	{
		public int super_resource_field_level;
		public int super_resource_field_type;
		public string super_resource_tile_name;
		public string art_super_resource;
		public int collect_speed;
		public int collect_player_limit;
		public int super_resource_capacity;
		public int refresh_time;
		public int need_playerlv;

		public delegate bool super_resource_tileFilter( super_resource_tile obj );

		private static System.Func<Type, string, object> _externalDataSource_;
	
		private static Dictionary<string, super_resource_tile> _dict_ = new Dictionary<string, super_resource_tile>();
		/// <summary>
		/// Set only once every row is stored; while it is false, GetInstance returns null.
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
				// A second row with the same level and type makes Add throw, leaving the earlier
				// rows stored and the flag unset.
				_dict_.Add( key, record );
			}
			
			_isInited_ = true;
		}
	
		private static super_resource_tile CreateInstance ( string[] objArr )
		{
			var obj = new super_resource_tile( );
			// All nine columns are read by fixed position 0 to 8; the two strings are interned so
			// repeated names share an instance.
			obj.super_resource_field_level = CSVParser.GetAsInt( objArr[0] );
			obj.super_resource_field_type = CSVParser.GetAsInt( objArr[1] );
			obj.super_resource_tile_name = string.Intern( CSVParser.GetAsString( objArr[2] ) );
			obj.art_super_resource = string.Intern( CSVParser.GetAsString( objArr[3] ) );
			obj.collect_speed = CSVParser.GetAsInt( objArr[4] );
			obj.collect_player_limit = CSVParser.GetAsInt( objArr[5] );
			obj.super_resource_capacity = CSVParser.GetAsInt( objArr[6] );
			obj.refresh_time = CSVParser.GetAsInt( objArr[7] );
			obj.need_playerlv = CSVParser.GetAsInt( objArr[8] );
			
			return obj;
		}
	
		private string GetKeyInDict ( )
		{
			// Field level 5 and type 2 give "5^2"; HasInstance and GetInstance rebuild this same
			// text from their arguments.
			string key = this.super_resource_field_level.ToString() + "^" + this.super_resource_field_type.ToString();
			return key;
		}
	
	
		public static List<super_resource_tile> Find ( super_resource_tileFilter filter )
		{
			// Find only searches _dict_, which TransitionToExternalMode has already emptied, so it
			// refuses rather than return an empty list.
			if ( _externalDataSource_ != null ) {
				throw new NotImplementedException( );
			}
		
			var resList = new List<super_resource_tile>( );
			foreach( var kv in _dict_ ) {
				if ( filter( kv.Value ) ) {
					resList.Add( kv.Value );
				}
			}
			return resList;
		}
	
		public static bool HasInstance ( int super_resource_field_level, int super_resource_field_type )
		{
			// Reads only the local dictionary, so it is false for every pair once external mode
			// has cleared it.
			string key = super_resource_field_level.ToString() + "^" + super_resource_field_type.ToString();
			return _dict_.ContainsKey( key );
		}
	
		public static void AddInstance ( super_resource_tile obj )
		{
			string key = obj.GetKeyInDict( );
			// A repeated key is not replaced; the first record wins and a warning is logged.
			if( _dict_.ContainsKey( key ) ) {
				UnityEngine.Debug.LogWarning( "在名为super_resource_tile的GDS文件中已经存在: " + key );
			} else {
				_dict_.Add( key, obj );
			}
		}
	
		public static super_resource_tile GetInstance ( int super_resource_field_level, int super_resource_field_type )
		{
			if ( !_isInited_ ) {
				return null;
			}
		
			string key = super_resource_field_level.ToString() + "^" + super_resource_field_type.ToString();
			if ( _externalDataSource_ != null ) {
				// The hook gets this type and the key text; a null result or an object of another
				// type comes back as null.
				return _externalDataSource_(typeof(super_resource_tile), key) as super_resource_tile;
			}
		
			super_resource_tile retObj = null;
			// A key absent after initialization throws rather than returning null.
			if( !_dict_.TryGetValue( key, out retObj ) ) {
				throw new Exception( "在名为super_resource_tile的GDS文件中没有发现key : " + key );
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
				externalDumper(typeof(super_resource_tile), keys, values);
			}

			// Cleared after any dump, so GetCount reports 0 from here unless AddInstance stores
			// more.
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
	
}
