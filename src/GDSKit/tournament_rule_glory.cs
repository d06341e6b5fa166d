/*
 * Holds one integer glory score per tournament rule id in a static dictionary shared by all
 * callers. Initialize parses string rows into it once, and GetInstance, Find, HasInstance and
 * GetCount read it. TransitionToExternalMode redirects GetInstance to an external hook, may dump
 * the entries to a callback, and then empties the dictionary.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class tournament_rule_glory {

        public string rule_id;
        /// <summary>
        /// Taken from column 1 with GetAsInt; column 0 supplies rule_id.
        /// </summary>
        public int glory_score;

        public delegate bool tournament_rule_gloryFilter(tournament_rule_glory obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, tournament_rule_glory> _dict_ = new Dictionary<string, tournament_rule_glory>();
		private static bool _isInited_ = false;

		/// <summary>
		/// A repeated rule id makes Add throw; the flag stays false, so a later call reprocesses
		/// all rows and throws again on the ones already stored.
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
		
		private static tournament_rule_glory CreateInstance(string[] objArr) {
			var obj = new tournament_rule_glory ();

        {
                obj.rule_id = string.Intern (CSVParser.GetAsString (objArr[0]));
        }
        {
                obj.glory_score = CSVParser.GetAsInt (objArr[1]);
        }


			return obj;
		}

        private string GetKeyInDict () {
                var _local_key = rule_id.ToString ();
			return _local_key;
		}
		
		/// <summary>
		/// With an external hook set this throws NotImplementedException instead of searching.
		/// </summary>
		public static List<tournament_rule_glory> Find( tournament_rule_gloryFilter filter ) {
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<tournament_rule_glory> ();
			foreach( var pair in _dict_ ) {
				if( filter (pair.Value) ) {
					list.Add (pair.Value);
				}
			}
			
			return list;
		}

        /// <summary>
        /// Reads only the local table, so it does not reflect what an external hook could supply.
        /// </summary>
        public static bool HasInstance(string rule_id) {
            string _local_key = rule_id.ToString ();

			return _dict_.ContainsKey (_local_key);
		}
		
		/// <summary>
		/// A duplicate id keeps the stored object and only logs a warning.
		/// </summary>
		public static void AddInstance (tournament_rule_glory obj) {
            var key = obj.GetKeyInDict ();
		
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为tournament_rule_glory的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        /// <summary>
        /// Returns null before Initialize, throws on a missing key afterwards, and defers to the
        /// hook in external mode.
        /// </summary>
        public static tournament_rule_glory GetInstance(string rule_id) {
			if( !_isInited_)
                return null;

            string _local_key = rule_id.ToString ();

			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(tournament_rule_glory), _local_key) as tournament_rule_glory;

			tournament_rule_glory result = null;
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为tournament_rule_glory的GDS文件中没有发现key : " + _local_key);

			return result;
		}

        /// <summary>
        /// Leaves _isInited_ true, so a later Initialize returns at once and does not refill the
        /// emptied table.
        /// </summary>
        public static void TransitionToExternalMode (Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List< object> > externalDumper) {
			_externalDataSource_ = externalHook;

			if( doDump ) {
				var keys = new List< string >();
				var values = new List< object >();

				foreach( var pair in _dict_ ) {
					keys.Add (pair.Key);
					values.Add (pair.Value);
				}

				externalDumper (typeof(tournament_rule_glory), keys, values);
			}

			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
