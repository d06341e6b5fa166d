/*
 * Maps each archercamp_lv level to troop_capacity and train_capacity, through a static dictionary
 * keyed by the level's decimal text. Initialize must run before GetInstance returns anything other
 * than null; it loads the rows once and ignores later calls. Find, HasInstance and GetCount read
 * the same dictionary. TransitionToExternalMode moves lookups to a hook after an optional dump and
 * a clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class building_archercamp {
        // === BEGIN DATA FIELDS ========================
        public int archercamp_lv;
        public int troop_capacity;
        public int train_capacity;
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, building_archercamp> _dict_ = new Dictionary<string, building_archercamp>();
        /// <summary>
        /// Never reset, so a table switched to external mode still counts as loaded.
        /// </summary>
        private static bool _isInited_ = false;
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        public static void Initialize(List<string[]> data) {
            if(_isInited_) {
                return;
            }
            // Each row must have at least three cells, read in order as level, troop_capacity and
            // train_capacity.
            foreach(string[] objArr in data) {
                building_archercamp obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static building_archercamp CreateInstance(string[] objArr) {
            building_archercamp obj = new building_archercamp();
            obj.archercamp_lv = CSVParser.GetAsInt(objArr[0]);
            obj.troop_capacity = CSVParser.GetAsInt(objArr[1]);
            obj.train_capacity = CSVParser.GetAsInt(objArr[2]);
            return obj;
        }
        
        private string GetKeyInDict() {
            // Example: level 5 gives key "5", the same text that HasInstance(5) and GetInstance(5)
            // build.
            return archercamp_lv.ToString();
        }
        
        public delegate bool building_archercampFilter(building_archercamp obj);
        /// <summary>
        /// Tests every row with the filter, so a level range such as lv &gt;= 3 needs no sorted
        /// data; results follow dictionary order.
        /// </summary>
        public static List<building_archercamp> Find(building_archercampFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<building_archercamp> foundList = new List<building_archercamp>();
            foreach(KeyValuePair<string, building_archercamp> pair in _dict_) {
                building_archercamp obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        public static bool HasInstance(int archercamp_lv) {
            // Works without Initialize and in external mode, where it sees only rows still in the
            // dictionary.
            string key = archercamp_lv.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(building_archercamp obj) {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key)) {
                // Keeps the first row for a level and logs a warning instead of throwing.
                Debug.LogWarning("在名为building_archercamp的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        public static building_archercamp GetInstance(int archercamp_lv) {
            if(!_isInited_)
                return null;
            string key = archercamp_lv.ToString(); 
            if(_externalDataSource_ != null) {
                // The hook may return null or an object of another type; both reach the caller as
                // null.
                return _externalDataSource_(typeof(building_archercamp), key) as building_archercamp;
            }
            building_archercamp obj = null;
            if(!_dict_.TryGetValue(key, out obj)) {
                throw new Exception("在名为building_archercamp的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, building_archercamp> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                // The dumper receives this type plus the keys and rows as parallel lists in the
                // same order.
                externalDumper(typeof(building_archercamp), keys, objs);
            }
            _dict_.Clear();
        }
        
        public static int GetCount() {
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
