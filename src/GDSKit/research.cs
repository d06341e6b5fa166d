/*
 * Loads the research rows into a static dictionary whose key joins research_name and
 * research_level with "^". Initialize runs once over the loader's rows, and CreateInstance reads
 * fifteen columns: one single struct for the grid position and two struct lists for building and
 * research requirements. GetInstance and HasInstance rebuild the joined key from their arguments.
 * TransitionToExternalMode moves GetInstance onto a caller hook, optionally dumps the records, and
 * clears the table.
 */
using System ;
using System.Collections.Generic ;

namespace GDSKit
{
    /// <summary>
    /// 导出自 ： research.gds 的结构。这个类是用来代表在 research.gds 文件里的记录的。
    /// </summary>
    public sealed class research 
    {
        public string research_name ;
        public int research_level ;
        public string research_sort ;
        /// <summary>
        /// A single struct, not an array, read from column 3 through GetAsStructData.
        /// </summary>
        public composed_research_position research_position ;
        public int buff_type ;
        public int buff_id ;
        public string research_param ;
        public int buff_targetid ;
        public int buff_triggercondition ;
        public int need_food ;
        public int need_wood ;
        public int need_silver ;
        public int need_time ;
        /// <summary>
        /// Building prerequisites from column 13. Each element holds a name and a level.
        /// </summary>
        public composed_need_building [] need_building ;
        /// <summary>
        /// Research prerequisites from column 14, with the same name and level layout as
        /// need_building.
        /// </summary>
        public composed_need_research [] need_research ;

        /// <summary>
        /// 用于 key 的反查。
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null ;
        
        /// <summary>
        /// 这个变量用来存储从 "research.gds" 文件中读取的数据。
        /// </summary>
        private static Dictionary<String, research> _dict_ = new Dictionary<String, research>();

        /// <summary>
        /// GetInstance returns null while this is false. Only a finished Initialize sets it.
        /// </summary>
        private static bool _isInited_ = false ;

        /// <summary>
        /// 由各 GDS 的 Loader 使用的函数。当经过一次读取所有的 gds 文件后。这个函数才会被调用。
        /// </summary>
        public static void Initialize( List<string[]> data )
        {
            // Once the table has been loaded, later calls leave it untouched.
            if( _isInited_ )
            {
                return ;
            }

            for( int i = 0; i < data .Count ; i++ )
            {
                string [] objArr = data[ i ] ;

                research obj = CreateInstance( objArr ) ;
                
                string kInDict = obj .GetKeyInDict() ;

                // Dictionary.Add throws on a repeated name and level pair, and the load stops
                // before the flag is set.
                _dict_ .Add( kInDict , obj ) ;
            }

            _isInited_ = true ;
        }

		private static research CreateInstance( string [] objArr )
		{
            research ret = new research() ;
            
            ret .research_name = string.Intern( CSVParser.GetAsString( objArr[ 0 ] ) ) ;
            ret .research_level = CSVParser.GetAsInt( objArr[ 1 ] ) ;
            ret .research_sort = string.Intern( CSVParser.GetAsString( objArr[ 2 ] ) ) ;
            // Column 3 holds one struct whose field 0 is the column and field 1 the row. The
            // braces below only scope the temporary position object.
            string [] positionArr = CSVParser.GetAsStructData( objArr[ 3 ] ) ;
            {
                composed_research_position position = new composed_research_position () ;
                position .column = CSVParser.GetAsInt( positionArr[ 0 ] ) ;
                position .row = CSVParser.GetAsInt( positionArr[ 1 ] ) ;
                ret .research_position = position ;
            }
            // Columns 4 to 12 are read in field order, from buff type to time needed.
            ret .buff_type = CSVParser.GetAsInt( objArr[ 4 ] ) ;
            ret .buff_id = CSVParser.GetAsInt( objArr[ 5 ] ) ;
            ret .research_param = string.Intern( CSVParser.GetAsString( objArr[ 6 ] ) ) ;
            ret .buff_targetid = CSVParser.GetAsInt( objArr[ 7 ] ) ;
            ret .buff_triggercondition = CSVParser.GetAsInt( objArr[ 8 ] ) ;
            ret .need_food = CSVParser.GetAsInt( objArr[ 9 ] ) ;
            ret .need_wood = CSVParser.GetAsInt( objArr[ 10 ] ) ;
            ret .need_silver = CSVParser.GetAsInt( objArr[ 11 ] ) ;
            ret .need_time = CSVParser.GetAsInt( objArr[ 12 ] ) ;
            // Each struct entry in column 13 is split into a name and a level. An entry with a
            // name and 5, for example, becomes one composed_need_building with lv 5.
            string [] buildingArr = CSVParser.GetAsStructArray( objArr[ 13 ] ) ;
            ret .need_building = new composed_need_building[ buildingArr.Length ] ;
            for( int bIdx = 0 ; bIdx < buildingArr .Length ; bIdx ++ )
            {
                composed_need_building building = new composed_need_building() ;
                string [] buildingFields = CSVParser.GetAsMetaArray( buildingArr [ bIdx ] ) ;
                building .name = string.Intern( CSVParser.GetAsString( buildingFields[ 0 ] ) ) ;
                building .lv = CSVParser.GetAsInt( buildingFields[ 1 ] ) ;
                ret .need_building[ bIdx ] = building ;
            }
            // Column 14 is read in the same way as column 13, with its own index variable, and
            // fills need_research.
            string [] researchArr = CSVParser.GetAsStructArray( objArr[ 14 ] ) ;
            ret .need_research = new composed_need_research[ researchArr.Length ] ;
            for( int rIdx = 0 ; rIdx < researchArr .Length ; rIdx ++ )
            {
                composed_need_research requirement = new composed_need_research() ;
                string [] researchFields = CSVParser.GetAsMetaArray( researchArr [ rIdx ] ) ;
                requirement .name = string.Intern( CSVParser.GetAsString( researchFields[ 0 ] ) ) ;
                requirement .lv = CSVParser.GetAsInt( researchFields[ 1 ] ) ;
                ret .need_research[ rIdx ] = requirement ;
            }
            return ret ;
		}
        
