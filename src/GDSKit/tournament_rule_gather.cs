/*
 * Keeps tournament gathering rules, one per rule id, with an integer score for each of three
 * resources, in a static dictionary. Rows are parsed once by Initialize and then served by
 * GetInstance or scanned by Find. TransitionToExternalMode hands lookups to an external hook and
 * clears the dictionary, so HasInstance and GetCount reflect the emptied table afterwards.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class tournament_rule_gather {

        public string rule_id;
        public int score_wood;
        public int score_food;
        public int score_silver;

        public delegate bool tournament_rule_gatherFilter(tournament_rule_gather obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, tournament_rule_gather> _dict_ = new Dictionary<string, tournament_rule_gather>();
		private static bool _isInited_ = false;

		/// <summary>
		/// Row layout is fixed: column 0 rule id, then wood, food and silver in columns 1 to 3; a
		/// shorter row throws IndexOutOfRangeException.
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
		
		private static tournament_rule_gather CreateInstance(string[] objArr) {
			var obj = new tournament_rule_gather ();

        {
                obj.rule_id = string.Intern (CSVParser.GetAsString (objArr[0]));
        }
        {
                obj.score_wood = CSVParser.GetAsInt (objArr[1]);
        }
        {
                obj.score_food = CSVParser.GetAsInt (objArr[2]);
        }
        {
                obj.score_silver = CSVParser.GetAsInt (objArr[3]);
        }


			return obj;
		}

        private string GetKeyInDict () {
                var _local_key = rule_id.ToString ();
			return _local_key;
		}
		
		/// <summary>
		/// Applies the filter to every stored value in dictionary order; an empty table gives an
		/// empty list, and a null filter throws once there is a value to test.
		/// </summary>
		public static List<tournament_rule_gather> Find( tournament_rule_gatherFilter filter ) {
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<tournament_rule_gather> ();
			foreach( var pair in _dict_ ) {
				if( filter (pair.Value) ) {
					list.Add (pair.Value);
				}
			}
			
			return list;
		}

        /// <summary>
        /// A null rule_id throws NullReferenceException from ToString before any lookup.
        /// </summary>
        public static bool HasInstance(string rule_id) {
            string _local_key = rule_id.ToString ();

			return _dict_.ContainsKey (_local_key);
		}
		
		public static void AddInstance (tournament_rule_gather obj) {
            var key = obj.GetKeyInDict ();
		
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为tournament_rule_gather的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        public static tournament_rule_gather GetInstance(string rule_id) {
			// Checked before the hook, so a hook installed ahead of Initialize is never consulted
			// until Initialize has run.
			if( !_isInited_)
                return null;

            string _local_key = rule_id.ToString ();

			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(tournament_rule_gather), _local_key) as tournament_rule_gather;

			tournament_rule_gather result = null;
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为tournament_rule_gather的GDS文件中没有发现key : " + _local_key);

			return result;
		}

        /// <summary>
        /// Storing the hook first means lookups go external even if the dump callback throws; the
        /// dictionary is then left uncleared.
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

				externalDumper (typeof(tournament_rule_gather), keys, values);
			}

			// With a null hook, GetInstance falls back to this now empty table and throws for
			// every key.
			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
