/*
 * Loads a five-column table into a static dictionary keyed by quality and part joined with '^',
 * for example "2^4". Initialize runs once, building each row with CreateInstance and storing it
 * under GetKeyInDict. GetInstance, HasInstance, Find and GetCount read the dictionary, and
 * AddInstance inserts rows without replacing existing keys. After TransitionToExternalMode
 * optionally dumps and then clears the rows, GetInstance is answered by the external hook and Find
 * throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_initial
    {
        public int equipment_quality;
        public int equipment_part;
        public int fix_attribute;
        public int random_attribute_1;
        public int random_attribute_2;

        /// <summary>
        /// Shared store for every loaded or added row, keyed by the quality^part string.
        /// </summary>
        private static Dictionary<string, equipment_initial> _dict_ = new Dictionary<string, equipment_initial>();

        /// <summary>
        /// Set only once a whole data list has been stored; until then GetInstance returns null.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // Repeat calls return at once, so later rows can only come in through AddInstance.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // A second row with the same quality and part makes Dictionary.Add throw
                // ArgumentException, and the flag stays false.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        /// <summary>
        /// Reads columns 0 to 4 in field order; a row with fewer than five cells throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static equipment_initial CreateInstance(String[] objArr)
        {
            var inst = new equipment_initial();
            inst.equipment_quality = CSVParser.GetAsInt(objArr[0]);

            inst.equipment_part = CSVParser.GetAsInt(objArr[1]);

            inst.fix_attribute = CSVParser.GetAsInt(objArr[2]);

            inst.random_attribute_1 = CSVParser.GetAsInt(objArr[3]);

            inst.random_attribute_2 = CSVParser.GetAsInt(objArr[4]);
            return inst;
        }

        private string GetKeyInDict()
        {
            // For quality 2 and part 4 the key is "2^4"; HasInstance and GetInstance must build
            // exactly this format.
            return equipment_quality.ToString() + "^" + equipment_part.ToString()
            ;
        }

        public delegate bool equipment_initialFilter(equipment_initial obj);

        /// <summary>
        /// Returns matching rows in dictionary order, or an empty list when nothing matches.
        /// </summary>
        public static List<equipment_initial> Find(equipment_initialFilter filter)
        {
            // In external mode the rows are gone, so this method throws instead of scanning.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_initial>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        public static bool HasInstance(int equipment_quality, int equipment_part)
        {
            var keyStr = 
            equipment_quality.ToString() + "^" + equipment_part.ToString();
            // Checks the in-memory dictionary only, so once external mode has cleared it the
            // answer is always false.
            return _dict_.ContainsKey(keyStr);
        }

        public static void AddInstance(equipment_initial obj)
        {
            var keyStr = obj.GetKeyInDict();
            // An existing key keeps the first row; the new one is skipped with a warning rather
            // than an exception.
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_initial的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_initial GetInstance(
        int equipment_quality, int equipment_part)
        {
            // The uninitialized check runs first, so null comes back here even when a hook exists.
            if (!_isInited_)
            {
                return null;
            }

            var keyStr = 
            equipment_quality.ToString() + "^" + equipment_part.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_initial), keyStr);
                // A hook result that is null or of another type becomes null through the as cast.
                var rst = ret as equipment_initial;
                return rst;
            }
            else
            {
                equipment_initial instance = null;
                // A key missing from a loaded dictionary throws rather than returning null.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_initial的GDS文件中没有发现key : " + keyStr);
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
                // keys and objs stay index-aligned, one pair per row.
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_initial), keys, objs);
            }
            // The clear follows the dump so the dumper still receives the rows; it affects this
            // class's dictionary only.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            // Counts only in-memory rows, so it is 0 after external mode.
            return _dict_.Count;
        }
    }
}
