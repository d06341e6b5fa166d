/*
 * Stores a four-column table in a static dictionary keyed by quality alone, written as its decimal
 * string such as "3". Initialize fills it once through CreateInstance and GetKeyInDict.
 * GetInstance, HasInstance, Find and GetCount read it, and AddInstance inserts without
 * overwriting. Once TransitionToExternalMode has optionally dumped and then cleared the rows,
 * GetInstance goes to the external hook and Find throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_stats
    {
        /// <summary>
        /// The only key field, so the table holds at most one row per quality.
        /// </summary>
        public int equipment_quality;
        public int equipment_provider_exp;
        public int equipment_smelt_need_silver;
        public int equipment_exchange_fragment;

        /// <summary>
        /// Rows keyed by the quality string, shared by every static method here.
        /// </summary>
        private static Dictionary<string, equipment_stats> _dict_ = new Dictionary<string, equipment_stats>();

        /// <summary>
        /// Set only once a whole list is stored; GetInstance returns null before that.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // Repeat calls return straight away without reloading.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // Two rows with the same quality throw ArgumentException from Dictionary.Add, and
                // the flag stays false.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        /// <summary>
        /// Reads columns 0 to 3 in field order; a shorter row throws IndexOutOfRangeException.
        /// </summary>
        private static equipment_stats CreateInstance(String[] objArr)
        {
            var inst = new equipment_stats();
            inst.equipment_quality = CSVParser.GetAsInt(objArr[0]);

            inst.equipment_provider_exp = CSVParser.GetAsInt(objArr[1]);

            inst.equipment_smelt_need_silver = CSVParser.GetAsInt(objArr[2]);

            inst.equipment_exchange_fragment = CSVParser.GetAsInt(objArr[3]);
            return inst;
        }

        private string GetKeyInDict()
        {
            // Quality 3 gives the key "3", which is also what HasInstance and GetInstance build
            // from their argument.
            return equipment_quality.ToString()
            ;
        }

        public delegate bool equipment_statsFilter(equipment_stats obj);

        /// <summary>
        /// Collects rows the filter accepts in dictionary order; no match gives an empty list.
        /// </summary>
        public static List<equipment_stats> Find(equipment_statsFilter filter)
        {
            // After external mode the local rows are gone, so this method throws.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_stats>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        public static bool HasInstance(int equipment_quality)
        {
            var keyStr = 
            equipment_quality.ToString();
            // Checks only the local dictionary, so it is false for every quality once external
            // mode has cleared it.
            return _dict_.ContainsKey(keyStr);
        }

        public static void AddInstance(equipment_stats obj)
        {
            var keyStr = obj.GetKeyInDict();
            // An existing quality keeps its row, and the new one is only logged.
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_stats的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_stats GetInstance(
        int equipment_quality)
        {
            // Returns null until Initialize finishes, whether or not a hook is set.
            if (!_isInited_)
            {
                return null;
            }

            var keyStr = 
            equipment_quality.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_stats), keyStr);
                // The as cast makes a wrong-typed or null hook result come back as null.
                var rst = ret as equipment_stats;
                return rst;
            }
            else
            {
                equipment_stats instance = null;
                // A quality with no row throws in local mode.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_stats的GDS文件中没有发现key : " + keyStr);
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
                // Fills index-aligned key and row lists for the dumper.
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_stats), keys, objs);
            }
            // Cleared only after the dump, so the dumper gets the full table; this changes nothing
            // in other classes.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
}
