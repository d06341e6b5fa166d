/*
 * Keeps tournament troop-training rules keyed by rule id in a static dictionary, each with seven
 * integer scores. Initialize turns string rows into instances once, and GetInstance, Find,
 * HasInstance and GetCount serve them. TransitionToExternalMode installs an external lookup hook
 * used by GetInstance, can pass the loaded entries to a dump callback, and then clears the
 * dictionary.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class tournament_rule_train_troop {

        public string rule_id;
        /// <summary>
        /// train_troop_n is read from column n, so train_troop_1 is column 1 and train_troop_7
        /// column 7.
        /// </summary>
        public int train_troop_1;
        public int train_troop_2;
        public int train_troop_3;
        public int train_troop_4;
        public int train_troop_5;
        public int train_troop_6;
        public int train_troop_7;

        public delegate bool tournament_rule_train_troopFilter(tournament_rule_train_troop obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, tournament_rule_train_troop> _dict_ = new Dictionary<string, tournament_rule_train_troop>();
		private static bool _isInited_ = false;

		/// <summary>
		/// Repeat calls return at once; new rows after the first load go through AddInstance.
		/// </summary>
		public static void Initialize(List<string[]> data) {
			if (_isInited_)
                return;

			foreach( var objArr in data ) {
                var keyObj = CreateInstance(objArr);
                var key = keyObj.GetKeyInDict();
                // A duplicate rule id makes Add throw, leaving _isInited_ false with the earlier
                // rows in place.
                _dict_.Add (key, keyObj);
			}
			
			_isInited_ = true;
		}
		
		private static tournament_rule_train_troop CreateInstance(string[] objArr) {
			// A row needs at least eight cells, id plus seven scores, or indexing throws
			// IndexOutOfRangeException.
			var obj = new tournament_rule_train_troop ();

        {
                obj.rule_id = string.Intern (CSVParser.GetAsString (objArr[0]));
        }
        {
                obj.train_troop_1 = CSVParser.GetAsInt (objArr[1]);
        }
        {
                obj.train_troop_2 = CSVParser.GetAsInt (objArr[2]);
        }
        {
                obj.train_troop_3 = CSVParser.GetAsInt (objArr[3]);
        }
        {
                obj.train_troop_4 = CSVParser.GetAsInt (objArr[4]);
        }
        {
                obj.train_troop_5 = CSVParser.GetAsInt (objArr[5]);
        }
        {
                obj.train_troop_6 = CSVParser.GetAsInt (objArr[6]);
        }
        {
                obj.train_troop_7 = CSVParser.GetAsInt (objArr[7]);
        }


			return obj;
		}

        private string GetKeyInDict () {
                var _local_key = rule_id.ToString ();
			return _local_key;
		}
		
		public static List<tournament_rule_train_troop> Find( tournament_rule_train_troopFilter filter ) {
			// In external mode the table is empty, so searching throws NotImplementedException
			// instead of returning nothing.
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<tournament_rule_train_troop> ();
			foreach( var pair in _dict_ ) {
				if( filter (pair.Value) ) {
					list.Add (pair.Value);
				}
			}
			
			return list;
		}

        /// <summary>
        /// Only the local table is checked; after the external switch this is false for every id.
        /// </summary>
        public static bool HasInstance(string rule_id) {
            string _local_key = rule_id.ToString ();

			return _dict_.ContainsKey (_local_key);
		}
		
		public static void AddInstance (tournament_rule_train_troop obj) {
            var key = obj.GetKeyInDict ();
		
            // Duplicates do not replace the stored object; only a warning is logged.
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为tournament_rule_train_troop的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        public static tournament_rule_train_troop GetInstance(string rule_id) {
			// Before Initialize this returns null; afterwards a missing key throws.
			if( !_isInited_)
                return null;

            string _local_key = rule_id.ToString ();

			// The hook decides the result; an object of another type comes back as null from the
			// as cast.
			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(tournament_rule_train_troop), _local_key) as tournament_rule_train_troop;

			tournament_rule_train_troop result = null;
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为tournament_rule_train_troop的GDS文件中没有发现key : " + _local_key);

			return result;
		}

        public static void TransitionToExternalMode (Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List< object> > externalDumper) {
			// The hook is stored before the dump, so if the dumper throws, lookups are already
			// external while the table still holds its rows.
			_externalDataSource_ = externalHook;

			if( doDump ) {
				var keys = new List< string >();
				var values = new List< object >();

				foreach( var pair in _dict_ ) {
					keys.Add (pair.Key);
					values.Add (pair.Value);
				}

				externalDumper (typeof(tournament_rule_train_troop), keys, values);
			}

			// Runs whether or not a dump was made, so with doDump false the loaded rows are
			// discarded.
			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
