/*
 * Loads the pve_configuration rows, seventeen columns each, into a static dictionary keyed by
 * pve_tile_name alone. Initialize runs once over the loader's string rows. CreateInstance interns
 * every text column and turns column 15 into an int list. GetInstance, HasInstance, Find,
 * AddInstance and GetCount read that dictionary until TransitionToExternalMode redirects
 * GetInstance to a caller hook and clears the table.
 */
using System ;
using System.Collections.Generic ;

namespace GDSKit
{
    /// <summary>
    /// 导出自 ： pve_configuration.gds 的结构。这个类是用来代表在 pve_configuration.gds 文件里的记录的。
    /// </summary>
    public sealed class pve_configuration 
    {
        /// <summary>
        /// Also the dictionary key, so each tile name may appear on only one row of the file.
        /// </summary>
        public string pve_tile_name ;
        public int pve_tile_level ;
        public string art_pve ;
        public int map_region ;
        public int camp_region ;
        public int refresh_time ;
        public int total_quantity ;
        public string display_icon1 ;
        public string display_icon2 ;
        public string display_icon3 ;
        public string display_icon4 ;
        public int exp_bonus ;
        public int food_bonus ;
        public int wood_bonus ;
        public int silver_bonus ;
        /// <summary>
        /// Created with the object and appended to by CreateInstance, one int per meta entry of
        /// column 15.
        /// </summary>
        public List<int> drop_pve = new List<int> ();
        public int stamina_cost ;

        /// <summary>
        /// 用于 key 的反查。
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null ;
        
        /// <summary>
        /// 这个变量用来存储从 "pve_configuration.gds" 文件中读取的数据。
        /// </summary>
        private static Dictionary<String, pve_configuration> _dict_ = new Dictionary<String, pve_configuration>();

        /// <summary>
        /// Guards GetInstance, which returns null while this flag is false.
        /// </summary>
        private static bool _isInited_ = false ;

        /// <summary>
        /// 由各 GDS 的 Loader 使用的函数。当经过一次读取所有的 gds 文件后。这个函数才会被调用。
        /// </summary>
        public static void Initialize( List<string[]> data )
        {
            // Once the table is loaded, calling again has no effect.
            if( _isInited_ )
            {
                return ;
            }

            for( int i = 0; i < data .Count ; i++ )
            {
                string [] objArr = data[ i ] ;

                pve_configuration obj = CreateInstance( objArr ) ;
                
                string kInDict = obj .GetKeyInDict() ;

                // Because only the tile name forms the key, two rows that share a name but differ
                // in level make Dictionary.Add throw, which aborts the load before the flag is
                // set.
                _dict_ .Add( kInDict , obj ) ;
            }

            _isInited_ = true ;
        }

		private static pve_configuration CreateInstance( string [] objArr )
		{
            pve_configuration ret = new pve_configuration() ;
            
            // Columns map by position from 0 to 16: name, level, art, map region, camp region,
            // refresh time, total quantity, four icons, four bonuses, drops and stamina cost.
            ret .pve_tile_name = string.Intern( CSVParser.GetAsString( objArr[ 0 ] ) ) ;
            ret .pve_tile_level = CSVParser.GetAsInt( objArr[ 1 ] ) ;
            ret .art_pve = string.Intern( CSVParser.GetAsString( objArr[ 2 ] ) ) ;
            ret .map_region = CSVParser.GetAsInt( objArr[ 3 ] ) ;
            ret .camp_region = CSVParser.GetAsInt( objArr[ 4 ] ) ;
            ret .refresh_time = CSVParser.GetAsInt( objArr[ 5 ] ) ;
            ret .total_quantity = CSVParser.GetAsInt( objArr[ 6 ] ) ;
            // The four icon columns, 7 to 10, are interned so that repeated icon names share one
            // string instance.
            ret .display_icon1 = string.Intern( CSVParser.GetAsString( objArr[ 7 ] ) ) ;
            ret .display_icon2 = string.Intern( CSVParser.GetAsString( objArr[ 8 ] ) ) ;
            ret .display_icon3 = string.Intern( CSVParser.GetAsString( objArr[ 9 ] ) ) ;
            ret .display_icon4 = string.Intern( CSVParser.GetAsString( objArr[ 10 ] ) ) ;
            ret .exp_bonus = CSVParser.GetAsInt( objArr[ 11 ] ) ;
            ret .food_bonus = CSVParser.GetAsInt( objArr[ 12 ] ) ;
            ret .wood_bonus = CSVParser.GetAsInt( objArr[ 13 ] ) ;
            ret .silver_bonus = CSVParser.GetAsInt( objArr[ 14 ] ) ;
            // Column 15 is split by GetAsMetaArray, and each part is parsed as an int. Entries 3
            // and 7, for example, give drop_pve [3, 7].
            string [] dropArr = CSVParser.GetAsMetaArray( objArr[ 15 ] ) ;
                foreach( string drop in dropArr )
                {
                    ret .drop_pve.Add( CSVParser.GetAsInt( drop ) ) ;
                }
            // Read after the drop list, from the last column, 16.
            ret .stamina_cost = CSVParser.GetAsInt( objArr[ 16 ] ) ;
            return ret ;
		}
        
