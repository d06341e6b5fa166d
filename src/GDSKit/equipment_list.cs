/*
 * Maps each equipment name to a row of name, quality and part, stored in a static dictionary whose
 * key is the name string itself. Initialize parses the rows once through CreateInstance and
 * GetKeyInDict. GetInstance, HasInstance, Find and GetCount read the dictionary, and AddInstance
 * adds rows but never replaces one. After TransitionToExternalMode dumps and clears the rows,
 * GetInstance forwards the name to the external hook and Find throws.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{
    public sealed class equipment_list
    {
        /// <summary>
        /// Also serves as the dictionary key, so names must be unique across rows.
        /// </summary>
        public String equipment_name;
        public int equipment_quality;
        public int equipment_part;

        /// <summary>
        /// Rows keyed by name; the default string comparer makes lookups exact and case-sensitive.
        /// </summary>
        private static Dictionary<string, equipment_list> _dict_ = new Dictionary<string, equipment_list>();

        /// <summary>
        /// Set only after a full load; GetInstance returns null before that.
        /// </summary>
        private static bool _isInited_ = false;
        public static void Initialize(List<String[]> data)
        {
            // Later calls are ignored, leaving AddInstance as the way to add rows afterwards.
            if (_isInited_)
            {
                return;
            }

            foreach (var objArr in data)
            {
                var instance = CreateInstance(objArr);
                var key = instance.GetKeyInDict();
                // Two rows with the same name make Dictionary.Add throw ArgumentException, and the
                // flag stays false.
                _dict_.Add(key, instance);
            }
            _isInited_ = true;
        }

        private static equipment_list CreateInstance(String[] objArr)
        {
            var inst = new equipment_list();
            // String.Intern returns the pooled instance, so equal names from different rows share
            // one string object.
            inst.equipment_name = String.Intern(CSVParser.GetAsString(objArr[0]));

            inst.equipment_quality = CSVParser.GetAsInt(objArr[1]);

            inst.equipment_part = CSVParser.GetAsInt(objArr[2]);
            return inst;
        }

        private string GetKeyInDict()
        {
            // The key is the name unchanged, so "Sword" and "sword" are different keys.
            return equipment_name.ToString()
            ;
        }

        public delegate bool equipment_listFilter(equipment_list obj);

        /// <summary>
        /// Returns accepted rows in dictionary order, or an empty list.
        /// </summary>
        public static List<equipment_list> Find(equipment_listFilter filter)
        {
            // External mode has emptied the dictionary, so this method throws.
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                throw new NotSupportedException();
            }
            var results = new List<equipment_list>();
            foreach (var e in _dict_)
            {
                if (filter(e.Value))
                {
                    results.Add(e.Value);
                }
            }
            return results;
        }

        public static bool HasInstance(String equipment_name)
        {
            // A null name throws NullReferenceException from ToString.
            var keyStr = 
            equipment_name.ToString();
            // Reads the in-memory dictionary only, so it returns false after external mode.
            return _dict_.ContainsKey(keyStr);
        }

        public static void AddInstance(equipment_list obj)
        {
            var keyStr = obj.GetKeyInDict();
            // A name already stored keeps its first row; the new one is dropped with a warning.
            if (_dict_.ContainsKey(keyStr))
            {
                UnityEngine.Debug.LogWarning("在名为equipment_list的GDS文件中已经存在: " + keyStr);
                return;
            }
            _dict_.Add(keyStr, obj);
        }

        public static equipment_list GetInstance(
        String equipment_name)
        {
            // Null is returned before initialization, even if a hook is set.
            if (!_isInited_)
            {
                return null;
            }

            var keyStr = 
            equipment_name.ToString();
            if (_externalDataSource_ != null) // 如果当前处于外部数据源模式
            {
                // 通过外部注入方式重新构建对象实例
                var ret = _externalDataSource_(typeof(equipment_list), keyStr);
                // The as cast turns a wrong-typed or null hook result into null.
                var rst = ret as equipment_list;
                return rst;
            }
            else
            {
                equipment_list instance = null;
                // An unknown name throws once the table is loaded locally.
                if (!_dict_.TryGetValue(keyStr, out instance))
                {
                    throw new Exception("在名为equipment_list的GDS文件中没有发现key : " + keyStr);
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
                foreach (var e in _dict_)
                {
                    keys.Add(e.Key);
                    // Keys and rows are added together so the two lists stay aligned.
                    objs.Add(e.Value as System.Object);
                }
                externalDumper(typeof(equipment_list), keys, objs);
            }
            // Cleared after the dump; only this class's rows and hook are affected.
            _dict_.Clear();
        }

        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
}
