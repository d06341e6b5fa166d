/*
 * Holds treasure definitions in a static dictionary keyed by the decimal text of their integer id,
 * filled once from string rows by Initialize. Each row yields scalar integers, an interned art
 * name, and two lists parsed from array-valued cells. GetInstance and HasInstance take the integer
 * id and convert it to that text key; TransitionToExternalMode moves lookups to an external hook
 * and empties the dictionary.
 */
using System;
using System.Collections.Generic;
namespace GDSKit
{
    public sealed class treasure {

        public int treasure_id;
        public string treasure_art;
        public int map_region;
        public int camp_region;
        public int be_attacked_times;
        public int disappear_time;
        public int digging_time;
        public int droplist_round;
        /// <summary>
        /// Filled from column 8, one entry per element of the array cell; the list starts empty for
        /// each instance, so a row's values append to a fresh list.
        /// </summary>
        public List<int> droplist_id = new List<int>();
        public int robbed_round;
        /// <summary>
        /// Filled from column 10 with each element interned, in the same element order as the cell.
        /// </summary>
        public List<string> droplist_display = new List<string>();
        public int chat_showoff;

        public delegate bool treasureFilter(treasure obj);

        private static Func<Type, string, object> _externalDataSource_;

		private static Dictionary<string, treasure> _dict_ = new Dictionary<string, treasure>();
		private static bool _isInited_ = false;

		public static void Initialize(List<string[]> data) {
			if (_isInited_)
                return;

			// Each row needs at least 12 cells, columns 0 to 11, or indexing throws
			// IndexOutOfRangeException.
			foreach( var objArr in data ) {
                var keyObj = CreateInstance(objArr);
                var key = keyObj.GetKeyInDict();
                // Add throws when two rows share a treasure_id; the flag then stays false and
                // earlier rows remain.
                _dict_.Add (key, keyObj);
			}
			
			_isInited_ = true;
		}
		
		private static treasure CreateInstance(string[] objArr) {
			var obj = new treasure ();

        {
                obj.treasure_id = CSVParser.GetAsInt (objArr[0]);
        }
        {
                obj.treasure_art = string.Intern (CSVParser.GetAsString (objArr[1]));
        }
        {
                obj.map_region = CSVParser.GetAsInt (objArr[2]);
        }
        {
                obj.camp_region = CSVParser.GetAsInt (objArr[3]);
        }
        {
                obj.be_attacked_times = CSVParser.GetAsInt (objArr[4]);
        }
        {
                obj.disappear_time = CSVParser.GetAsInt (objArr[5]);
        }
        {
                obj.digging_time = CSVParser.GetAsInt (objArr[6]);
        }
        {
                obj.droplist_round = CSVParser.GetAsInt (objArr[7]);
        }
            {
                // The cell is split into elements, each converted on its own; an empty array
                // leaves droplist_id empty.
                var vArr8 = CSVParser.GetAsMetaArray (objArr[8]);
                foreach(var vData8 in vArr8) {
                    obj.droplist_id.Add (CSVParser.GetAsInt (vData8));
                }
		    }
        {
                obj.robbed_round = CSVParser.GetAsInt (objArr[9]);
        }
            {
                var vArr10 = CSVParser.GetAsMetaArray (objArr[10]);
                foreach(var vData10 in vArr10) {
                    obj.droplist_display.Add (string.Intern (CSVParser.GetAsString (vData10)));
                }
		    }
        {
                obj.chat_showoff = CSVParser.GetAsInt (objArr[11]);
        }


			return obj;
		}

        private string GetKeyInDict () {
                // The integer id becomes its decimal text, so treasure_id 1024 is stored under the
                // key "1024".
                var _local_key = treasure_id.ToString ();
			return _local_key;
		}
		
		/// <summary>
		/// Scans every stored treasure in dictionary order; throws NotImplementedException once an
		/// external hook is set.
		/// </summary>
		public static List<treasure> Find( treasureFilter filter ) {
			if( _externalDataSource_ != null )
				throw new NotImplementedException ();
		
			var list = new List<treasure> ();
			foreach( var pair in _dict_ ) {
				if( filter (pair.Value) ) {
					list.Add (pair.Value);
				}
			}
			
			return list;
		}

        /// <summary>
        /// Builds the key the same way as GetKeyInDict, so HasInstance(1024) looks up "1024".
        /// </summary>
        public static bool HasInstance(int treasure_id) {
            string _local_key = treasure_id.ToString ();

			return _dict_.ContainsKey (_local_key);
		}
		
		public static void AddInstance (treasure obj) {
            var key = obj.GetKeyInDict ();
		
            // A second treasure with the same id is ignored after a warning; the first stays.
            if( _dict_.ContainsKey (key) ) {
				UnityEngine.Debug.LogWarning ("在名为treasure的GDS文件中已经存在: " + key);
				return;
			}

			_dict_.Add (key, obj);
		}

        public static treasure GetInstance(int treasure_id) {
			// Returns null before Initialize even if a hook is set, since this check comes first.
			if( !_isInited_)
                return null;

            string _local_key = treasure_id.ToString ();

			// The hook gets the text key, not the integer id.
			if (_externalDataSource_ != null)
                return _externalDataSource_ (typeof(treasure), _local_key) as treasure;

			treasure result = null;
			// A missing id throws with the key text in the message.
			if( !_dict_.TryGetValue (_local_key, out result) )
                throw new System.Exception ("在名为treasure的GDS文件中没有发现key : " + _local_key);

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

				externalDumper (typeof(treasure), keys, values);
			}

			// After clearing, GetCount returns 0 and HasInstance returns false even while the hook
			// supplies treasures.
			_dict_.Clear ();
		}

        public static int GetCount() {
			return _dict_.Count;
		}


	}
}
