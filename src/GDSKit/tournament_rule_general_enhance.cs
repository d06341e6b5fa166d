/*
 * Maps each general-enhancement rule id to one floating-point score factor, parsed from string
 * rows into a static dictionary by a single Initialize call. GetInstance resolves a rule id
 * against that dictionary, or against an external hook once TransitionToExternalMode has set one.
 * Find only works before that switch, because the switch empties the dictionary.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class tournament_rule_general_enhance {

        public string rule_id;
        /// <summary>
        /// Parsed from column 1 with GetAsFloat, unlike the integer scores of the other rule
        /// tables.
        /// </summary>
        public float score_factor;

        public delegate bool tournament_rule_general_enhanceFilter(tournament_rule_general_enhance obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, tournament_rule_general_enhance> _dict_ = new Dictionary<string, tournament_rule_general_enhance>();
		private static bool _isInited_ = false;

		/// <summary>
		/// Later calls return at once, so rows cannot be reloaded through this method; AddInstance
		/// is the only way to extend the table afterwards.
		/// </summary>
		public static void Initialize(List<string[]> data) {
			if (_isInited_)
                return;

			foreach( var objArr in data ) {
                var keyObj = CreateInstance(objArr);
                var key = keyObj.GetKeyInDict();
                _dict_.Add (key, keyObj);
			}
			
			_isInited_ = true;
		}
		
		private static tournament_rule_general_enhance CreateInstance(string[] objArr) {
			var obj = new tournament_rule_general_enhance ();

        {
                // Interned so the key stored in the dictionary and the field share one instance
                // across equal ids.
                obj.rule_id = string.Intern (CSVParser.GetAsString (objArr[0]));
        }
        {
                obj.score_factor = CSVParser.GetAsFloat (objArr[1]);
        }


			return obj;
		}

        /// <summary>
        /// For a string id ToString returns the same value, so the key is the rule id itself.
        /// </summary>
        private string GetKeyInDict () {
                var _local_key = rule_id.ToString ();
			return _local_key;
		}
		
		public static List<tournament_rule_general_enhance> Find( tournament_rule_general_enhanceFilter filter ) {
			// Throws NotImplementedException in external mode, because the table no longer holds
			// the rows.
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<tournament_rule_general_enhance> ();
			foreach( var pair in _dict_ ) {
				if( filter (pair.Value) ) {
					list.Add (pair.Value);
				}
			}
			
			return list;
		}

        public static bool HasInstance(string rule_id) {
            string _local_key = rule_id.ToString ();

			return _dict_.ContainsKey (_local_key);
		}
		
		public static void AddInstance (tournament_rule_general_enhance obj) {
            var key = obj.GetKeyInDict ();
		
            // Keeps the first object for a key; the newcomer is dropped after a warning.
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为tournament_rule_general_enhance的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        public static tournament_rule_general_enhance GetInstance(string rule_id) {
			// Before Initialize every lookup returns null instead of throwing.
			if( !_isInited_)
                return null;

            string _local_key = rule_id.ToString ();

			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(tournament_rule_general_enhance), _local_key) as tournament_rule_general_enhance;

			tournament_rule_general_enhance result = null;
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为tournament_rule_general_enhance的GDS文件中没有发现key : " + _local_key);

			return result;
		}

        public static void TransitionToExternalMode (Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List< object> > externalDumper) {
			_externalDataSource_ = externalHook;

			if( doDump ) {
				var keys = new List< string >();
				var values = new List< object >();

				foreach( var pair in _dict_ ) {
					keys.Add (pair.Key);
					values.Add (pair.Value);
				}

				externalDumper (typeof(tournament_rule_general_enhance), keys, values);
			}

			// Clears even without a dump, so rows loaded earlier are gone unless doDump was true.
			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
