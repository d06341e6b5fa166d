/*
 * Maps each quest_type string to a count and a complete_score, in a static dictionary keyed by
 * quest_type. Initialize parses the rows once and sets the loaded flag. GetInstance then returns
 * the row or throws for an unknown key, and Find, HasInstance and GetCount read the same
 * dictionary. TransitionToExternalMode can dump the table, then clears it and switches GetInstance
 * to an external hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class border_fortress_score {
        // === BEGIN DATA FIELDS ========================
        public string quest_type;
        public int count;
        public int complete_score;
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, border_fortress_score> _dict_ = new Dictionary<string, border_fortress_score>();
        /// <summary>
        /// Guards Initialize against reloading and GetInstance against reads before loading.
        /// </summary>
        private static bool _isInited_ = false;
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        public static void Initialize(List<string[]> data) {
            if(_isInited_) {
                return;
            }
            // Rows are added in list order; the first repeated quest_type makes Dictionary.Add
            // throw, leaving earlier rows in place and the flag false.
            foreach(string[] objArr in data) {
                border_fortress_score obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static border_fortress_score CreateInstance(string[] objArr) {
            border_fortress_score obj = new border_fortress_score();
            // Column 0 is interned and also becomes the key; columns 1 and 2 are read as integers.
            obj.quest_type = string.Intern(CSVParser.GetAsString(objArr[0]));
            obj.count = CSVParser.GetAsInt(objArr[1]);
            obj.complete_score = CSVParser.GetAsInt(objArr[2]);
            return obj;
        }
        
        private string GetKeyInDict() {
            return quest_type.ToString();
        }
        
        public delegate bool border_fortress_scoreFilter(border_fortress_score obj);
        public static List<border_fortress_score> Find(border_fortress_scoreFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<border_fortress_score> foundList = new List<border_fortress_score>();
            foreach(KeyValuePair<string, border_fortress_score> pair in _dict_) {
                border_fortress_score obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        public static bool HasInstance(string quest_type) {
            // A null quest_type throws NullReferenceException here rather than returning false.
            string key = quest_type.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(border_fortress_score obj) {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key)) {
                Debug.LogWarning("在名为border_fortress_score的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        public static border_fortress_score GetInstance(string quest_type) {
            if(!_isInited_)
                return null;
            string key = quest_type.ToString(); 
            if(_externalDataSource_ != null) {
                // The hook gets this type and the key text; a result of another type becomes null
                // through the as cast.
                return _externalDataSource_(typeof(border_fortress_score), key) as border_fortress_score;
            }
            border_fortress_score obj = null;
            // Example: with only "kill" loaded, GetInstance("win") throws while HasInstance("win")
            // returns false.
            if(!_dict_.TryGetValue(key, out obj)) {
                throw new Exception("在名为border_fortress_score的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            // With doDump false the dumper is never called, so it may be null in that case.
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, border_fortress_score> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                externalDumper(typeof(border_fortress_score), keys, objs);
            }
            _dict_.Clear();
        }
        
        public static int GetCount() {
            // Counts dictionary entries only, so it drops to 0 after TransitionToExternalMode even
            // though the hook may still answer lookups.
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
