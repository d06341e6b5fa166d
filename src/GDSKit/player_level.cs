/*
 * Keeps the rows of player_level as objects in one static dictionary keyed by the decimal text of
 * player_lv. Initialize fills the dictionary once from string rows, and CreateInstance converts
 * each row column by column through CSVParser. GetInstance, HasInstance, Find, AddInstance and
 * GetCount all work on that same dictionary, so GetInstance returns only null until Initialize has
 * finished. TransitionToExternalMode installs a caller hook and then empties the dictionary,
 * optionally handing every key and record to a dumper first; from then on lookups go to the hook
 * and Find throws.
 */
using System ;
using System.Collections.Generic ;

namespace GDSKit
{
    /// <summary>
    /// 导出自 ： player_level.gds 的结构。这个类是用来代表在 player_level.gds 文件里的记录的。
    /// </summary>
    public sealed class player_level 
    {
        public int player_lv ;
        public int player_exp ;
        public int generallevel_limit ;
        /// <summary>
        /// One element for each struct entry that CSVParser.GetAsStructArray splits out of column
        /// 3.
        /// </summary>
        public composed_level_reward [] level_reward ;
        /// <summary>
        /// One reward entry; its type, name and number come in that order from the meta fields of a
        /// single struct entry.
        /// </summary>
        public class composed_level_reward
        {
            public int type ;
            public string name ;
            public int number ;
        }

        /// <summary>
        /// 用于 key 的反查。
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null ;
        
        /// <summary>
        /// 这个变量用来存储从 "player_level.gds" 文件中读取的数据。
        /// </summary>
        private static Dictionary<String, player_level> _dict_ = new Dictionary<String, player_level>();

        /// <summary>
        /// Set only at the end of a complete Initialize. While it is false, GetInstance returns
        /// null and a further Initialize call loads again.
        /// </summary>
        private static bool _isInited_ = false ;

        /// <summary>
        /// 由各 GDS 的 Loader 使用的函数。当经过一次读取所有的 gds 文件后。这个函数才会被调用。
        /// </summary>
        public static void Initialize( List<string[]> data )
        {
            // Once a full load has finished, repeated loader calls do nothing, so rows are never
            // added twice.
            if( _isInited_ )
            {
                return ;
            }

            for( int i = 0; i < data .Count ; i++ )
            {
                string [] objArr = data[ i ] ;

                player_level obj = CreateInstance( objArr ) ;
                
                string kInDict = obj .GetKeyInDict() ;

                // Dictionary.Add throws an ArgumentException on a repeated player_lv, and the
                // throw ends the load before _isInited_ is set.
                _dict_ .Add( kInDict , obj ) ;
            }

            _isInited_ = true ;
        }

		private static player_level CreateInstance( string [] objArr )
		{
            player_level ret = new player_level() ;
            
            // Columns are read by fixed position: 0 is the level, 1 the experience, 2 the general
            // level limit and 3 the reward list.
            ret .player_lv = CSVParser.GetAsInt( objArr[ 0 ] ) ;
            ret .player_exp = CSVParser.GetAsInt( objArr[ 1 ] ) ;
            ret .generallevel_limit = CSVParser.GetAsInt( objArr[ 2 ] ) ;
            // Each struct entry is split again by GetAsMetaArray, so an entry whose fields are 1,
            // a name and 500 becomes type 1, that name, and number 500.
            string [] rewardArr = CSVParser.GetAsStructArray( objArr[ 3 ] ) ;
            ret .level_reward = new composed_level_reward[ rewardArr.Length ] ;
            for( int idx = 0 ; idx < rewardArr .Length ; idx ++ )
            {
                composed_level_reward reward = new composed_level_reward() ;
                string [] fields = CSVParser.GetAsMetaArray( rewardArr [ idx ] ) ;
                reward .type = CSVParser.GetAsInt( fields[ 0 ] ) ;
                // string.Intern makes equal names on different rows share one string instance.
                reward .name = string.Intern( CSVParser.GetAsString( fields[ 1 ] ) ) ;
                reward .number = CSVParser.GetAsInt( fields[ 2 ] ) ;
                ret .level_reward[ idx ] = reward ;
            }
            return ret ;
		}
        
        private string GetKeyInDict()
        {
            // Level 12 is stored under "12". GetInstance and HasInstance build the same text from
            // their int argument, so all three must stay in step.
            return player_lv .ToString() ;
        }
        
