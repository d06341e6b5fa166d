/*
 * Loads tournament flag-placing rows into a static table keyed by rule id, which every caller
 * shares. Initialize builds one instance per string row, once; GetInstance, Find, HasInstance and
 * GetCount then read that table. TransitionToExternalMode switches lookups to a caller-supplied
 * hook and empties the table, optionally after passing its contents to a dump callback.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class tournament_rule_flagplacing {

        public string rule_id;
        public int domestic_score_factor;
        public int foreign_score_factor;

        public delegate bool tournament_rule_flagplacingFilter(tournament_rule_flagplacing obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, tournament_rule_flagplacing> _dict_ = new Dictionary<string, tournament_rule_flagplacing>();
		/// <summary>
		/// Set only after every row is stored, so GetInstance returns null until Initialize
		/// finishes, and later Initialize calls do nothing.
		/// </summary>
		private static bool _isInited_ = false;

		public static void Initialize(List<string[]> data) {
			if (_isInited_)
                return;

			foreach( var objArr in data ) {
                var keyObj = CreateInstance(objArr);
                var key = keyObj.GetKeyInDict();
                // Dictionary.Add throws on a repeated rule id; the flag then stays false and the
                // rows added so far remain in the table.
                _dict_.Add (key, keyObj);
			}
			
			_isInited_ = true;
		}
		
		private static tournament_rule_flagplacing CreateInstance(string[] objArr) {
			var obj = new tournament_rule_flagplacing ();

        {
                // Column 0 is the key; interning makes equal ids from different rows share one
                // string instance.
                obj.rule_id = string.Intern (CSVParser.GetAsString (objArr[0]));
        }
        {
                obj.domestic_score_factor = CSVParser.GetAsInt (objArr[1]);
        }
        {
                obj.foreign_score_factor = CSVParser.GetAsInt (objArr[2]);
        }


			return obj;
		}

        private string GetKeyInDict () {
                var _local_key = rule_id.ToString ();
			return _local_key;
		}
		
		public static List<tournament_rule_flagplacing> Find( tournament_rule_flagplacingFilter filter ) {
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<tournament_rule_flagplacing> ();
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
		
		public static void AddInstance (tournament_rule_flagplacing obj) {
            var key = obj.GetKeyInDict ();
		
            // A duplicate keeps the first object and only logs a warning, while Initialize throws
            // on the same case.
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为tournament_rule_flagplacing的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        public static tournament_rule_flagplacing GetInstance(string rule_id) {
			if( !_isInited_)
                return null;

            string _local_key = rule_id.ToString ();

			// Once a hook is set its answer is returned as is; the as cast yields null if the hook
			// returns another type.
			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(tournament_rule_flagplacing), _local_key) as tournament_rule_flagplacing;

			tournament_rule_flagplacing result = null;
			// An unknown key throws instead of returning null, so callers unsure of a key can test
			// HasInstance first.
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为tournament_rule_flagplacing的GDS文件中没有发现key : " + _local_key);

			return result;
		}

        public static void TransitionToExternalMode (Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List< object> > externalDumper) {
			_externalDataSource_ = externalHook;

			if( doDump ) {
				var keys = new List< string >();
				var values = new List< object >();

				// Keys and values are filled in one pass, so keys[i] belongs to values[i].
				foreach( var pair in _dict_ ) {
					keys.Add (pair.Key);
					values.Add (pair.Value);
				}

				externalDumper (typeof(tournament_rule_flagplacing), keys, values);
			}

			// Runs whether or not a dump was made, so with doDump false the loaded rows are
			// dropped; _isInited_ stays true.
			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
