/*
 * Builds general_return records from rows of CSV field strings and keeps them in a static
 * dictionary keyed by the return_time text. Initialize fills the table once, after which
 * GetInstance, HasInstance, Find and GetCount read it and AddInstance can extend it.
 * TransitionToExternalMode hands lookups to a hook, optionally dumps every entry to a callback
 * first, and then empties the table. GetInstance returns null until Initialize has run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GDSKit
{
    public sealed class general_return {
	    public Int32 return_time;
	    
	    
	    
	    
	    public composed_return_rewards[] return_rewards;
	    /// <summary>
	    /// One reward entry, parsed from a sub-array whose first three fields are type, name and
	    /// quantity.
	    /// </summary>
	    public class composed_return_rewards {
		    public Int32 type;
		    public String name;
		    public Int32 quantity;
	    }
	    
	    
	    
	    public Int32 vip_level;

        #region data source configuration
        public delegate bool general_returnFilter ( general_return obj );
        static System.Func<Type, string, object> _externalDataSource_ = null;
        #endregion

        #region dictionaries
        /// <summary>
        /// Keys are return_time rendered by ToString, so a return_time of 300 is stored under
        /// "300".
        /// </summary>
        static Dictionary<string,general_return> _dict_ = new Dictionary<string, general_return>();
        /// <summary>
        /// Stays true even after TransitionToExternalMode clears the table, so a later Initialize
        /// call will not reload it.
        /// </summary>
        static bool _isInited_ = false;
        #endregion

        #region methods
        
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
                return;

            foreach (var values in data)
            {
                general_return newInstance = CreateInstance(values);
                string key = newInstance.GetKeyInDict();
                // Dictionary.Add throws if two rows share a return_time, unlike AddInstance, which
                // only warns.
                _dict_.Add(key, newInstance);
            }

            _isInited_ = true;
        }

        static general_return CreateInstance(string[] objArr) {
            general_return finalObject = new general_return();

			// Columns are positional: 0 is return_time, 1 is the reward list and 2 is vip_level.
			finalObject.return_time = CSVParser.GetAsInt( objArr[0] );
			
			
			string[] __return_rewards__ = CSVParser.GetAsStructArray( objArr[1] );
			finalObject.return_rewards = new composed_return_rewards[__return_rewards__.Length];
			for ( int i = 0; i < __return_rewards__.Length; ++i )
			{
			    composed_return_rewards mc = new composed_return_rewards();
			    string[] __sub_array__ = CSVParser.GetAsMetaArray( __return_rewards__[i] );
			    mc.type = CSVParser.GetAsInt( __sub_array__[0] );
			    mc.name = string.Intern(CSVParser.GetAsString( __sub_array__[1] ));
			    mc.quantity = CSVParser.GetAsInt( __sub_array__[2] );
			    finalObject.return_rewards[i] = mc;
			}
			
			
			
			
			
			
			finalObject.vip_level = CSVParser.GetAsInt( objArr[2] );
			

			return finalObject;
        }

        string GetKeyInDict()
		{
			return return_time.ToString( );
		}

        public static List<general_return> Find(general_returnFilter filter)
        {
            // In external mode Find throws instead of searching the emptied table.
            if (_externalDataSource_ != null)
                throw new NotImplementedException();

            List<general_return> validObjs = new List<general_return>();
            foreach (KeyValuePair<string,general_return> pair in _dict_)
            {
                if (filter(pair.Value))
                    validObjs.Add(pair.Value);
            }
            return validObjs;
        }

		public static bool HasInstance( Int32 return_time )
		{
			string accessor = return_time.ToString( );
			
            // Checks only the local table, so after TransitionToExternalMode it returns false for
            // every key.
            return _dict_.ContainsKey( accessor );
		}

		public static void AddInstance( general_return obj )
		{
			string accessor = obj.GetKeyInDict( );
			if ( _dict_.ContainsKey( accessor ) )
			{
				// The existing entry is kept and the new object is not stored.
				UnityEngine.Debug.LogWarning( "在名为general_return的GDS文件中已经存在: " + accessor );
			}
			else
			{
				_dict_.Add ( accessor, obj );
			}
		}

        public static general_return GetInstance(Int32 return_time)
        {
            if (!_isInited_)
				return null;

			string accessor = return_time.ToString( );

			// The hook takes precedence over the local table, and a result of any other type
			// becomes null through the as cast.
			if (_externalDataSource_ != null)
				return _externalDataSource_( typeof(general_return), accessor ) as general_return;

			general_return res = null;
			// A missing key throws rather than returning null, so callers can check with
			// HasInstance first.
			if ( !_dict_.TryGetValue( accessor, out res ) )
				throw new Exception("在名为general_return的GDS文件中没有发现key : " + accessor);
            return res;
        }

		public static void TransitionToExternalMode( System.Func<Type, string, object> externalHook, bool doDump, System.Action<Type, List<string>, List<object>> externalDumper )
		{
	        _externalDataSource_ = externalHook;

	        #region dump all data
	        if ( doDump )
	        {
				List<string> keys = new List<string>();
				List<object> instances = new List<object>();

		        foreach (KeyValuePair<string,general_return> pair in _dict_)
		        {
		            keys.Add(pair.Key);
		            instances.Add(pair.Value);
		        }

		        // The dump runs before the Clear below, so the callback receives every entry, with
		        // keys and instances at matching indexes.
		        externalDumper(typeof(general_return), keys, instances);
			}
	        #endregion

	        // The table is emptied even when doDump is false.
	        _dict_.Clear( );
		}

		public static int GetCount()
		{
			return _dict_.Count;
		}

        #endregion
    }
}
