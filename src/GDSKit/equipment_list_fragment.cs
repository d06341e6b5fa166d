/*
 * Pairs each fragment name with a second name string, keeping the rows in a static dictionary
 * keyed by the fragment name. Initialize loads the rows once via CreateInstance, interning both
 * strings. The lookup methods read the dictionary, and AddInstance adds rows without replacing
 * them. TransitionToExternalMode optionally passes the rows to a dumper and clears them, after
 * which GetInstance uses the external hook and Find throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_list_fragment
    {
        /// <summary>
        /// Used unchanged as the dictionary key, so each fragment name may appear only once.
        /// </summary>
        public String equipment_fragment_name;
        /// <summary>
        /// Stored as a plain string; nothing in this class looks it up in another table.
        /// </summary>
        public String equipment_fragment_corresponding_equipment_name;

        /// <summary>
        /// Every row loaded or added, keyed by fragment name with case-sensitive matching.
        /// </summary>
        private static Dictionary<string, equipment_list_fragment> _dict_ = new Dictionary<string, equipment_list_fragment>();

        /// <summary>
        /// False until a full data list is stored; GetInstance returns null until then.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // Only the first successful Initialize loads rows.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // A repeated fragment name throws ArgumentException here and leaves _isInited_
                // false.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        private static equipment_list_fragment CreateInstance(String[] objArr)
        {
            var inst = new equipment_list_fragment();
            // Interning makes equal strings from different rows share one instance; both columns
            // are treated this way.
            inst.equipment_fragment_name = String.Intern(CSVParser.GetAsString(objArr[0]));

            inst.equipment_fragment_corresponding_equipment_name = String.Intern(CSVParser.GetAsString(objArr[1]));
            return inst;
        }

        private string GetKeyInDict()
        {
            // The key is the fragment name itself, with no separator or formatting.
            return equipment_fragment_name.ToString()
            ;
        }

        public delegate bool equipment_list_fragmentFilter(equipment_list_fragment obj);

        /// <summary>
        /// Returns the rows the filter accepts, in dictionary order, or an empty list.
        /// </summary>
        public static List<equipment_list_fragment> Find(equipment_list_fragmentFilter filter)
        {
            // The dictionary is empty in external mode, so this method throws instead of scanning.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_list_fragment>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        public static bool HasInstance(String equipment_fragment_name)
        {
            // A null argument throws NullReferenceException from ToString.
            var keyStr = 
            equipment_fragment_name.ToString();
            // Reads only local data, so it is false for every name after external mode.
            return _dict_.ContainsKey(keyStr);
        }

        public static void AddInstance(equipment_list_fragment obj)
        {
            var keyStr = obj.GetKeyInDict();
            // The first row stored under a name wins; later ones only log a warning.
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_list_fragment的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_list_fragment GetInstance(
        String equipment_fragment_name)
        {
            if (!_isInited_)
            {
                // Null comes back before initialization, regardless of mode.
                return null;
            }

            var keyStr = 
            equipment_fragment_name.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_list_fragment), keyStr);
                // A hook result that is not this type, or is null, ends up as null.
                var rst = ret as equipment_list_fragment;
                return rst;
            }
            else
            {
                equipment_list_fragment instance = null;
                // An absent name throws in local mode.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_list_fragment的GDS文件中没有发现key : " + keyStr);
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
                // Each key and its row go in at the same index of the two lists.
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_list_fragment), keys, objs);
            }
            // The clear runs after the dump so the dumper still sees every row; GetCount drops to
            // 0.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
}
