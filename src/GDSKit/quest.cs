/*
 * Loads the quest rows into a static dictionary keyed by the decimal text of quest_id. Initialize
 * builds each record once through CreateInstance, which reads fourteen columns and expands the
 * last one into drop_content entries. The query, existence, add and count methods all read or
 * write the same dictionary. TransitionToExternalMode hands GetInstance over to a caller hook,
 * optionally dumps every record, and clears the table.
 */
using System ;
using System.Collections.Generic ;

namespace GDSKit
{
    /// <summary>
    /// 导出自 ： quest.gds 的结构。这个类是用来代表在 quest.gds 文件里的记录的。
    /// </summary>
    public sealed class quest 
    {
        public int quest_id ;
        public string quest_name ;
        public string quest_icon ;
        public string quest_npc ;
        public int quest_order ;
        public int is_guide ;
        public int quest_dependence ;
        public string quest_sort ;
        public string quest_type ;
        public string quest_target ;
        public int quest_target_param1 ;
        public int quest_target_param2 ;
        /// <summary>
        /// One element for each struct entry from column 13. Each element holds a drop type, a name
        /// and a quantity.
        /// </summary>
        public composed_drop_content [] drop_content ;
        public class composed_drop_content
        {
            public int drop_type ;
            public string drop_name ;
            public int drop_quantity ;
        }
        /// <summary>
        /// Declared after drop_content, but read from column 12, one column before the drop list.
        /// </summary>
        public int quest_reward_exp ;

        /// <summary>
        /// 用于 key 的反查。
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null ;
        
        /// <summary>
        /// 这个变量用来存储从 "quest.gds" 文件中读取的数据。
        /// </summary>
        private static Dictionary<String, quest> _dict_ = new Dictionary<String, quest>();

        /// <summary>
        /// Only a complete Initialize sets this, and GetInstance returns null while it is false.
        /// </summary>
        private static bool _isInited_ = false ;

        /// <summary>
        /// 由各 GDS 的 Loader 使用的函数。当经过一次读取所有的 gds 文件后。这个函数才会被调用。
        /// </summary>
        public static void Initialize( List<string[]> data )
        {
            // Stops a second load once the table has been filled.
            if( _isInited_ )
            {
                return ;
            }

            for( int i = 0; i < data .Count ; i++ )
            {
                string [] objArr = data[ i ] ;

                quest obj = CreateInstance( objArr ) ;
                
                string kInDict = obj .GetKeyInDict() ;

                // Two rows with the same quest_id make Dictionary.Add throw, and the load ends
                // before the flag is set.
                _dict_ .Add( kInDict , obj ) ;
            }

            _isInited_ = true ;
        }

		private static quest CreateInstance( string [] objArr )
		{
            quest ret = new quest() ;
            
            // Columns 0 to 11 follow the field order, from id to the second target parameter.
            ret .quest_id = CSVParser.GetAsInt( objArr[ 0 ] ) ;
            ret .quest_name = string.Intern( CSVParser.GetAsString( objArr[ 1 ] ) ) ;
            ret .quest_icon = string.Intern( CSVParser.GetAsString( objArr[ 2 ] ) ) ;
            ret .quest_npc = string.Intern( CSVParser.GetAsString( objArr[ 3 ] ) ) ;
            ret .quest_order = CSVParser.GetAsInt( objArr[ 4 ] ) ;
            ret .is_guide = CSVParser.GetAsInt( objArr[ 5 ] ) ;
            ret .quest_dependence = CSVParser.GetAsInt( objArr[ 6 ] ) ;
            ret .quest_sort = string.Intern( CSVParser.GetAsString( objArr[ 7 ] ) ) ;
            ret .quest_type = string.Intern( CSVParser.GetAsString( objArr[ 8 ] ) ) ;
            ret .quest_target = string.Intern( CSVParser.GetAsString( objArr[ 9 ] ) ) ;
            ret .quest_target_param1 = CSVParser.GetAsInt( objArr[ 10 ] ) ;
            ret .quest_target_param2 = CSVParser.GetAsInt( objArr[ 11 ] ) ;
            // The column order breaks from the declaration order here: column 12 is the reward
            // experience and column 13 the drop list.
            ret .quest_reward_exp = CSVParser.GetAsInt( objArr[ 12 ] ) ;
            // Each struct entry in column 13 is split into three meta fields. Fields 2, a name and
            // 10, for example, give drop_type 2, that name, and drop_quantity 10.
            string [] dropArr = CSVParser.GetAsStructArray( objArr[ 13 ] ) ;
            ret .drop_content = new composed_drop_content[ dropArr.Length ] ;
            for( int idx = 0 ; idx < dropArr .Length ; idx ++ )
            {
                composed_drop_content drop = new composed_drop_content() ;
                string [] fields = CSVParser.GetAsMetaArray( dropArr [ idx ] ) ;
                drop .drop_type = CSVParser.GetAsInt( fields[ 0 ] ) ;
                drop .drop_name = string.Intern( CSVParser.GetAsString( fields[ 1 ] ) ) ;
                drop .drop_quantity = CSVParser.GetAsInt( fields[ 2 ] ) ;
                ret .drop_content[ idx ] = drop ;
            }
            return ret ;
		}
        