        private string GetKeyInDict()
        {
            // The key is the name itself, since ToString on a string returns the same text.
            return pve_tile_name .ToString() ;
        }
        
        public delegate bool pve_configurationFilter( pve_configuration obj ) ;

        /// <summary>
        /// Find 方法最简单的查询方式是循环所有记录。
        /// </summary>
        public static List<pve_configuration> Find( pve_configurationFilter filter )
        {
            // In external mode the local records are gone, so the scan is refused with an
            // exception.
            if( _externalDataSource_ != null )
            {
                throw new NotImplementedException();
            }

            List<pve_configuration> ret = new List<pve_configuration>() ;
            foreach( KeyValuePair<string, pve_configuration> kv in _dict_ )
            {
                // Every record is tested and the matches are collected into a fresh list.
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
        /// <returns><c>true</c> if this instance has instance the specified pve_tile_name; otherwise, <c>false</c>.</returns>
        public static bool HasInstance( string pve_tile_name )
        {
            // Calling ToString on a null name throws NullReferenceException, so callers must pass
            // a non-null name.
            String kInDct = pve_tile_name .ToString() ;
            return _dict_ .ContainsKey( kInDct ) ;
        }
        
        /// <summary>
        /// 向 GDS 动态的添加一个记录。如果作为外部添加需要使用这个方法。
        /// </summary>
        public static void AddInstance( pve_configuration obj )
        {
            String kInDict = obj .GetKeyInDict() ;
            // An existing name keeps its first record, and the later one is only reported through
            // a warning.
            if( _dict_ .ContainsKey( kInDict ) )
            {
                UnityEngine .Debug .LogWarning( "在名为pve_configuration的GDS文件中已经存在: " + kInDict ) ;
                return ;
            }
            _dict_ .Add( kInDict , obj ) ;
        }

        /// <summary>
        /// 这个方法根据 pve_tile_name 来索引对应的记录。
        /// </summary>
        public static pve_configuration GetInstance( string pve_tile_name )
        {
            // Until the load completes, this returns null rather than throwing.
            if( _isInited_ == false )
            {
                return null ;
            }
            String key = pve_tile_name .ToString() ;

            #region External Data Source
            // 返回基于扩展模式的实现
            if( _externalDataSource_ != null )
            {
                // The hook receives this type and the tile name. A wrong result type turns into
                // null through the as cast.
                return _externalDataSource_( typeof( pve_configuration ) , key ) as pve_configuration ;
            }
            #endregion

            pve_configuration dummy = null ;
            if( !_dict_ .TryGetValue( key , out dummy ) )
            {
                // When the table is loaded but the name is absent, this throws, with the name in
                // the message.
                throw new Exception( "在名为pve_configuration的GDS文件中没有发现key : " + key ) ;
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
            // From this point GetInstance consults the hook instead of the dictionary.
            _externalDataSource_ = externalHook ;

            if( doDump )
            {
                List<string> keys = new List<string>() ;
                List<object> instances = new List<object>() ;
                foreach( KeyValuePair<string, pve_configuration> kv in _dict_ )
                {
                    keys .Add( kv .Key ) ;
                    instances .Add( kv .Value ) ;
                }
                // The keys list and the instances list line up by position, since both were filled
                // in the same loop.
                externalDumper( typeof( pve_configuration ) , keys, instances ) ;
            }

            _dict_ .Clear() ; // 释放内存
        }

        #endregion
        
        public static int GetCount()
        {
            // Counts local records only, so the result is 0 once TransitionToExternalMode has run.
            return _dict_ .Count ;
        }
    }
}
