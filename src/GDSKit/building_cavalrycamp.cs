/*
 * Keeps a static table of cavalrycamp_lv levels, each with troop_capacity and train_capacity,
 * keyed by the level as decimal text. Initialize builds the rows through CreateInstance once and
 * then sets the loaded flag. GetInstance, Find, HasInstance and GetCount read the dictionary
 * afterwards. TransitionToExternalMode can hand the rows to a dumper before clearing them and
 * sending later GetInstance calls to a hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class building_cavalrycamp {
        // === BEGIN DATA FIELDS ========================
        public int cavalrycamp_lv;
        public int troop_capacity;
        public int train_capacity;
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, building_cavalrycamp> _dict_ = new Dictionary<string, building_cavalrycamp>();
        private static bool _isInited_ = false;
        /// <summary>
        /// Passing null to TransitionToExternalMode sets this back to null, but the cleared rows
        /// are not restored.
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        public static void Initialize(List<string[]> data) {
            // Returns early without looking at data, so a second call with different rows changes
            // nothing.
            if(_isInited_) {
                return;
            }
            foreach(string[] objArr in data) {
                building_cavalrycamp obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                // A level repeated in data makes Dictionary.Add throw ArgumentException and stops
                // the load before the flag is set.
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static building_cavalrycamp CreateInstance(string[] objArr) {
            building_cavalrycamp obj = new building_cavalrycamp();
            // Column 0 is both the level and, through GetKeyInDict, the key; columns 1 and 2 are
            // the capacities.
            obj.cavalrycamp_lv = CSVParser.GetAsInt(objArr[0]);
            obj.troop_capacity = CSVParser.GetAsInt(objArr[1]);
            obj.train_capacity = CSVParser.GetAsInt(objArr[2]);
            return obj;
        }
        
        private string GetKeyInDict() {
            return cavalrycamp_lv.ToString();
        }
        
        public delegate bool building_cavalrycampFilter(building_cavalrycamp obj);
        /// <summary>
        /// A null filter throws NullReferenceException once any row exists; with an empty table it
        /// returns an empty list.
        /// </summary>
        public static List<building_cavalrycamp> Find(building_cavalrycampFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<building_cavalrycamp> foundList = new List<building_cavalrycamp>();
            foreach(KeyValuePair<string, building_cavalrycamp> pair in _dict_) {
                building_cavalrycamp obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        public static bool HasInstance(int cavalrycamp_lv) {
            string key = cavalrycamp_lv.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(building_cavalrycamp obj) {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key)) {
                Debug.LogWarning("在名为building_cavalrycamp的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        public static building_cavalrycamp GetInstance(int cavalrycamp_lv) {
            // Before loading, null is returned even for levels added through AddInstance.
            if(!_isInited_)
                return null;
            string key = cavalrycamp_lv.ToString(); 
            if(_externalDataSource_ != null) {
                return _externalDataSource_(typeof(building_cavalrycamp), key) as building_cavalrycamp;
            }
            building_cavalrycamp obj = null;
            // Example: with levels 1 to 10 loaded, GetInstance(11) throws while GetInstance(10)
            // returns the row.
            if(!_dict_.TryGetValue(key, out obj)) {
                throw new Exception("在名为building_cavalrycamp的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, building_cavalrycamp> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                externalDumper(typeof(building_cavalrycamp), keys, objs);
            }
            // Clears even when doDump is false, dropping every row.
            _dict_.Clear();
        }
        
        public static int GetCount() {
            // Counts only what the dictionary holds, so it is 0 after the switch to external mode.
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