        private string GetKeyInDict()
        {
            // Quest 1001 is stored under "1001". HasInstance and GetInstance build the same text
            // from their int argument.
            return quest_id .ToString() ;
        }
        
        public delegate bool questFilter( quest obj ) ;

        /// <summary>
        /// Find 方法最简单的查询方式是循环所有记录。
        /// </summary>
        public static List<quest> Find( questFilter filter )
        {
            // The table has been cleared once a hook is installed, so the scan throws instead.
            if( _externalDataSource_ != null )
            {
                throw new NotImplementedException();
            }

            List<quest> ret = new List<quest>() ;
            foreach( KeyValuePair<string, quest> kv in _dict_ )
            {
                // Tests every stored quest and returns the matches in a new list, in dictionary
                // enumeration order.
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
        /// <returns><c>true</c> if this instance has instance the specified quest_id; otherwise, <c>false</c>.</returns>
        public static bool HasInstance( int quest_id )
        {
            String kInDct = quest_id .ToString() ;
            // Looks only at the local table, which is empty after the transition.
            return _dict_ .ContainsKey( kInDct ) ;
        }
        
        /// <summary>
        /// 向 GDS 动态的添加一个记录。如果作为外部添加需要使用这个方法。
        /// </summary>
        public static void AddInstance( quest obj )
        {
            String kInDict = obj .GetKeyInDict() ;
            // If the id already exists, the first record stays and a warning is logged.
            if( _dict_ .ContainsKey( kInDict ) )
            {
                UnityEngine .Debug .LogWarning( "在名为quest的GDS文件中已经存在: " + kInDict ) ;
                return ;
            }
            _dict_ .Add( kInDict , obj ) ;
        }

        /// <summary>
        /// 这个方法根据 quest_id 来索引对应的记录。
        /// </summary>
        public static quest GetInstance( int quest_id )
        {
            // Before loading completes, this returns null instead of throwing.
            if( _isInited_ == false )
            {
                return null ;
            }
            String key = quest_id .ToString() ;

            #region External Data Source
            // 返回基于扩展模式的实现
            if( _externalDataSource_ != null )
            {
                // The hook receives this type and the id text. A non-quest result comes back as
                // null.
                return _externalDataSource_( typeof( quest ) , key ) as quest ;
            }
            #endregion

            quest dummy = null ;
            if( !_dict_ .TryGetValue( key , out dummy ) )
            {
                // When the table is loaded, an unknown id throws, with the key in the message.
                throw new Exception( "在名为quest的GDS文件中没有发现key : " + key ) ;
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
            // Stored before the dump so that lookups switch to the hook at once.
            _externalDataSource_ = externalHook ;

            if( doDump )
            {
                List<string> keys = new List<string>() ;
                List<object> instances = new List<object>() ;
                foreach( KeyValuePair<string, quest> kv in _dict_ )
                {
                    keys .Add( kv .Key ) ;
                    instances .Add( kv .Value ) ;
                }
                // The key list and the instance list share index order because one loop filled
                // both.
                externalDumper( typeof( quest ) , keys, instances ) ;
            }

            // The clear runs after any dump, so local queries see no records afterwards.
            _dict_ .Clear() ; // 释放内存
        }

        #endregion
        
        public static int GetCount()
        {
            return _dict_ .Count ;
        }
    }
}
