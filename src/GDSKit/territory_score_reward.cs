/*
 * Keeps the territory_score_reward rows in a static dictionary keyed by rank_reward_id as text.
 * Each row holds a rank range and four reward arrays from columns 3 to 6; each array is filled the
 * same way, with struct elements split into type, name and count. Initialize loads the rows once,
 * GetInstance and HasInstance look up by id, and Find scans the records. TransitionToExternalMode
 * sends later GetInstance calls to a hook and clears the local dictionary.
 */
using System;
using GDSKit;
using System.Collections.Generic;

namespace GDSKit
{

	public sealed class territory_score_reward
	{
		public int rank_reward_id;
		/// <summary>
		/// rank_begin and rank_end are stored as read; the code does not check their order or
		/// overlap with other rows.
		/// </summary>
		public int rank_begin;
		public int rank_end;
		/// <summary>
		/// Filled from column 3, one entry per struct element in order.
		/// </summary>
		public composed_rank_reward[] rank_reward;
		/// <summary>
		/// Filled from column 4 in the same way as rank_reward.
		/// </summary>
		public composed_leader_rank_reward[] leader_rank_reward;
		/// <summary>
		/// Filled from column 5 in the same way.
		/// </summary>
		public composed_assistant_leader_rank_reward[] assistant_leader_rank_reward;
		/// <summary>
		/// Filled from column 6 in the same way.
		/// </summary>
		public composed_elite_reward[] elite_reward;
	
		/// <summary>
		/// The four nested reward types have the same fields but are separate types, so an element
		/// of one array cannot be stored in another.
		/// </summary>
		public class composed_rank_reward
		{
			public int type;
			public string name;
			public int count;
		}
	
		public class composed_leader_rank_reward
		{
			public int type;
			public string name;
			public int count;
		}
	
		public class composed_assistant_leader_rank_reward
		{
			public int type;
			public string name;
			public int count;
		}
	
		public class composed_elite_reward
		{
			public int type;
			public string name;
			public int count;
		}

		public delegate bool territory_score_rewardFilter( territory_score_reward obj );

		private static System.Func<Type, string, object> _externalDataSource_;
	
		private static Dictionary<string, territory_score_reward> _dict_ = new Dictionary<string, territory_score_reward>();
		/// <summary>
		/// Stays false if any row throws, which keeps GetInstance returning null.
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
				// Two rows with the same id make Add throw and leave the earlier rows in place.
				_dict_.Add( key, record );
			}
			
