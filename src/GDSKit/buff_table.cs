/*
 * Holds buff definitions keyed by the decimal text of buff_id, each with a buff_type string and a
 * float buff_value. Initialize turns each parsed row into an instance and stores it once.
 * GetInstance, HasInstance, Find and GetCount read the stored rows, and AddInstance inserts new
 * ones unless the key already exists. After TransitionToExternalMode the rows are gone and
 * GetInstance depends on the external hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class buff_table {
        // === BEGIN DATA FIELDS ========================
        public int buff_id;
        public string buff_type;
        /// <summary>
        /// The only float column in this table, read from column 2 with CSVParser.GetAsFloat.
        /// </summary>
        public float buff_value;
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, buff_table> _dict_ = new Dictionary<string, buff_table>();
        private static bool _isInited_ = false;
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        public static void Initialize(List<string[]> data) {
            if(_isInited_) {
                return;
            }
            foreach(string[] objArr in data) {
                buff_table obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                // Keys come from GetKeyInDict, so buff_id 1001 is stored under "1001" and is
                // looked up with the int 1001.
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static buff_table CreateInstance(string[] objArr) {
            buff_table obj = new buff_table();
            obj.buff_id = CSVParser.GetAsInt(objArr[0]);
            // Interning lets rows with the same buff_type text share one string instance.
            obj.buff_type = string.Intern(CSVParser.GetAsString(objArr[1]));
            obj.buff_value = CSVParser.GetAsFloat(objArr[2]);
            return obj;
        }
        
        private string GetKeyInDict() {
            return buff_id.ToString();
        }
        
        public delegate bool buff_tableFilter(buff_table obj);
        /// <summary>
        /// Example: Find(b =&gt; b.buff_value &gt; 0) returns every loaded row with a positive
        /// value, in dictionary order; in external mode it throws instead.
        /// </summary>
        public static List<buff_table> Find(buff_tableFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<buff_table> foundList = new List<buff_table>();
            foreach(KeyValuePair<string, buff_table> pair in _dict_) {
                buff_table obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        public static bool HasInstance(int buff_id) {
            string key = buff_id.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(buff_table obj) {
            string key = obj.GetKeyInDict();
            // Existing rows are not replaced; a duplicate is only logged.
            if (_dict_.ContainsKey(key)) {
                Debug.LogWarning("在名为buff_table的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        public static buff_table GetInstance(int buff_id) {
            if(!_isInited_)
                return null;
            string key = buff_id.ToString(); 
            if(_externalDataSource_ != null) {
                return _externalDataSource_(typeof(buff_table), key) as buff_table;
            }
            buff_table obj = null;
            if(!_dict_.TryGetValue(key, out obj)) {
                // Unlike the null returned before loading, an unknown buff_id raises an exception
                // here.
                throw new Exception("在名为buff_table的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, buff_table> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                externalDumper(typeof(buff_table), keys, objs);
            }
            // Clearing drops the table's references to the rows; the dumper's lists still hold
            // them if the dumper kept them.
            _dict_.Clear();
        }
        
        public static int GetCount() {
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
