using System;
using System.Collections.Generic;

namespace GDSKit
{

    public sealed class world_map_illustration
    {
        public string world_map_illustration_name;
        public string world_map_illustration_icon;
        public int world_map_illustration_order;

        /// <summary>
        /// When this is set, GetInstance asks the hook and Find throws.
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null;
        private static Dictionary<string, world_map_illustration> _dict_ = new Dictionary<string, world_map_illustration>();
        private static bool _isInited_ = false;

        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
            {
                return;
            }

            foreach (string[] objArr in data)
            {
                world_map_illustration curObj = CreateInstance(objArr);
                string key = curObj.GetKeyInDict();
                // Names must be unique: a repeat makes Add throw ArgumentException and leaves
                // _isInited_ false.
                _dict_.Add(key, curObj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Reads three entries by position, so each row needs at least three.
        /// </summary>
        private static world_map_illustration CreateInstance(string[] objArr)
        {
            world_map_illustration result = new world_map_illustration();

            result.world_map_illustration_name = string.Intern(CSVParser.GetAsString(objArr[0]));
            result.world_map_illustration_icon = string.Intern(CSVParser.GetAsString(objArr[1]));
            result.world_map_illustration_order = CSVParser.GetAsInt(objArr[2]);
            return result;
        }

        /// <summary>
        /// The key is the name itself, compared case-sensitively by the default string comparer; a
        /// null name throws NullReferenceException.
        /// </summary>
        private string GetKeyInDict()
        {
            string T = "";
            T += world_map_illustration_name.ToString();
            return T;
        }

        /// <summary>
        /// Returns the matching rows in a new list, in dictionary enumeration order.
        /// </summary>
        public static List<world_map_illustration> Find(world_map_illustrationFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<world_map_illustration> result = new List<world_map_illustration>();
            foreach (KeyValuePair<string, world_map_illustration> kv in _dict_)
            {
                if (filter(kv.Value))
                {
                    result.Add(kv.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks only the local dictionary, so it returns false for every name in external mode.
        /// </summary>
        public static bool HasInstance(string world_map_illustration_name)
        {
            string key = "";
            key += world_map_illustration_name.ToString();
            return _dict_.ContainsKey(key);
        }

        /// <summary>
        /// Keeps the first object stored for a name and logs a warning for any later one.
        /// </summary>
        public static void AddInstance(world_map_illustration obj)
        {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key))
            {
                UnityEngine.Debug.LogWarning("在名为world_map_illustration的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }

        /// <summary>
        /// Returns null before Initialize and the hook's result in external mode; otherwise it
        /// returns the stored row or throws for an unknown name.
        /// </summary>
        public static world_map_illustration GetInstance(string world_map_illustration_name)
        {
            if (!_isInited_)
            {
                return null;
            }

            string key = "";
            key += world_map_illustration_name.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(world_map_illustration), key) as world_map_illustration;
            }

            world_map_illustration result = null;
            if (!_dict_.TryGetValue(key, out result))
            {
                throw new Exception("在名为world_map_illustration的GDS文件中没有发现key : " + key);
            }
            return result;
        }

        /// <summary>
        /// Optionally dumps keys and rows as lists aligned by index, then clears the dictionary
        /// either way.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> tmpKeyList = new List<string>();
                List<object> tmpValList = new List<object>();

                foreach (KeyValuePair<string, world_map_illustration> kv in _dict_)
                {
                    tmpKeyList.Add(kv.Key);
                    tmpValList.Add(kv.Value);
                }
                externalDumper(typeof(world_map_illustration), tmpKeyList, tmpValList);
            }
            _dict_.Clear();
        }

        /// <summary>
        /// Counts local rows only, so it returns 0 after the switch.
        /// </summary>
        public static int GetCount()
        {
            return _dict_.Count;
        }

        public delegate bool world_map_illustrationFilter(world_map_illustration obj);
    }
}
