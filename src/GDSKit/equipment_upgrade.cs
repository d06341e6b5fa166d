/*
 * Keeps an eight-column table of stat values in a static dictionary keyed by upgrade times and
 * quality joined with '^', for example "5^2". Initialize parses each string row once through
 * CreateInstance and stores it under GetKeyInDict. GetInstance, HasInstance, Find and GetCount
 * read the dictionary, and AddInstance inserts rows without overwriting them. After
 * TransitionToExternalMode optionally dumps and clears the rows, GetInstance asks the external
 * hook and Find throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_upgrade
    {
        /// <summary>
        /// This field and equipment_quality make up the key; the six stat fields that follow are
        /// plain data.
        /// </summary>
        public int equipment_upgrade_times;
        public int equipment_quality;
        public int equipment_attack;
        public int equipment_defense;
        public int equipment_life;
        public int equipment_hit;
        public int equipment_dodge;
        public int equipment_crit;

        /// <summary>
        /// Rows keyed by times^quality, shared by every static method.
        /// </summary>
        private static Dictionary<string, equipment_upgrade> _dict_ = new Dictionary<string, equipment_upgrade>();

        /// <summary>
        /// Set only after a whole data list is stored; GetInstance returns null while it is false.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // A second Initialize call does nothing, so rows added later must go through
            // AddInstance.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // Two rows with the same times and quality throw ArgumentException here, and the
                // flag stays false.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        /// <summary>
        /// Reads columns 0 to 7 in field order; a row with fewer than eight cells throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static equipment_upgrade CreateInstance(String[] objArr)
        {
            var inst = new equipment_upgrade();
            inst.equipment_upgrade_times = CSVParser.GetAsInt(objArr[0]);

            inst.equipment_quality = CSVParser.GetAsInt(objArr[1]);

            inst.equipment_attack = CSVParser.GetAsInt(objArr[2]);

            inst.equipment_defense = CSVParser.GetAsInt(objArr[3]);

            inst.equipment_life = CSVParser.GetAsInt(objArr[4]);

            inst.equipment_hit = CSVParser.GetAsInt(objArr[5]);

            inst.equipment_dodge = CSVParser.GetAsInt(objArr[6]);

            inst.equipment_crit = CSVParser.GetAsInt(objArr[7]);
            return inst;
        }

        private string GetKeyInDict()
        {
            // Times 5 with quality 2 gives "5^2"; HasInstance and GetInstance build the same
            // string, so the formats must match.
            return equipment_upgrade_times.ToString() + "^" + equipment_quality.ToString()
            ;
        }

        public delegate bool equipment_upgradeFilter(equipment_upgrade obj);

        /// <summary>
        /// Returns every row the filter accepts, in dictionary order; no match gives an empty list.
        /// </summary>
        public static List<equipment_upgrade> Find(equipment_upgradeFilter filter)
        {
            // External mode has emptied the dictionary, so this method throws
            // NotSupportedException.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_upgrade>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        public static bool HasInstance(int equipment_upgrade_times, int equipment_quality)
        {
            var keyStr = 
            equipment_upgrade_times.ToString() + "^" + equipment_quality.ToString();
            // Checks local rows only, so it returns false for every pair after external mode.
            return _dict_.ContainsKey(keyStr);
        }

        public static void AddInstance(equipment_upgrade obj)
        {
            var keyStr = obj.GetKeyInDict();
            // A key already present keeps the stored row; the new one is skipped with a Unity
            // warning.
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_upgrade的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_upgrade GetInstance(
        int equipment_upgrade_times, int equipment_quality)
        {
            // This check precedes the mode branch, so null is returned before Initialize even if a
            // hook is set.
            if (!_isInited_)
            {
                return null;
            }

            var keyStr = 
            equipment_upgrade_times.ToString() + "^" + equipment_quality.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_upgrade), keyStr);
                // Through the as cast, a null result or one of another type returns null rather
                // than throwing.
                var rst = ret as equipment_upgrade;
                return rst;
            }
            else
            {
                equipment_upgrade instance = null;
                // In local mode a missing key throws, unlike the null returned before loading.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_upgrade的GDS文件中没有发现key : " + keyStr);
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
            // The hook is set first, so from here on GetInstance uses it and Find throws.
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                // Each key and its row go to the same index in keys and objs.
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_upgrade), keys, objs);
            }
            // The clear must follow the dump or the dumper would get empty lists; only this
            // class's dictionary is emptied.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            // Reports only in-memory rows, including any from AddInstance.
            return _dict_.Count;
        }
    }
}
