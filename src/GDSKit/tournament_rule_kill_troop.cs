/*
 * Stores tournament kill-troop scoring rules keyed by rule id in a static dictionary, each with
 * seven domestic and seven foreign integer scores. Initialize parses every string row into an
 * instance once; GetInstance looks one up by rule id, and Find filters all of them. After
 * TransitionToExternalMode an external hook answers GetInstance, Find throws, and the dictionary
 * is cleared, optionally after its contents go to a dump callback.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class tournament_rule_kill_troop {

        public string rule_id;
        /// <summary>
        /// The seven domestic fields come from columns 1 to 7 in order, so kill_troop_n_domestic is
        /// column n.
        /// </summary>
        public int kill_troop_1_domestic;
        public int kill_troop_2_domestic;
        public int kill_troop_3_domestic;
        public int kill_troop_4_domestic;
        public int kill_troop_5_domestic;
        public int kill_troop_6_domestic;
        public int kill_troop_7_domestic;
        /// <summary>
        /// The foreign fields follow in columns 8 to 14: kill_troop_n_foreign is column 7 + n, so
        /// kill_troop_3_foreign reads column 10.
        /// </summary>
        public int kill_troop_1_foreign;
        public int kill_troop_2_foreign;
        public int kill_troop_3_foreign;
        public int kill_troop_4_foreign;
        public int kill_troop_5_foreign;
        public int kill_troop_6_foreign;
        public int kill_troop_7_foreign;

        public delegate bool tournament_rule_kill_troopFilter(tournament_rule_kill_troop obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, tournament_rule_kill_troop> _dict_ = new Dictionary<string, tournament_rule_kill_troop>();
		private static bool _isInited_ = false;

		/// <summary>
		/// Each row must hold at least 15 cells; a shorter row throws IndexOutOfRangeException
		/// partway through loading.
		/// </summary>
		public static void Initialize(List<string[]> data) {
			if (_isInited_)
                return;

			foreach( var objArr in data ) {
                var keyObj = CreateInstance(objArr);
                var key = keyObj.GetKeyInDict();
                // Add throws on a second row with the same rule id, so the flag below is never set
                // and the rows already added stay.
                _dict_.Add (key, keyObj);
			}
			
			_isInited_ = true;
		}
		
		private static tournament_rule_kill_troop CreateInstance(string[] objArr) {
			var obj = new tournament_rule_kill_troop ();

        {
                // Interned so that equal rule ids across rows share one string instance.
                obj.rule_id = string.Intern (CSVParser.GetAsString (objArr[0]));
        }
        {
                obj.kill_troop_1_domestic = CSVParser.GetAsInt (objArr[1]);
        }
        {
                obj.kill_troop_2_domestic = CSVParser.GetAsInt (objArr[2]);
        }
        {
                obj.kill_troop_3_domestic = CSVParser.GetAsInt (objArr[3]);
        }
        {
                obj.kill_troop_4_domestic = CSVParser.GetAsInt (objArr[4]);
        }
        {
                obj.kill_troop_5_domestic = CSVParser.GetAsInt (objArr[5]);
        }
        {
                obj.kill_troop_6_domestic = CSVParser.GetAsInt (objArr[6]);
        }
        {
                obj.kill_troop_7_domestic = CSVParser.GetAsInt (objArr[7]);
        }
        {
                obj.kill_troop_1_foreign = CSVParser.GetAsInt (objArr[8]);
        }
        {
                obj.kill_troop_2_foreign = CSVParser.GetAsInt (objArr[9]);
        }
        {
                obj.kill_troop_3_foreign = CSVParser.GetAsInt (objArr[10]);
        }
        {
                obj.kill_troop_4_foreign = CSVParser.GetAsInt (objArr[11]);
        }
        {
                obj.kill_troop_5_foreign = CSVParser.GetAsInt (objArr[12]);
        }
        {
                obj.kill_troop_6_foreign = CSVParser.GetAsInt (objArr[13]);
        }
        {
                obj.kill_troop_7_foreign = CSVParser.GetAsInt (objArr[14]);
        }


			return obj;
		}

        private string GetKeyInDict () {
                var _local_key = rule_id.ToString ();
			return _local_key;
		}
		
		/// <summary>
		/// Visits every stored value once; the filter decides inclusion, and an empty table yields
		/// an empty list.
		/// </summary>
		public static List<tournament_rule_kill_troop> Find( tournament_rule_kill_troopFilter filter ) {
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<tournament_rule_kill_troop> ();
			foreach( var pair in _dict_ ) {
				if( filter (pair.Value) ) {
					list.Add (pair.Value);
				}
			}
			
			return list;
		}

        /// <summary>
        /// A null rule_id throws NullReferenceException at ToString.
        /// </summary>
        public static bool HasInstance(string rule_id) {
            string _local_key = rule_id.ToString ();

			return _dict_.ContainsKey (_local_key);
		}
		
		public static void AddInstance (tournament_rule_kill_troop obj) {
            var key = obj.GetKeyInDict ();
		
            // The first object stored for a key wins; a later duplicate is logged and discarded.
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为tournament_rule_kill_troop的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        public static tournament_rule_kill_troop GetInstance(string rule_id) {
			// Tested before the hook, so lookups return null until Initialize has run even if a
			// hook is set.
			if( !_isInited_)
                return null;

            string _local_key = rule_id.ToString ();

			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(tournament_rule_kill_troop), _local_key) as tournament_rule_kill_troop;

			tournament_rule_kill_troop result = null;
			// An unknown key throws rather than returning null; HasInstance can be used to test
			// first.
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为tournament_rule_kill_troop的GDS文件中没有发现key : " + _local_key);

			return result;
		}

        public static void TransitionToExternalMode (Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List< object> > externalDumper) {
			_externalDataSource_ = externalHook;

			// The dump must run before the Clear below, since it copies entries straight from the
			// table.
			if( doDump ) {
				var keys = new List< string >();
				var values = new List< object >();

				foreach( var pair in _dict_ ) {
					keys.Add (pair.Key);
					values.Add (pair.Value);
				}

				externalDumper (typeof(tournament_rule_kill_troop), keys, values);
			}

			// Cleared whether or not doDump was true; GetCount then returns 0.
			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