        public delegate bool player_levelFilter( player_level obj ) ;

        /// <summary>
        /// Find 方法最简单的查询方式是循环所有记录。
        /// </summary>
        public static List<player_level> Find( player_levelFilter filter )
        {
            // In external mode the dictionary has already been cleared, so there is nothing local
            // to scan and the query throws instead.
            if( _externalDataSource_ != null )
            {
                throw new NotImplementedException();
            }

            List<player_level> ret = new List<player_level>() ;
            // Keeps every record for which the filter returns true, in the dictionary's
            // enumeration order.
            foreach( KeyValuePair<string, player_level> kv in _dict_ )
            {
                if( filter( kv .Value ) )
                {
                    ret .Add( kv .Value ) ;
                }
            }
            return ret ;
        }
        /// <summary>
        /// 检查指定 key 的记录是否存在。
        /// </summary>
        /// <returns><c>true</c> if this instance has instance the specified player_lv; otherwise, <c>false</c>.</returns>
        public static bool HasInstance( int player_lv )
        {
            String kInDct = player_lv .ToString() ;
            // Looks only at the local dictionary, so after TransitionToExternalMode has cleared
            // it, this returns false for every level.
            return _dict_ .ContainsKey( kInDct ) ;
        }
        
        /// <summary>
        /// 向 GDS 动态的添加一个记录。如果作为外部添加需要使用这个方法。
        /// </summary>
        public static void AddInstance( player_level obj )
        {
            String kInDict = obj .GetKeyInDict() ;
            // When the key is already present, the first record stays, the new one is dropped, and
            // a warning is logged through Unity's Debug.LogWarning.
            if( _dict_ .ContainsKey( kInDict ) )
            {
                UnityEngine.Debug .LogWarning( "在名为player_level的GDS文件中已经存在: " + kInDict ) ;
                return ;
            }
            _dict_ .Add( kInDict , obj ) ;
        }

        /// <summary>
        /// 这个方法根据 player_lv 来索引对应的记录。
        /// </summary>
        public static player_level GetInstance( int player_lv )
        {
            // Before Initialize finishes this returns null, even for records that AddInstance has
            // stored.
            if( _isInited_ == false )
            {
                return null ;
            }
            String key = player_lv .ToString() ;

            #region External Data Source
            // 返回基于扩展模式的实现
            if( _externalDataSource_ != null )
            {
                // The hook gets the type and the same key text. A returned object of another type
                // becomes null through the as cast.
                return _externalDataSource_( typeof( player_level ) , key ) as player_level ;
            }
            #endregion

            player_level dummy = null ;
            if( !_dict_ .TryGetValue( key , out dummy ) )
            {
                // After loading, a missing key throws with the key text in the message instead of
                // returning null.
                throw new Exception( "在名为player_level的GDS文件中没有发现key : " + key ) ;
            }
            return dummy ;
        }

        #region External Data Source Methods
            
        /// <summary>
        /// 将此GDS数据的来源转换到外部模式，此函数通常的执行过程如下所示
        /// 1. 如果需要DUMP备份数据，doDUMP设为真，同时externalHook真正的执行处理函数。
        /// 2. 代码生成器会编译一个输入输出方式不同的GDS文件。
        /// 3. 在启动过程中，执行 string typeName = GetType() .FullName ; typeName .TransitionToExternalMode( 函数指针，非回退模式，dumper函数 ) ;
        /// 当游戏调用 GetInstance 后，系统会从数据源中调用传递进来的函数。期望获得指定的数据。
        /// </summary>
        public static void TransitionToExternalMode( Func<Type, string, object> externalHook , bool doDump , Action<Type, List<string>, List<object>> externalDumper )
        {
            _externalDataSource_ = externalHook ;

            if( doDump )
            {
                List<string> keys = new List<string>() ;
                List<object> instances = new List<object>() ;
                foreach( KeyValuePair<string, player_level> kv in _dict_ )
                {
                    keys .Add( kv .Key ) ;
                    instances .Add( kv .Value ) ;
                }
                // The keys and instances lists were filled in one loop, so position i in each list
                // belongs to the same record.
                externalDumper( typeof( player_level ) , keys, instances ) ;
            }

            // The clear runs whether or not a dump was taken, so GetCount returns 0 afterwards.
            _dict_ .Clear() ; // 释放内存
        }

        #endregion
        
        public static int GetCount()
        {
            return _dict_ .Count ;
        }
    }
}
