/*
 * Loads the player_nobility rows into one static dictionary keyed by the decimal text of rank.
 * Initialize runs once over the loader's string rows, and CreateInstance reads six fixed columns,
 * expanding column 3 into a list of ints. After that, lookups, existence checks, filtered scans
 * and manual additions all share the dictionary. TransitionToExternalMode moves GetInstance onto a
 * caller hook and empties the local table, after an optional dump.
 */
using System ;
using System.Collections.Generic ;

namespace GDSKit
{
    /// <summary>
    /// 导出自 ： player_nobility.gds 的结构。这个类是用来代表在 player_nobility.gds 文件里的记录的。
    /// </summary>
    public sealed class player_nobility 
    {
        public int rank ;
        public string rank_icon ;
        public int need_glory ;
        /// <summary>
        /// Created with the object, so a row whose column 3 yields no meta entries leaves an empty
        /// list rather than null.
        /// </summary>
        public List<int> rank_buff_id = new List<int> ();
        public int rank_leader_ship ;
        public int daily_rank_reward ;

        /// <summary>
        /// 用于 key 的反查。
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null ;
        
        /// <summary>
        /// 这个变量用来存储从 "player_nobility.gds" 文件中读取的数据。
        /// </summary>
        private static Dictionary<String, player_nobility> _dict_ = new Dictionary<String, player_nobility>();

        /// <summary>
        /// Becomes true only after every row has been added. GetInstance checks it before any other
        /// step.
        /// </summary>
        private static bool _isInited_ = false ;

        /// <summary>
        /// 由各 GDS 的 Loader 使用的函数。当经过一次读取所有的 gds 文件后。这个函数才会被调用。
        /// </summary>
        public static void Initialize( List<string[]> data )
        {
            // Makes a second loader call a no-op once a complete load has happened.
            if( _isInited_ )
            {
                return ;
            }

            for( int i = 0; i < data .Count ; i++ )
            {
                string [] objArr = data[ i ] ;

                player_nobility obj = CreateInstance( objArr ) ;
                
                string kInDict = obj .GetKeyInDict() ;

                // Two rows with the same rank make Dictionary.Add throw, which stops the load
                // before the flag is set.
                _dict_ .Add( kInDict , obj ) ;
            }

            _isInited_ = true ;
        }

		private static player_nobility CreateInstance( string [] objArr )
		{
            player_nobility ret = new player_nobility() ;
            
            // Fixed columns: 0 rank, 1 icon, 2 glory needed, 3 buff ids, 4 leadership, 5 daily
            // reward.
            ret .rank = CSVParser.GetAsInt( objArr[ 0 ] ) ;
            ret .rank_icon = string.Intern( CSVParser.GetAsString( objArr[ 1 ] ) ) ;
            ret .need_glory = CSVParser.GetAsInt( objArr[ 2 ] ) ;
            // Each meta entry becomes one int, in the order GetAsMetaArray returns them. For
            // example, entries 101 and 102 give rank_buff_id [101, 102].
            string [] buffIdArr = CSVParser.GetAsMetaArray( objArr[ 3 ] ) ;
                foreach( string buffId in buffIdArr )
                {
                    ret .rank_buff_id.Add( CSVParser.GetAsInt( buffId ) ) ;
                }
            ret .rank_leader_ship = CSVParser.GetAsInt( objArr[ 4 ] ) ;
            ret .daily_rank_reward = CSVParser.GetAsInt( objArr[ 5 ] ) ;
            return ret ;
		}
        
        private string GetKeyInDict()
        {
            // The rank's decimal text is the key, for example rank 5 becomes "5". HasInstance and
            // GetInstance build the same text from their argument.
            return rank .ToString() ;
        }
        
        public delegate bool player_nobilityFilter( player_nobility obj ) ;

        /// <summary>
        /// Find 方法最简单的查询方式是循环所有记录。
        /// </summary>
        public static List<player_nobility> Find( player_nobilityFilter filter )
        {
            // In external mode there is no local table to scan, so the query throws.
            if( _externalDataSource_ != null )
            {
                throw new NotImplementedException();
            }

            List<player_nobility> ret = new List<player_nobility>() ;
            foreach( KeyValuePair<string, player_nobility> kv in _dict_ )
            {
                // Every record is passed to the filter, and the matches are returned in a new
                // list, so the caller may change that list freely.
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
        /// <returns><c>true</c> if this instance has instance the specified rank; otherwise, <c>false</c>.</returns>
        public static bool HasInstance( int rank )
        {
            String kInDct = rank .ToString() ;
            // Answers from the local dictionary only, which is empty after
            // TransitionToExternalMode.
            return _dict_ .ContainsKey( kInDct ) ;
        }
        
        /// <summary>
        /// 向 GDS 动态的添加一个记录。如果作为外部添加需要使用这个方法。
        /// </summary>
        public static void AddInstance( player_nobility obj )
        {
            String kInDict = obj .GetKeyInDict() ;
            // A rank already present is not replaced: the call logs a warning and returns.
            if( _dict_ .ContainsKey( kInDict ) )
            {
                UnityEngine .Debug .LogWarning( "在名为player_nobility的GDS文件中已经存在: " + kInDict ) ;
                return ;
            }
            _dict_ .Add( kInDict , obj ) ;
        }

        /// <summary>
        /// 这个方法根据 rank 来索引对应的记录。
        /// </summary>
        public static player_nobility GetInstance( int rank )
        {
            // Returns null until Initialize has completed.
            if( _isInited_ == false )
            {
                return null ;
            }
            String key = rank .ToString() ;

            #region External Data Source
            // 返回基于扩展模式的实现
            if( _externalDataSource_ != null )
            {
                // Asks the hook with this type and the rank text. Anything that is not a
                // player_nobility comes back as null.
                return _externalDataSource_( typeof( player_nobility ) , key ) as player_nobility ;
            }
            #endregion

            player_nobility dummy = null ;
            // Once loaded, an unknown rank throws rather than returning null.
            if( !_dict_ .TryGetValue( key , out dummy ) )
            {
                throw new Exception( "在名为player_nobility的GDS文件中没有发现key : " + key ) ;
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
            // Stored first, so lookups switch to the hook even when no dump is requested.
            _externalDataSource_ = externalHook ;

            if( doDump )
            {
                List<string> keys = new List<string>() ;
                List<object> instances = new List<object>() ;
                foreach( KeyValuePair<string, player_nobility> kv in _dict_ )
                {
                    keys .Add( kv .Key ) ;
                    instances .Add( kv .Value ) ;
                }
                externalDumper( typeof( player_nobility ) , keys, instances ) ;
            }

            // The dictionary is emptied after any dump, so GetCount returns 0 from here on.
            _dict_ .Clear() ; // 释放内存
        }

        #endregion
        
        public static int GetCount()
        {
            return _dict_ .Count ;
        }
    }
}
