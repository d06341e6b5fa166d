/*
 * Loads the pve_unitformation rows into a static dictionary whose key joins tile name, tile level
 * and squad order with "^". Initialize runs once over the loader's rows, and CreateInstance builds
 * the squad array and the positions list from nested CSV fields. GetInstance and HasInstance
 * rebuild the same joined key from their three arguments. TransitionToExternalMode hands lookups
 * to a caller hook, after an optional dump, and clears the table.
 */
using System ;
using System.Collections.Generic ;

namespace GDSKit
{
    /// <summary>
    /// 导出自 ： pve_unitformation.gds 的结构。这个类是用来代表在 pve_unitformation.gds 文件里的记录的。
    /// </summary>
    public sealed class pve_unitformation 
    {
        public string pve_tile_name ;
        public int pve_tile_level ;
        public int monster_squad_order ;
        /// <summary>
        /// One composed_squad for each struct entry that GetAsStructArray returns from column 3.
        /// </summary>
        public composed_squad [] squad ;
        /// <summary>
        /// A single squad entry: a general with a level, and a troop type with a quantity.
        /// </summary>
        public class composed_squad
        {
            public string general_name ;
            public int general_level ;
            public string pvetroop_name ;
            public int pvetroop_quantity ;
        }
        /// <summary>
        /// Created with the object and filled from column 4, one int per meta entry.
        /// </summary>
        public List<int> positions = new List<int> ();

        /// <summary>
        /// 用于 key 的反查。
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null ;
        
        /// <summary>
        /// 这个变量用来存储从 "pve_unitformation.gds" 文件中读取的数据。
        /// </summary>
        private static Dictionary<String, pve_unitformation> _dict_ = new Dictionary<String, pve_unitformation>();

        /// <summary>
        /// Checked by GetInstance, which returns null while it is false.
        /// </summary>
        private static bool _isInited_ = false ;

        /// <summary>
        /// 由各 GDS 的 Loader 使用的函数。当经过一次读取所有的 gds 文件后。这个函数才会被调用。
        /// </summary>
        public static void Initialize( List<string[]> data )
        {
            // A finished load makes later calls return immediately.
            if( _isInited_ )
            {
                return ;
            }

            for( int i = 0; i < data .Count ; i++ )
            {
                string [] objArr = data[ i ] ;

                pve_unitformation obj = CreateInstance( objArr ) ;
                
                string kInDict = obj .GetKeyInDict() ;

                // Rows repeating the same name, level and order throw in Dictionary.Add and stop
                // the load before the flag is set.
                _dict_ .Add( kInDict , obj ) ;
            }

            _isInited_ = true ;
        }

		private static pve_unitformation CreateInstance( string [] objArr )
		{
            pve_unitformation ret = new pve_unitformation() ;
            
            // Columns 0 to 2 hold the three key parts. Column 3 holds the squads and column 4 the
            // positions.
            ret .pve_tile_name = string.Intern( CSVParser.GetAsString( objArr[ 0 ] ) ) ;
            ret .pve_tile_level = CSVParser.GetAsInt( objArr[ 1 ] ) ;
            ret .monster_squad_order = CSVParser.GetAsInt( objArr[ 2 ] ) ;
            string [] squadArr = CSVParser.GetAsStructArray( objArr[ 3 ] ) ;
            ret .squad = new composed_squad[ squadArr.Length ] ;
            for( int idx = 0 ; idx < squadArr .Length ; idx ++ )
            {
                composed_squad member = new composed_squad() ;
                // Each squad entry is split into four meta fields: general name, general level,
                // troop name and troop quantity, in that order.
                string [] fields = CSVParser.GetAsMetaArray( squadArr [ idx ] ) ;
                member .general_name = string.Intern( CSVParser.GetAsString( fields[ 0 ] ) ) ;
                member .general_level = CSVParser.GetAsInt( fields[ 1 ] ) ;
                member .pvetroop_name = string.Intern( CSVParser.GetAsString( fields[ 2 ] ) ) ;
                member .pvetroop_quantity = CSVParser.GetAsInt( fields[ 3 ] ) ;
                ret .squad[ idx ] = member ;
            }
            // Positions come from column 4 as a flat list of ints. Entries 1, 4 and 7, for
            // example, give positions [1, 4, 7].
            string [] positionArr = CSVParser.GetAsMetaArray( objArr[ 4 ] ) ;
            foreach( string pos in positionArr )
            {
                ret .positions.Add( CSVParser.GetAsInt( pos ) ) ;
            }
            return ret ;
		}
        
