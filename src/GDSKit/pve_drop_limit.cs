/*
 * Maps each item_name from pve_drop_limit to its drop limit through a static dictionary keyed by
 * the name. Initialize fills the dictionary once, building each record from two columns with an
 * object initializer. The lookup, existence check, filter scan and add methods all share the
 * dictionary. After TransitionToExternalMode, GetInstance calls the supplied hook and the local
 * table is empty.
 */
using System ;
using System.Collections.Generic ;

namespace GDSKit
{
    /// <summary>
    /// 导出自 ： pve_drop_limit.gds 的结构。这个类是用来代表在 pve_drop_limit.gds 文件里的记录的。
    /// </summary>
    public sealed class pve_drop_limit 
    {
        /// <summary>
        /// Doubles as the dictionary key, so it must be unique across rows.
        /// </summary>
        public string item_name ;
        public int drop_limit ;

        /// <summary>
        /// 用于 key 的反查。
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null ;
        
        /// <summary>
        /// 这个变量用来存储从 "pve_drop_limit.gds" 文件中读取的数据。
        /// </summary>
        private static Dictionary<String, pve_drop_limit> _dict_ = new Dictionary<String, pve_drop_limit>();

        /// <summary>
        /// GetInstance returns null until this becomes true at the end of Initialize.
        /// </summary>
        private static bool _isInited_ = false ;

        /// <summary>
        /// 由各 GDS 的 Loader 使用的函数。当经过一次读取所有的 gds 文件后。这个函数才会被调用。
        /// </summary>
        public static void Initialize( List<string[]> data )
        {
            // Further loader calls after a full load are ignored.
            if( _isInited_ )
            {
                return ;
            }

            for( int i = 0; i < data .Count ; i++ )
            {
                string [] objArr = data[ i ] ;

                pve_drop_limit obj = CreateInstance( objArr ) ;
                
                string kInDict = obj .GetKeyInDict() ;

                // A repeated item name makes Dictionary.Add throw, ending the load early with the
                // flag still false.
                _dict_ .Add( kInDict , obj ) ;
            }

            _isInited_ = true ;
        }

		private static pve_drop_limit CreateInstance( string [] objArr )
		{
            // Column 0 is the interned item name and column 1 the limit parsed as an int, so a row
            // needs at least two cells.
            return new pve_drop_limit() 
            {
                item_name = string.Intern( CSVParser.GetAsString( objArr[ 0 ] ) ),
                drop_limit = CSVParser.GetAsInt( objArr[ 1 ] ),
            } ;
		}
        
        private string GetKeyInDict()
        {
            // The item name is used unchanged as the key.
            return item_name .ToString() ;
        }
        
        public delegate bool pve_drop_limitFilter( pve_drop_limit obj ) ;

        /// <summary>
        /// Find 方法最简单的查询方式是循环所有记录。
        /// </summary>
        public static List<pve_drop_limit> Find( pve_drop_limitFilter filter )
        {
            // The scan cannot run in external mode, because the records have been cleared.
            if( _externalDataSource_ != null )
            {
                throw new NotImplementedException();
            }

            List<pve_drop_limit> ret = new List<pve_drop_limit>() ;
            foreach( KeyValuePair<string, pve_drop_limit> kv in _dict_ )
            {
                // The filter sees each stored record once, and the matching records are returned
                // in a new list.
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
        /// <returns><c>true</c> if this instance has instance the specified item_name; otherwise, <c>false</c>.</returns>
        public static bool HasInstance( string item_name )
        {
            String kInDct = item_name .ToString() ;
            // A null item_name throws NullReferenceException in the ToString call above.
            return _dict_ .ContainsKey( kInDct ) ;
        }
        
        /// <summary>
        /// 向 GDS 动态的添加一个记录。如果作为外部添加需要使用这个方法。
        /// </summary>
        public static void AddInstance( pve_drop_limit obj )
        {
            String kInDict = obj .GetKeyInDict() ;
            // Adding a name that already exists changes nothing except writing a warning to the
            // Unity log.
            if( _dict_ .ContainsKey( kInDict ) )
            {
                UnityEngine .Debug .LogWarning( "在名为pve_drop_limit的GDS文件中已经存在: " + kInDict ) ;
                return ;
            }
            _dict_ .Add( kInDict , obj ) ;
        }

        /// <summary>
        /// 这个方法根据 item_name 来索引对应的记录。
        /// </summary>
        public static pve_drop_limit GetInstance( string item_name )
        {
            // Returns null before Initialize, without consulting the hook or the table.
            if( _isInited_ == false )
            {
                return null ;
            }
            String key = item_name .ToString() ;

            #region External Data Source
            // 返回基于扩展模式的实现
            if( _externalDataSource_ != null )
            {
                // The hook's result is cast with as, so a different type yields null.
                return _externalDataSource_( typeof( pve_drop_limit ) , key ) as pve_drop_limit ;
            }
            #endregion

            pve_drop_limit dummy = null ;
            // A loaded table without this name throws an Exception naming the key.
            if( !_dict_ .TryGetValue( key , out dummy ) )
            {
                throw new Exception( "在名为pve_drop_limit的GDS文件中没有发现key : " + key ) ;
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
            // Set before the dump so that lookups made afterwards use the hook.
            _externalDataSource_ = externalHook ;

            if( doDump )
            {
                List<string> keys = new List<string>() ;
                List<object> instances = new List<object>() ;
                foreach( KeyValuePair<string, pve_drop_limit> kv in _dict_ )
                {
                    keys .Add( kv .Key ) ;
                    instances .Add( kv .Value ) ;
                }
                // The dumper receives parallel lists, where the key at each index belongs to the
                // instance at the same index.
                externalDumper( typeof( pve_drop_limit ) , keys, instances ) ;
            }

            // The table is always emptied at this point, whether or not a dump was taken.
            _dict_ .Clear() ; // 释放内存
        }

        #endregion
        
        public static int GetCount()
        {
            return _dict_ .Count ;
        }
    }
}