        private string GetKeyInDict()
        {
            // Research "armor" at level 2 is stored under "armor^2". HasInstance and GetInstance
            // must build the same text.
            return research_name .ToString() + "^" + research_level .ToString() ;
        }
        
        /// <summary>
        /// Declared after CreateInstance uses it. C# allows this, because the order of members
        /// inside a class does not matter.
        /// </summary>
        public class composed_research_position
        {
            public int column ;
            public int row ;
        }
        public class composed_need_building
        {
            public string name ;
            public int lv ;
        }
        public class composed_need_research
        {
            public string name ;
            public int lv ;
        }
        public delegate bool researchFilter( research obj ) ;

        /// <summary>
        /// Find 方法最简单的查询方式是循环所有记录。
        /// </summary>
        public static List<research> Find( researchFilter filter )
        {
            // In external mode the dictionary has been cleared, so the scan throws instead.
            if( _externalDataSource_ != null )
            {
                throw new NotImplementedException();
            }

            List<research> ret = new List<research>() ;
            foreach( KeyValuePair<string, research> kv in _dict_ )
            {
                // Tests each record and returns the matches in a new list.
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
        /// <returns><c>true</c> if this instance has instance the specified research_name,  2 research_level; otherwise, <c>false</c>.</returns>
        public static bool HasInstance( string research_name , int research_level )
        {
            // Builds the same "name^level" text as GetKeyInDict. A null name throws
            // NullReferenceException in ToString.
            String kInDct = research_name .ToString() + "^" + research_level .ToString() ;
            return _dict_ .ContainsKey( kInDct ) ;
        }
        
        /// <summary>
        /// 向 GDS 动态的添加一个记录。如果作为外部添加需要使用这个方法。
        /// </summary>
        public static void AddInstance( research obj )
        {
            String kInDict = obj .GetKeyInDict() ;
            // A name and level pair that already exists keeps its original record, and a warning
            // is logged.
            if( _dict_ .ContainsKey( kInDict ) )
            {
                UnityEngine .Debug .LogWarning( "在名为research的GDS文件中已经存在: " + kInDict ) ;
                return ;
            }
            _dict_ .Add( kInDict , obj ) ;
        }

        /// <summary>
        /// 这个方法根据 research_name,  research_level 来索引对应的记录。
        /// </summary>
        public static research GetInstance( string research_name , int research_level )
        {
            // Until Initialize has finished, this returns null.
            if( _isInited_ == false )
            {
                return null ;
            }
            String key = research_name .ToString() + "^" + research_level .ToString() ;

            #region External Data Source
            // 返回基于扩展模式的实现
            if( _externalDataSource_ != null )
            {
                // The hook receives the joined key text and this type, and a wrongly typed result
                // comes back as null.
                return _externalDataSource_( typeof( research ) , key ) as research ;
            }
            #endregion

            research dummy = null ;
            if( !_dict_ .TryGetValue( key , out dummy ) )
            {
                // When the table is loaded, a missing key throws, with the joined key in the
                // message.
                throw new Exception( "在名为research的GDS文件中没有发现key : " + key ) ;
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
            // Installed first, so lookups use the hook even when doDump is false.
            _externalDataSource_ = externalHook ;

            if( doDump )
            {
                List<string> keys = new List<string>() ;
                List<object> instances = new List<object>() ;
                foreach( KeyValuePair<string, research> kv in _dict_ )
                {
                    keys .Add( kv .Key ) ;
                    instances .Add( kv .Value ) ;
                }
                // The keys and instances lists line up by index, since one loop filled both.
                externalDumper( typeof( research ) , keys, instances ) ;
            }

            // Always clears the table, so GetCount and HasInstance see nothing afterwards.
            _dict_ .Clear() ; // 释放内存
        }

        #endregion
        
        public static int GetCount()
        {
            // Counts local records only, including any added through AddInstance.
            return _dict_ .Count ;
        }
    }
}
