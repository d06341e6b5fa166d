/*
 * Keeps a three-column table in a static dictionary keyed by level and quality joined with '^',
 * for example "10^3". Initialize fills the dictionary once from string rows through CreateInstance
 * and GetKeyInDict. The lookup methods then read it, and AddInstance appends rows without
 * overwriting. TransitionToExternalMode optionally dumps the rows and clears them; from then on
 * GetInstance calls the external hook and Find throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_levelup
    {
        public int equipment_lv;
        public int equipment_quality;
        public int equipment_exp;

        /// <summary>
        /// Every row loaded or added, stored under its level^quality key.
        /// </summary>
        private static Dictionary<string, equipment_levelup> _dict_ = new Dictionary<string, equipment_levelup>();

        /// <summary>
        /// Stays false until Initialize has stored a whole list; GetInstance returns null
        /// meanwhile.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // Only the first successful call loads data; later calls do nothing.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // Two rows with the same level and quality make Dictionary.Add throw
                // ArgumentException, and _isInited_ is not set.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        /// <summary>
        /// Needs at least three cells per row, read as level, quality and exp in that order.
        /// </summary>
        private static equipment_levelup CreateInstance(String[] objArr)
        {
            var inst = new equipment_levelup();
            inst.equipment_lv = CSVParser.GetAsInt(objArr[0]);

            inst.equipment_quality = CSVParser.GetAsInt(objArr[1]);

            inst.equipment_exp = CSVParser.GetAsInt(objArr[2]);
            return inst;
        }

        private string GetKeyInDict()
        {
            // Level 10 with quality 3 gives "10^3"; the lookups rebuild this string from their
            // arguments, so the formats must match.
            return equipment_lv.ToString() + "^" + equipment_quality.ToString()
            ;
        }

        public delegate bool equipment_levelupFilter(equipment_levelup obj);

        /// <summary>
        /// Scans all rows in dictionary order; an empty result is an empty list.
        /// </summary>
        public static List<equipment_levelup> Find(equipment_levelupFilter filter)
        {
            // In external mode the dictionary is empty, so this method throws
            // NotSupportedException.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_levelup>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        public static bool HasInstance(int equipment_lv, int equipment_quality)
        {
            var keyStr = 
            equipment_lv.ToString() + "^" + equipment_quality.ToString();
            // Uses the dictionary alone, so it reports false for every key once external mode has
            // cleared it.
            return _dict_.ContainsKey(keyStr);
        }

        public static void AddInstance(equipment_levelup obj)
        {
            var keyStr = obj.GetKeyInDict();
            // A duplicate key leaves the stored row in place and only logs a warning.
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_levelup的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_levelup GetInstance(
        int equipment_lv, int equipment_quality)
        {
            // Returns null before initialization, whatever the mode.
            if (!_isInited_)
            {
                return null;
            }

            var keyStr = 
            equipment_lv.ToString() + "^" + equipment_quality.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_levelup), keyStr);
                // A hook result of another type or null yields null through as.
                var rst = ret as equipment_levelup;
                return rst;
            }
            else
            {
                equipment_levelup instance = null;
                // In local mode an unknown key throws instead of returning null.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_levelup的GDS文件中没有发现key : " + keyStr);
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
                // Builds parallel key and row lists for the dumper, with index i matching in both.
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_levelup), keys, objs);
            }
            // The dictionary is cleared after the dump so the dumper gets full data; GetCount is 0
            // from here on.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
}