        private string GetKeyInDict()
        {
            // With tile name "tileA", level 3 and order 2, the key is "tileA^3^2". HasInstance and
            // GetInstance must build it the same way.
            return pve_tile_name .ToString() + "^" + pve_tile_level .ToString() + "^" + monster_squad_order .ToString() ;
        }
        
        public delegate bool pve_unitformationFilter( pve_unitformation obj ) ;

        /// <summary>
        /// Find 方法最简单的查询方式是循环所有记录。
        /// </summary>
        public static List<pve_unitformation> Find( pve_unitformationFilter filter )
        {
            // In external mode the records are gone, so scanning is refused with an exception.
            if( _externalDataSource_ != null )
            {
                throw new NotImplementedException();
            }

            List<pve_unitformation> ret = new List<pve_unitformation>() ;
            foreach( KeyValuePair<string, pve_unitformation> kv in _dict_ )
            {
                // Every record is tested, and the matches are returned in a fresh list.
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
        /// <returns><c>true</c> if this instance has instance the specified pve_tile_name,  2 pve_tile_level and  3 monster_squad_order; otherwise, <c>false</c>.</returns>
        public static bool HasInstance( string pve_tile_name , int pve_tile_level , int monster_squad_order )
        {
            // Builds the same "name^level^order" text as GetKeyInDict, and checks only the local
            // dictionary.
            String kInDct = pve_tile_name .ToString() + "^" + pve_tile_level .ToString() + "^" + monster_squad_order .ToString() ;
            return _dict_ .ContainsKey( kInDct ) ;
        }
        
        /// <summary>
        /// 向 GDS 动态的添加一个记录。如果作为外部添加需要使用这个方法。
        /// </summary>
        public static void AddInstance( pve_unitformation obj )
        {
            String kInDict = obj .GetKeyInDict() ;
            // An existing key keeps its original record, and the call just logs a warning.
            if( _dict_ .ContainsKey( kInDict ) )
            {
                UnityEngine .Debug .LogWarning( "在名为pve_unitformation的GDS文件中已经存在: " + kInDict ) ;
                return ;
            }
            _dict_ .Add( kInDict , obj ) ;
        }

        /// <summary>
        /// 这个方法根据 pve_tile_name,  pve_tile_level,  monster_squad_order 来索引对应的记录。
        /// </summary>
        public static pve_unitformation GetInstance( string pve_tile_name , int pve_tile_level , int monster_squad_order )
        {
            // Null is returned until Initialize has finished.
            if( _isInited_ == false )
            {
                return null ;
            }
            String key = pve_tile_name .ToString() + "^" + pve_tile_level .ToString() + "^" + monster_squad_order .ToString() ;

            #region External Data Source
            // 返回基于扩展模式的实现
            if( _externalDataSource_ != null )
            {
                // The hook is given the joined key, not the three separate arguments.
                return _externalDataSource_( typeof( pve_unitformation ) , key ) as pve_unitformation ;
            }
            #endregion

            pve_unitformation dummy = null ;
            if( !_dict_ .TryGetValue( key , out dummy ) )
            {
                // When the table is loaded, an absent key throws, with the joined key in the
                // message.
                throw new Exception( "在名为pve_unitformation的GDS文件中没有发现key : " + key ) ;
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
            // Installed before the dump and the clear, so every later GetInstance uses it.
            _externalDataSource_ = externalHook ;

            if( doDump )
            {
                List<string> keys = new List<string>() ;
                List<object> instances = new List<object>() ;
                foreach( KeyValuePair<string, pve_unitformation> kv in _dict_ )
                {
                    keys .Add( kv .Key ) ;
                    instances .Add( kv .Value ) ;
                }
                // Passes parallel key and instance lists, built in the same order.
                externalDumper( typeof( pve_unitformation ) , keys, instances ) ;
            }

            _dict_ .Clear() ; // 释放内存
        }

        #endregion
        
        public static int GetCount()
        {
            // Reflects only local records, so the count is 0 after the transition.
            return _dict_ .Count ;
        }
    }
}
