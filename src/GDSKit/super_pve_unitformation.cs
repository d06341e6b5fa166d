/*
 * Keeps the super_pve_unitformation table in memory. Initialize turns each string row into a
 * record through CreateInstance and files it in the static _dict_ under tile name, tile level and
 * squad order joined by "^". GetInstance, HasInstance, Find and GetCount read that dictionary, and
 * AddInstance can insert more records. TransitionToExternalMode sets a lookup hook, can hand every
 * record to a dumper, then empties _dict_; after that GetInstance asks the hook and Find throws.
 */
using System;
using GDSKit;
using System.Collections.Generic;

namespace GDSKit
{

	public sealed class super_pve_unitformation
	{
		public string pve_tile_name;
		public int pve_tile_level;
		public int monster_squad_order;
		/// <summary>
		/// One entry per element of the struct array from column 3, in that order; zero-length when
		/// that array is empty.
		/// </summary>
		public composed_squad[] squad;
		/// <summary>
		/// Starts empty for each new record, so CreateInstance can append the column 4 values in
		/// order without clearing first.
		/// </summary>
		public List<int> positions = new List<int>();
	
		public class composed_squad
		{
			public string general_name;
			public int general_level;
			public string pvetroop_name;
			public int pvetroop_quantity;
		}

		public delegate bool super_pve_unitformationFilter( super_pve_unitformation obj );

		private static System.Func<Type, string, object> _externalDataSource_;
	
		private static Dictionary<string, super_pve_unitformation> _dict_ = new Dictionary<string, super_pve_unitformation>();
		/// <summary>
		/// Set only after every row is stored; it stays false if any row throws, and GetInstance
		/// returns null while it is false.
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
				// Dictionary.Add throws on a repeated key, so two rows with the same name, level
				// and order stop the load midway and keep the rows already added.
				_dict_.Add( key, record );
			}
			
			_isInited_ = true;
		}
	
		private static super_pve_unitformation CreateInstance ( string[] objArr )
		{
			var obj = new super_pve_unitformation( );
			// Columns are read by fixed index 0 to 4; string.Intern makes equal names in different
			// rows share one string instance.
			obj.pve_tile_name = string.Intern( CSVParser.GetAsString( objArr[0] ) );
			obj.pve_tile_level = CSVParser.GetAsInt( objArr[1] );
			obj.monster_squad_order = CSVParser.GetAsInt( objArr[2] );
			
			{
				var stuctStringArr = CSVParser.GetAsStructArray( objArr[3] );
				obj.squad = new composed_squad[ stuctStringArr.Length ];
				for( int i = 0; i < stuctStringArr.Length; ++i ) {
					var compObj112769 = new composed_squad( );
					// Each struct element is split again, and its entries 0 to 3 fill general
					// name, general level, troop name and troop quantity.
					var metaStringArr = CSVParser.GetAsMetaArray( stuctStringArr[i] );
					compObj112769.general_name = string.Intern( CSVParser.GetAsString( metaStringArr[0] ) );
					compObj112769.general_level = CSVParser.GetAsInt( metaStringArr[1] );
					compObj112769.pvetroop_name = string.Intern( CSVParser.GetAsString( metaStringArr[2] ) );
					compObj112769.pvetroop_quantity = CSVParser.GetAsInt( metaStringArr[3] );
					obj.squad[i] = compObj112769;
				}
			}
			{
				var metaStringArr = CSVParser.GetAsMetaArray( objArr[4] );
				foreach( string meta in metaStringArr ) {
					obj.positions.Add( CSVParser.GetAsInt( meta ) );
				}
			}
			
			return obj;
		}
	
		private string GetKeyInDict ( )
		{
			// For name "A", level 3 and order 2 the key is "A^3^2"; HasInstance and GetInstance
			// build the same format from their arguments, so all three must stay in step.
			string key = this.pve_tile_name.ToString() + "^" + this.pve_tile_level.ToString() + "^" + this.monster_squad_order.ToString();
			return key;
		}
	
	
		public static List<super_pve_unitformation> Find ( super_pve_unitformationFilter filter )
		{
			if ( _externalDataSource_ != null ) {
				throw new NotImplementedException( );
			}
		
			var resList = new List<super_pve_unitformation>( );
			foreach( var kv in _dict_ ) {
				// The filter runs once per stored record in dictionary enumeration order; a null
				// filter throws only when _dict_ holds records.
				if ( filter( kv.Value ) ) {
					resList.Add( kv.Value );
				}
			}
			return resList;
		}
	
		public static bool HasInstance ( string pve_tile_name, int pve_tile_level, int monster_squad_order )
		{
			// A null pve_tile_name throws NullReferenceException here; after
			// TransitionToExternalMode this checks the emptied _dict_.
			string key = pve_tile_name.ToString() + "^" + pve_tile_level.ToString() + "^" + monster_squad_order.ToString();
			return _dict_.ContainsKey( key );
		}
	
		public static void AddInstance ( super_pve_unitformation obj )
		{
			string key = obj.GetKeyInDict( );
			// On a duplicate key the existing record stays and only a warning is logged.
			if( _dict_.ContainsKey( key ) ) {
				UnityEngine.Debug.LogWarning( "在名为super_pve_unitformation的GDS文件中已经存在: " + key );
			} else {
				_dict_.Add( key, obj );
			}
		}
	
		public static super_pve_unitformation GetInstance ( string pve_tile_name, int pve_tile_level, int monster_squad_order )
		{
			// Checked before the hook, so external lookups also need Initialize to have run first.
			if ( !_isInited_ ) {
				return null;
			}
		
			string key = pve_tile_name.ToString() + "^" + pve_tile_level.ToString() + "^" + monster_squad_order.ToString();
			if ( _externalDataSource_ != null ) {
				// The as cast gives null when the hook returns null or an object of another type.
				return _externalDataSource_(typeof(super_pve_unitformation), key) as super_pve_unitformation;
			}
		
			super_pve_unitformation retObj = null;
			// Unlike the null returned before Initialize, a missing key after it throws.
			if( !_dict_.TryGetValue( key, out retObj ) ) {
				throw new Exception( "在名为super_pve_unitformation的GDS文件中没有发现key : " + key );
			}
			return retObj;
		}
	
		public static void TransitionToExternalMode(System.Func<Type, string, object> externalHook, 
			bool doDump,
			System.Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			// The dump runs before Clear so the dumper sees every record; keys[i] and values[i]
			// belong to the same entry.
			if ( doDump ) {
				List<string> keys = new List<string>();
				List<object> values = new List<object>();
				foreach( var kv in _dict_ ) {
					keys.Add(kv.Key);
					values.Add(kv.Value);
				}
				externalDumper(typeof(super_pve_unitformation), keys, values);
			}

			// With a null externalHook the data is still cleared, so GetInstance then throws for
			// every key.
			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
	
}
