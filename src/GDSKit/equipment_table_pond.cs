/*
 * Loads pond rows into a static dictionary keyed by pond id, each row holding an array of composed
 * entries with type, id and weight. Initialize builds every row once through CreateInstance, which
 * splits the second column into entries and each entry into three int fields. GetInstance,
 * HasInstance, Find and GetCount read the dictionary, and AddInstance adds rows without replacing
 * them. TransitionToExternalMode optionally dumps the rows and clears them, after which
 * GetInstance calls the external hook and Find throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_table_pond
    {
        /// <summary>
        /// One composed entry, filled from fields 0, 1 and 2 of an entry string, in that order.
        /// </summary>
        public class composed_equipment_pond
        {
            public int pond_type;
            public int pond_id;
            public int pond_weight;
        }

        /// <summary>
        /// The sole key field, so each pond id appears at most once.
        /// </summary>
        public int equipment_pond_id;
        /// <summary>
        /// Its length equals the number of entries in column 1 and is zero, not null, when the cell
        /// has none.
        /// </summary>
        public composed_equipment_pond[] equipment_pond;

        /// <summary>
        /// Rows keyed by the pond id string, shared by all static methods.
        /// </summary>
        private static Dictionary<string, equipment_table_pond> _dict_ = new Dictionary<string, equipment_table_pond>();

        /// <summary>
        /// False until a full list is stored; GetInstance returns null until then.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // Only the first successful call loads, and later calls return immediately.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // A repeated pond id makes Dictionary.Add throw ArgumentException, leaving the
                // flag false.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        /// <summary>
        /// Needs two cells per row: the id in column 0 and the composed list in column 1.
        /// </summary>
        private static equipment_table_pond CreateInstance(String[] objArr)
        {
            var inst = new equipment_table_pond();
            inst.equipment_pond_id = CSVParser.GetAsInt(objArr[0]);

            // Column 1 becomes one string per composed entry, and the array below is sized to
            // match.
            String[] compositionArray = CSVParser.GetAsStructArray(objArr[1]);
            inst.equipment_pond = new composed_equipment_pond[compositionArray.Length];
            for (int i = 0; i < compositionArray.Length; i++ )
            {
                composed_equipment_pond obj = new composed_equipment_pond();
                // Each entry must split into at least three fields, or indexing metaArr[2] throws
                // IndexOutOfRangeException.
                String[] metaArr = CSVParser.GetAsMetaArray(compositionArray[i]);
                obj.pond_type = CSVParser.GetAsInt(metaArr[0]);

                obj.pond_id = CSVParser.GetAsInt(metaArr[1]);

                obj.pond_weight = CSVParser.GetAsInt(metaArr[2]);
                // Entries keep the order they have in the cell.
                inst.equipment_pond[i] = obj;
            }
            return inst;
        }

        private string GetKeyInDict()
        {
            // Pond id 7 gives the key "7", the same string HasInstance and GetInstance build.
            return equipment_pond_id.ToString()
            ;
        }

        public delegate bool equipment_table_pondFilter(equipment_table_pond obj);

        /// <summary>
        /// Returns accepted rows in dictionary order, or an empty list.
        /// </summary>
        public static List<equipment_table_pond> Find(equipment_table_pondFilter filter)
        {
            // In external mode the dictionary is empty, so this method throws.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_table_pond>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        public static bool HasInstance(int equipment_pond_id)
        {
            var keyStr = 
            equipment_pond_id.ToString();
            // Uses only the local dictionary, so it returns false after external mode.
            return _dict_.ContainsKey(keyStr);
        }

        public static void AddInstance(equipment_table_pond obj)
        {
            var keyStr = obj.GetKeyInDict();
            // An existing id keeps its first row; the new row is dropped with a warning.
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_table_pond的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_table_pond GetInstance(
        int equipment_pond_id)
        {
            // Null is returned before initialization even in external mode.
            if (!_isInited_)
            {
                return null;
            }

            var keyStr = 
            equipment_pond_id.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_table_pond), keyStr);
                // A null or wrong-typed hook result becomes null through as.
                var rst = ret as equipment_table_pond;
                return rst;
            }
            else
            {
                equipment_table_pond instance = null;
                // An unknown id throws while the table is local.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_table_pond的GDS文件中没有发现key : " + keyStr);
                }
                return instance;
            }
        }

        // 如果不能提供一份在内存中的数据拷贝，就提供一个外部数据源，整个GDS框架整体切换到外部数据源模式
        private static Func<Type, String, System.Object> _externalDataSource_ = null;

        /// externalHook 用于提供具体数据。参数：GDS类型Type，key String；返回值：GDSType的实例（跟原来自带初始化方式获得的结果完全一样） 
        /// doDump 是否将原始数据转储
        public static void TransitionToExternalMode(Func<Type, String, System.Object> externalHook, bool doDump, Action<Type, List<string>, List<System.Object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                // Key and row are appended together so both lists stay aligned.
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_table_pond), keys, objs);
            }
            // Cleared after the dump so nothing is lost to the dumper; GetCount then returns 0.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
}