			_isInited_ = true;
		}
	
		private static territory_score_reward CreateInstance ( string[] objArr )
		{
			var obj = new territory_score_reward( );
			// Columns 0 to 2 are plain ints; columns 3 to 6 each become one reward array.
			obj.rank_reward_id = CSVParser.GetAsInt( objArr[0] );
			obj.rank_begin = CSVParser.GetAsInt( objArr[1] );
			obj.rank_end = CSVParser.GetAsInt( objArr[2] );
			
			{
				var stuctStringArr = CSVParser.GetAsStructArray( objArr[3] );
				obj.rank_reward = new composed_rank_reward[ stuctStringArr.Length ];
				for( int i = 0; i < stuctStringArr.Length; ++i ) {
					var compObj1115071 = new composed_rank_reward( );
					// Entry 0 of each element becomes type, entry 1 the interned name and entry 2
					// the count.
					var metaStringArr = CSVParser.GetAsMetaArray( stuctStringArr[i] );
					compObj1115071.type = CSVParser.GetAsInt( metaStringArr[0] );
					compObj1115071.name = string.Intern( CSVParser.GetAsString( metaStringArr[1] ) );
					compObj1115071.count = CSVParser.GetAsInt( metaStringArr[2] );
					obj.rank_reward[i] = compObj1115071;
				}
			}
			{
				var stuctStringArr = CSVParser.GetAsStructArray( objArr[4] );
				obj.leader_rank_reward = new composed_leader_rank_reward[ stuctStringArr.Length ];
				for( int i = 0; i < stuctStringArr.Length; ++i ) {
					var compObj1115072 = new composed_leader_rank_reward( );
					var metaStringArr = CSVParser.GetAsMetaArray( stuctStringArr[i] );
					compObj1115072.type = CSVParser.GetAsInt( metaStringArr[0] );
					compObj1115072.name = string.Intern( CSVParser.GetAsString( metaStringArr[1] ) );
					compObj1115072.count = CSVParser.GetAsInt( metaStringArr[2] );
					obj.leader_rank_reward[i] = compObj1115072;
				}
			}
			{
				var stuctStringArr = CSVParser.GetAsStructArray( objArr[5] );
				obj.assistant_leader_rank_reward = new composed_assistant_leader_rank_reward[ stuctStringArr.Length ];
				for( int i = 0; i < stuctStringArr.Length; ++i ) {
					var compObj1115073 = new composed_assistant_leader_rank_reward( );
					var metaStringArr = CSVParser.GetAsMetaArray( stuctStringArr[i] );
					compObj1115073.type = CSVParser.GetAsInt( metaStringArr[0] );
					compObj1115073.name = string.Intern( CSVParser.GetAsString( metaStringArr[1] ) );
					compObj1115073.count = CSVParser.GetAsInt( metaStringArr[2] );
					obj.assistant_leader_rank_reward[i] = compObj1115073;
				}
			}
			{
				// This fourth block repeats the pattern for column 6; a change to the element
				// format has to be made in all four blocks.
				var stuctStringArr = CSVParser.GetAsStructArray( objArr[6] );
				obj.elite_reward = new composed_elite_reward[ stuctStringArr.Length ];
				for( int i = 0; i < stuctStringArr.Length; ++i ) {
					var compObj1115074 = new composed_elite_reward( );
					var metaStringArr = CSVParser.GetAsMetaArray( stuctStringArr[i] );
					compObj1115074.type = CSVParser.GetAsInt( metaStringArr[0] );
					compObj1115074.name = string.Intern( CSVParser.GetAsString( metaStringArr[1] ) );
					compObj1115074.count = CSVParser.GetAsInt( metaStringArr[2] );
					obj.elite_reward[i] = compObj1115074;
				}
			}
			
			return obj;
		}
	
		private string GetKeyInDict ( )
		{
			// Id 4 gives "4", the text HasInstance and GetInstance also build.
			string key = this.rank_reward_id.ToString();
			return key;
		}
	
	
		public static List<territory_score_reward> Find ( territory_score_rewardFilter filter )
		{
			// The local dictionary is already emptied in external mode, so a search is refused.
			if ( _externalDataSource_ != null ) {
				throw new NotImplementedException( );
			}
		
			var resList = new List<territory_score_reward>( );
			foreach( var kv in _dict_ ) {
				if ( filter( kv.Value ) ) {
					// The filter runs once per record in dictionary enumeration order; a null
					// filter throws only when records exist.
					resList.Add( kv.Value );
				}
			}
			return resList;
		}
	
		public static bool HasInstance ( int rank_reward_id )
		{
			string key = rank_reward_id.ToString();
			return _dict_.ContainsKey( key );
		}
	
		public static void AddInstance ( territory_score_reward obj )
		{
			string key = obj.GetKeyInDict( );
			// Existing records are never replaced; a duplicate only logs a warning.
			if( _dict_.ContainsKey( key ) ) {
				UnityEngine.Debug.LogWarning( "在名为territory_score_reward的GDS文件中已经存在: " + key );
			} else {
				_dict_.Add( key, obj );
			}
		}
	
		public static territory_score_reward GetInstance ( int rank_reward_id )
		{
			// Tested before the hook, so Initialize must run even when lookups go external.
			if ( !_isInited_ ) {
				return null;
			}
		
			string key = rank_reward_id.ToString();
			if ( _externalDataSource_ != null ) {
				// A null result, or an object of another type, comes back as null.
				return _externalDataSource_(typeof(territory_score_reward), key) as territory_score_reward;
			}
		
			territory_score_reward retObj = null;
			// A missing id throws after initialization.
			if( !_dict_.TryGetValue( key, out retObj ) ) {
				throw new Exception( "在名为territory_score_reward的GDS文件中没有发现key : " + key );
			}
			return retObj;
		}
	
		public static void TransitionToExternalMode(System.Func<Type, string, object> externalHook, 
			bool doDump,
			System.Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			// Keys and values are gathered in matching order, before the clear below.
			if ( doDump ) {
				List<string> keys = new List<string>();
				List<object> values = new List<object>();
				foreach( var kv in _dict_ ) {
					keys.Add(kv.Key);
					values.Add(kv.Value);
				}
				externalDumper(typeof(territory_score_reward), keys, values);
			}

			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
	
}
