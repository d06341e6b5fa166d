/*
 * Keeps the teaching_guide_mail rows in a static dictionary keyed by mail id as text.
 * CreateInstance reads four plain columns and builds the reward array from column 4, where each
 * struct element is split into type, name and quantity. Initialize fills the dictionary once;
 * GetInstance, HasInstance and Find read it, and TransitionToExternalMode moves lookups to a hook
 * and clears the local records.
 */
using System;
using GDSKit;
using System.Collections.Generic;

namespace GDSKit
{

	public sealed class teaching_guide_mail
	{
		public int teaching_guide_mail_id;
		public string teaching_guide_mail_name;
		public int teaching_guide_mail_type;
		public int teaching_guide_mail_value;
		/// <summary>
		/// One reward per struct element of column 4, kept in column order; the array is
		/// zero-length when that column yields no elements.
		/// </summary>
		public composed_mail_reward[] mail_reward;
	
		/// <summary>
		/// Each reward is built from one struct element, whose entries 0 to 2 become type, name and
		/// quantity.
		/// </summary>
		public class composed_mail_reward
		{
			public int reward_type;
			public string reward_name;
			public int reward_quantity;
		}

		public delegate bool teaching_guide_mailFilter( teaching_guide_mail obj );

		private static System.Func<Type, string, object> _externalDataSource_;
	
		private static Dictionary<string, teaching_guide_mail> _dict_ = new Dictionary<string, teaching_guide_mail>();
		/// <summary>
		/// Left false if a row throws during Initialize, so GetInstance keeps returning null.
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
				// A repeated mail id makes Add throw; rows loaded before it stay stored.
				_dict_.Add( key, record );
			}
			
			_isInited_ = true;
		}
	
		private static teaching_guide_mail CreateInstance ( string[] objArr )
		{
			var obj = new teaching_guide_mail( );
			obj.teaching_guide_mail_id = CSVParser.GetAsInt( objArr[0] );
			// The mail name and every reward name are interned, so equal texts share one instance.
			obj.teaching_guide_mail_name = string.Intern( CSVParser.GetAsString( objArr[1] ) );
			obj.teaching_guide_mail_type = CSVParser.GetAsInt( objArr[2] );
			obj.teaching_guide_mail_value = CSVParser.GetAsInt( objArr[3] );
			
			{
				var stuctStringArr = CSVParser.GetAsStructArray( objArr[4] );
				obj.mail_reward = new composed_mail_reward[ stuctStringArr.Length ];
				for( int i = 0; i < stuctStringArr.Length; ++i ) {
					var compObj1114301 = new composed_mail_reward( );
					// Reward fields are read by fixed index 0 to 2 of each element.
					var metaStringArr = CSVParser.GetAsMetaArray( stuctStringArr[i] );
					compObj1114301.reward_type = CSVParser.GetAsInt( metaStringArr[0] );
					compObj1114301.reward_name = string.Intern( CSVParser.GetAsString( metaStringArr[1] ) );
					compObj1114301.reward_quantity = CSVParser.GetAsInt( metaStringArr[2] );
					obj.mail_reward[i] = compObj1114301;
				}
			}
			
			return obj;
		}
	
		private string GetKeyInDict ( )
		{
			// Mail id 12 gives the key "12"; HasInstance and GetInstance rebuild it the same way.
			string key = this.teaching_guide_mail_id.ToString();
			return key;
		}
	
	
		public static List<teaching_guide_mail> Find ( teaching_guide_mailFilter filter )
		{
			if ( _externalDataSource_ != null ) {
				// In external mode _dict_ has been cleared, so a search is refused.
				throw new NotImplementedException( );
			}
		
			var resList = new List<teaching_guide_mail>( );
			foreach( var kv in _dict_ ) {
				if ( filter( kv.Value ) ) {
					resList.Add( kv.Value );
				}
			}
			return resList;
		}
	
		public static bool HasInstance ( int teaching_guide_mail_id )
		{
			string key = teaching_guide_mail_id.ToString();
			return _dict_.ContainsKey( key );
		}
	
		public static void AddInstance ( teaching_guide_mail obj )
		{
			string key = obj.GetKeyInDict( );
			// The first record under an id is kept and the newcomer is only logged.
			if( _dict_.ContainsKey( key ) ) {
				UnityEngine.Debug.LogWarning( "在名为teaching_guide_mail的GDS文件中已经存在: " + key );
			} else {
				_dict_.Add( key, obj );
			}
		}
	
		public static teaching_guide_mail GetInstance ( int teaching_guide_mail_id )
		{
			if ( !_isInited_ ) {
				// Null before Initialize, whether or not an external hook has been set.
				return null;
			}
		
			string key = teaching_guide_mail_id.ToString();
			if ( _externalDataSource_ != null ) {
				return _externalDataSource_(typeof(teaching_guide_mail), key) as teaching_guide_mail;
			}
		
			teaching_guide_mail retObj = null;
			if( !_dict_.TryGetValue( key, out retObj ) ) {
				// An id with no record throws once initialized.
				throw new Exception( "在名为teaching_guide_mail的GDS文件中没有发现key : " + key );
			}
			return retObj;
		}
	
		public static void TransitionToExternalMode(System.Func<Type, string, object> externalHook, 
			bool doDump,
			System.Action<Type, List<string>, List<object>> externalDumper)
		{
			_externalDataSource_ = externalHook;
			// The dumper receives parallel lists, and it runs before the dictionary is emptied.
			if ( doDump ) {
				List<string> keys = new List<string>();
				List<object> values = new List<object>();
				foreach( var kv in _dict_ ) {
					keys.Add(kv.Key);
					values.Add(kv.Value);
				}
				externalDumper(typeof(teaching_guide_mail), keys, values);
			}

			_dict_.Clear();
		}
		public static int GetCount()
		{
			return _dict_.Count;
		}
	}
	
}
