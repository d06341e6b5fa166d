/*
 * Keeps a static table that maps buy_times to need_gold, keyed by the decimal text of buy_times.
 * Initialize fills the dictionary from parsed rows once. GetInstance, HasInstance, Find and
 * GetCount then read it, and AddInstance appends rows not already present. After
 * TransitionToExternalMode the dictionary is emptied and GetInstance defers to an external hook,
 * while HasInstance and GetCount keep reading the now empty dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class arena_vip_times {
        // === BEGIN DATA FIELDS ========================
        public int buy_times;
        public int need_gold;
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, arena_vip_times> _dict_ = new Dictionary<string, arena_vip_times>();
        private static bool _isInited_ = false;
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        /// <summary>
        /// A second call returns at once, so rows cannot be reloaded through this method; an empty
        /// list still marks the table as loaded.
        /// </summary>
        public static void Initialize(List<string[]> data) {
            if(_isInited_) {
                return;
            }
            foreach(string[] objArr in data) {
                arena_vip_times obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static arena_vip_times CreateInstance(string[] objArr) {
            arena_vip_times obj = new arena_vip_times();
            // Column 0 is the key and column 1 the value; a row shorter than two cells throws
            // IndexOutOfRangeException.
            obj.buy_times = CSVParser.GetAsInt(objArr[0]);
            obj.need_gold = CSVParser.GetAsInt(objArr[1]);
            return obj;
        }
        
        private string GetKeyInDict() {
            return buy_times.ToString();
        }
        
        public delegate bool arena_vip_timesFilter(arena_vip_times obj);
        /// <summary>
        /// Visits every loaded row in dictionary enumeration order, not sorted by buy_times, and
        /// returns a new list even when nothing matches.
        /// </summary>
        public static List<arena_vip_times> Find(arena_vip_timesFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<arena_vip_times> foundList = new List<arena_vip_times>();
            foreach(KeyValuePair<string, arena_vip_times> pair in _dict_) {
                arena_vip_times obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        public static bool HasInstance(int buy_times) {
            string key = buy_times.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(arena_vip_times obj) {
            string key = obj.GetKeyInDict();
            // A duplicate key is logged as a warning and the existing row is kept, whereas
            // Initialize throws on a duplicate.
            if (_dict_.ContainsKey(key)) {
                Debug.LogWarning("在名为arena_vip_times的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        /// <summary>
        /// Example: buy_times 3 looks up key "3". Before Initialize this returns null; in external
        /// mode it returns whatever the hook gives, cast to this type, or null if the cast fails.
        /// </summary>
        public static arena_vip_times GetInstance(int buy_times) {
            if(!_isInited_)
                return null;
            string key = buy_times.ToString(); 
            if(_externalDataSource_ != null) {
                return _externalDataSource_(typeof(arena_vip_times), key) as arena_vip_times;
            }
            arena_vip_times obj = null;
            if(!_dict_.TryGetValue(key, out obj)) {
                throw new Exception("在名为arena_vip_times的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, arena_vip_times> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                externalDumper(typeof(arena_vip_times), keys, objs);
            }
            _dict_.Clear();
        }
        
        public static int GetCount() {
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
