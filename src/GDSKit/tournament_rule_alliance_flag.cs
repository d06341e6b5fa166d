/*
 * Keeps the tournament_rule_alliance_flag rows in a static dictionary keyed by the rule_id string.
 * Initialize loads each row once through CreateInstance; GetInstance, HasInstance, Find and
 * GetCount read the records. TransitionToExternalMode hands GetInstance to an external hook, can
 * dump the records first, and then clears them.
 */
using System;
using GDSKit;
using System.Collections.Generic;

namespace GDSKit
{

	public sealed class tournament_rule_alliance_flag
	{
		/// <summary>
		/// Used as the dictionary key as is, so lookups match case and spelling exactly under the
		/// default string comparer.
		/// </summary>
		public string rule_id;
		public int domestic_attack_alliance_flag_score;
		public int foreign_attack_alliance_flag_score;
		public int domestic_alliance_flag_score;
		public int foreign_alliance_flag_score;

		public delegate bool tournament_rule_alliance_flagFilter( tournament_rule_alliance_flag obj );

		private static System.Func<Type, string, object> _externalDataSource_;
	
		private static Dictionary<string, tournament_rule_alliance_flag> _dict_ = new Dictionary<string, tournament_rule_alliance_flag>();
		/// <summary>
		/// Left false if any row throws, so GetInstance returns null until a full load succeeds.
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
				// A second row with the same rule_id makes Add throw, ending the load with earlier
				// rows kept.
				_dict_.Add( key, record );
			}
			
			_isInited_ = true;
		}
	
		private static tournament_rule_alliance_flag CreateInstance ( string[] objArr )
		{
			var obj = new tournament_rule_alliance_flag( );
			// The rule id is interned; the four scores come from columns 1 to 4.
			obj.rule_id = string.Intern( CSVParser.GetAsString( objArr[0] ) );
			obj.domestic_attack_alliance_flag_score = CSVParser.GetAsInt( objArr[1] );
			obj.foreign_attack_alliance_flag_score = CSVParser.GetAsInt( objArr[2] );
			obj.domestic_alliance_flag_score = CSVParser.GetAsInt( objArr[3] );
			obj.foreign_alliance_flag_score = CSVParser.GetAsInt( objArr[4] );
			
			return obj;
		}
	
		private string GetKeyInDict ( )
		{
			// ToString on a string returns that string, so the key is the rule id itself, for
			// example "r1".
			string key = this.rule_id.ToString();
			return key;
		}
	
	
		public static List<tournament_rule_alliance_flag> Find ( tournament_rule_alliance_flagFilter filter )
		{
			if ( _externalDataSource_ != null ) {
				// External mode has emptied the local dictionary, so a search is refused.
				throw new NotImplementedException( );
			}
		
			var resList = new List<tournament_rule_alliance_flag>( );
			foreach( var kv in _dict_ ) {
				if ( filter( kv.Value ) ) {
					resList.Add( kv.Value );
				}
			}
			return resList;
		}
	
		public static bool HasInstance ( string rule_id )
		{
			// A null rule_id throws NullReferenceException here.
			string key = rule_id.ToString();
			return _dict_.ContainsKey( key );
		}
	
		public static void AddInstance ( tournament_rule_alliance_flag obj )
		{
			string key = obj.GetKeyInDict( );
			// A duplicate rule id keeps the first record and only logs a warning.
			if( _dict_.ContainsKey( key ) ) {
				UnityEngine.Debug.LogWarning( "在名为tournament_rule_alliance_flag的GDS文件中已经存在: " + key );
			} else {
				_dict_.Add( key, obj );
			}
		}
	
		public static tournament_rule_alliance_flag GetInstance ( string rule_id )
		{
			if ( !_isInited_ ) {
				// Null before Initialize, even when a hook is set.
				return null;
			}
		
			string key = rule_id.ToString();
			if ( _externalDataSource_ != null ) {
				// The hook receives this type and the rule id; any other returned type becomes
				// null.
				return _externalDataSource_(typeof(tournament_rule_alliance_flag), key) as tournament_rule_alliance_flag;
			}
		
			tournament_rule_alliance_flag retObj = null;
			if( !_dict_.TryGetValue( key, out retObj ) ) {
				// An unknown rule id throws once initialized.
				throw new Exception( "在名为tournament_rule_alliance_flag的GDS文件中没有发现key : " + key );
			}
			return retObj;
		}
	
		public static void TransitionToExternalMode(System.Func<Type, string, object> externalHook, 
			bool doDump,
			System.Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			// The dump runs before Clear, so the dumper gets every record in matching key and
			// value order.
			if ( doDump ) {
				List<string> keys = new List<string>();
				List<object> values = new List<object>();
				foreach( var kv in _dict_ ) {
					keys.Add(kv.Key);
					values.Add(kv.Value);
				}
				externalDumper(typeof(tournament_rule_alliance_flag), keys, values);
			}

			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
	
}
