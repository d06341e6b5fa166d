/*
 * Loads a configuration table into a static dictionary, keyed by evolve times, quality and part
 * joined with '^'. Initialize passes each string row to CreateInstance, which reads eight columns;
 * two of them expand into arrays of type/value pairs. GetKeyInDict then gives the key the row is
 * stored under. GetInstance, HasInstance, Find and GetCount read that dictionary, and AddInstance
 * adds rows later without replacing existing keys. TransitionToExternalMode can hand every row to
 * a dumper and then empties the dictionary, after which GetInstance asks the external hook and
 * Find throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_evlove
    {
        /// <summary>
        /// One entry of the base_increase_attribute column, made of the first two fields of a
        /// composed cell entry read as ints.
        /// </summary>
        public class composed_base_increase_attribute
        {
            public int attribute_type;
            public int attribute_value;
        }

        /// <summary>
        /// Same two-int layout as composed_base_increase_attribute, filled from column 4 instead of
        /// column 3.
        /// </summary>
        public class composed_random_increase_attribute
        {
            public int attribute_type;
            public int attribute_value;
        }

        /// <summary>
        /// These fields are read from row columns 0 to 7 in the order declared here, and the first
        /// three also form the dictionary key.
        /// </summary>
        public int equipment_evolve_times;
        public int equipment_quality;
        public int equipment_part;
        public composed_base_increase_attribute[] base_increase_attribute;
        public composed_random_increase_attribute[] random_increase_attribute;
        public int evolve_random_provider;
        public int revolution_need;
        public int smelt_times;

        /// <summary>
        /// Holds every loaded or added row under its GetKeyInDict string, and is shared by all the
        /// static methods below.
        /// </summary>
        private static Dictionary<string, equipment_evlove> _dict_ = new Dictionary<string, equipment_evlove>();

        /// <summary>
        /// Becomes true only after a whole data list is stored; while it is false, GetInstance
        /// returns null.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // Only the first successful call loads rows and later calls return at once, so rows
            // that arrive afterwards must go through AddInstance.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // Dictionary.Add throws ArgumentException on a repeated key, for example two rows
                // that both yield "1^3^2", and _isInited_ then stays false.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        /// <summary>
        /// Builds one row from a string array that needs at least eight cells; a shorter array
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static equipment_evlove CreateInstance(String[] objArr)
        {
            var inst = new equipment_evlove();
            inst.equipment_evolve_times = CSVParser.GetAsInt(objArr[0]);

            inst.equipment_quality = CSVParser.GetAsInt(objArr[1]);

            inst.equipment_part = CSVParser.GetAsInt(objArr[2]);

            // The result array is sized to the entry count, so a cell with no entries gives an
            // empty array rather than null.
            String[] compositionArray = CSVParser.GetAsStructArray(objArr[3]);
            inst.base_increase_attribute = new composed_base_increase_attribute[compositionArray.Length];
            for (int i = 0; i < compositionArray.Length; i++ )
            {
                composed_base_increase_attribute obj = new composed_base_increase_attribute();
                // Field 0 of each entry is the type and field 1 is the value, so an entry with
                // fewer than two fields throws.
                String[] metaArr = CSVParser.GetAsMetaArray(compositionArray[i]);
                obj.attribute_type = CSVParser.GetAsInt(metaArr[0]);

                obj.attribute_value = CSVParser.GetAsInt(metaArr[1]);
                inst.base_increase_attribute[i] = obj;
            }

            // The same variable is reused for column 4, which is parsed with the same two-field
            // layout as column 3.
            compositionArray = CSVParser.GetAsStructArray(objArr[4]);
            inst.random_increase_attribute = new composed_random_increase_attribute[compositionArray.Length];
            for (int i = 0; i < compositionArray.Length; i++ )
            {
                composed_random_increase_attribute obj = new composed_random_increase_attribute();
                String[] metaArr = CSVParser.GetAsMetaArray(compositionArray[i]);
                obj.attribute_type = CSVParser.GetAsInt(metaArr[0]);

                obj.attribute_value = CSVParser.GetAsInt(metaArr[1]);
                inst.random_increase_attribute[i] = obj;
            }

            inst.evolve_random_provider = CSVParser.GetAsInt(objArr[5]);

            inst.revolution_need = CSVParser.GetAsInt(objArr[6]);

            inst.smelt_times = CSVParser.GetAsInt(objArr[7]);
            return inst;
        }

        /// <summary>
        /// Joins the three ints with '^', so times 3, quality 2 and part 5 give "3^2^5".
        /// HasInstance and GetInstance build the same format from their arguments, so a change here
        /// must be made there too.
        /// </summary>
        private string GetKeyInDict()
        {
            return equipment_evolve_times.ToString() + "^" + equipment_quality.ToString() + "^" + equipment_part.ToString()
            ;
        }

        public delegate bool equipment_evloveFilter(equipment_evlove obj);

        /// <summary>
        /// Tests every stored row in dictionary order and returns those the filter accepts; no
        /// match gives an empty list, not null.
        /// </summary>
        public static List<equipment_evlove> Find(equipment_evloveFilter filter)
        {
            // In external mode the dictionary has been emptied, and this method throws
            // NotSupportedException rather than scanning it.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_evlove>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        /// <summary>
        /// Looks only at the in-memory dictionary and never calls the external hook, so after
        /// TransitionToExternalMode it returns false for every key.
        /// </summary>
        public static bool HasInstance(int equipment_evolve_times, int equipment_quality, int equipment_part)
        {
            var keyStr = 
            equipment_evolve_times.ToString() + "^" + equipment_quality.ToString() + "^" + equipment_part.ToString();
            return _dict_.ContainsKey(keyStr);
        }

        /// <summary>
        /// Works whether or not Initialize has run. If the key is already present, the stored row
        /// is kept and the new one is dropped with a Unity warning.
        /// </summary>
        public static void AddInstance(equipment_evlove obj)
        {
            var keyStr = obj.GetKeyInDict();
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_evlove的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_evlove GetInstance(
        int equipment_evolve_times, int equipment_quality, int equipment_part)
        {
            // This check comes before the external-mode branch, so the method returns null before
            // Initialize even when a hook is set.
            if (!_isInited_)
            {
                return null;
            }

            var keyStr = 
            equipment_evolve_times.ToString() + "^" + equipment_quality.ToString() + "^" + equipment_part.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_evlove), keyStr);
                // The cast uses as, so a null result or an object of another type comes back as
                // null instead of throwing.
                var rst = ret as equipment_evlove;
                return rst;
            }
            else
            {
                equipment_evlove instance = null;
                // In local mode a missing key throws, which differs from the null returned before
                // initialization.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_evlove的GDS文件中没有发现key : " + keyStr);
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
            // The hook is set first, so from this point GetInstance uses it and Find throws.
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                // keys and objs are filled together, so index i in one list matches index i in the
                // other.
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_evlove), keys, objs);
            }
            // Runs after the dump because the dumper needs the rows. Afterwards GetCount returns
            // 0, and only this class's dictionary and hook are changed.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            // Counts only in-memory rows, including any added through AddInstance.
            return _dict_.Count;
        }
    }
}
