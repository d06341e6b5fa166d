/*
 * Keeps a floating-point score factor per general-experience rule id in a static dictionary filled
 * once from string rows. GetInstance reads that dictionary, or asks an external hook after
 * TransitionToExternalMode, which also clears the dictionary. Find, HasInstance and GetCount read
 * only the local dictionary.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class tournament_rule_general_exp {

        public string rule_id;
        /// <summary>
        /// Read from column 1 through GetAsFloat; a row needs at least two cells or indexing
        /// throws.
        /// </summary>
        public float score_factor;

        public delegate bool tournament_rule_general_expFilter(tournament_rule_general_exp obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, tournament_rule_general_exp> _dict_ = new Dictionary<string, tournament_rule_general_exp>();
		private static bool _isInited_ = false;

		/// <summary>
		/// Add throws on a second row with the same rule id, leaving _isInited_ false and the
		/// earlier rows stored.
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
		
		private static tournament_rule_general_exp CreateInstance(string[] objArr) {
			var obj = new tournament_rule_general_exp ();

        {
                obj.rule_id = string.Intern (CSVParser.GetAsString (objArr[0]));
        }
        {
                obj.score_factor = CSVParser.GetAsFloat (objArr[1]);
        }


			return obj;
		}

        private string GetKeyInDict () {
                var _local_key = rule_id.ToString ();
			return _local_key;
		}
		
		/// <summary>
		/// Results keep the dictionary's enumeration order; no sorting is done.
		/// </summary>
		public static List<tournament_rule_general_exp> Find( tournament_rule_general_expFilter filter ) {
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<tournament_rule_general_exp> ();
			foreach( var pair in _dict_ ) {
				if( filter (pair.Value) ) {
					list.Add (pair.Value);
				}
			}
			
			return list;
		}

        /// <summary>
        /// Consults only the local dictionary, so after the external switch it answers false for
        /// every id.
        /// </summary>
        public static bool HasInstance(string rule_id) {
            string _local_key = rule_id.ToString ();

			return _dict_.ContainsKey (_local_key);
		}
		
		public static void AddInstance (tournament_rule_general_exp obj) {
            var key = obj.GetKeyInDict ();
		
            // Duplicates are logged and ignored rather than replacing the stored object.
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为tournament_rule_general_exp的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        public static tournament_rule_general_exp GetInstance(string rule_id) {
			if( !_isInited_)
                return null;

            string _local_key = rule_id.ToString ();

			// The hook receives this type and the string key; a result of any other type becomes
			// null through the as cast.
			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(tournament_rule_general_exp), _local_key) as tournament_rule_general_exp;

			tournament_rule_general_exp result = null;
			// A key absent from the table throws an exception carrying the key text.
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为tournament_rule_general_exp的GDS文件中没有发现key : " + _local_key);

			return result;
		}

        public static void TransitionToExternalMode (Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List< object> > externalDumper) {
			_externalDataSource_ = externalHook;

			if( doDump ) {
				// Lists are built fresh per call, so the dumper may keep them after the table is
				// cleared.
				var keys = new List< string >();
				var values = new List< object >();

				foreach( var pair in _dict_ ) {
					keys.Add (pair.Key);
					values.Add (pair.Value);
				}

				externalDumper (typeof(tournament_rule_general_exp), keys, values);
			}

			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
