/*
 * Holds one shop-ware table, keyed by the decimal text of ware_id. Initialize parses every row
 * once through CreateInstance into the static dictionary. After that, GetInstance, HasInstance,
 * Find and GetCount read the dictionary, and AddInstance can append rows. TransitionToExternalMode
 * can pass the rows to a dumper, then clears the dictionary and sends later GetInstance calls to
 * an external hook, so what a read returns depends on the active mode. All state is static and
 * shared by every caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class arena_shop {
        // === BEGIN DATA FIELDS ========================
        public int ware_id;
        public composed_ware_content ware_content;
        /// <summary>
        /// Nested record filled from the second column; its three values come from one structured
        /// cell rather than from separate columns.
        /// </summary>
        public class composed_ware_content {
            public int ware_type;
            public string ware_name;
            public int ware_quantity;
            
        }
        public int ware_order;
        public int ware_price;
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, arena_shop> _dict_ = new Dictionary<string, arena_shop>();
        /// <summary>
        /// Set only after every row has loaded; GetInstance returns null while it is false.
        /// </summary>
        private static bool _isInited_ = false;
        /// <summary>
        /// When non-null, GetInstance asks this hook instead of the dictionary, and Find throws.
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        public static void Initialize(List<string[]> data) {
            if(_isInited_) {
                return;
            }
            // Dictionary.Add throws on a repeated key, so a duplicate ware_id stops loading
            // midway, keeps the earlier rows and leaves the flag false.
            foreach(string[] objArr in data) {
                arena_shop obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static arena_shop CreateInstance(string[] objArr) {
            arena_shop obj = new arena_shop();
            obj.ware_id = CSVParser.GetAsInt(objArr[0]);
            // Cell 1 must yield at least three parts, used in order as type, name and quantity;
            // fewer parts throw IndexOutOfRangeException.
            string[] structString_1 = CSVParser.GetAsStructData(objArr[1]);
            obj.ware_content = new composed_ware_content();
            obj.ware_content.ware_type = CSVParser.GetAsInt(structString_1[0]);
            obj.ware_content.ware_name = string.Intern(CSVParser.GetAsString(structString_1[1]));
            obj.ware_content.ware_quantity = CSVParser.GetAsInt(structString_1[2]);
            obj.ware_order = CSVParser.GetAsInt(objArr[2]);
            obj.ware_price = CSVParser.GetAsInt(objArr[3]);
            return obj;
        }
        
        private string GetKeyInDict() {
            // Example: ware_id 42 gives key "42", the same text that HasInstance and GetInstance
            // build from an int argument.
            return ware_id.ToString();
        }
        
        public delegate bool arena_shopFilter(arena_shop obj);
        public static List<arena_shop> Find(arena_shopFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<arena_shop> foundList = new List<arena_shop>();
            foreach(KeyValuePair<string, arena_shop> pair in _dict_) {
                arena_shop obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        public static bool HasInstance(int ware_id) {
            string key = ware_id.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(arena_shop obj) {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key)) {
                Debug.LogWarning("在名为arena_shop的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        public static arena_shop GetInstance(int ware_id) {
            if(!_isInited_)
                return null;
            string key = ware_id.ToString(); 
            if(_externalDataSource_ != null) {
                return _externalDataSource_(typeof(arena_shop), key) as arena_shop;
            }
            arena_shop obj = null;
            // A missing key throws here rather than returning null, unlike the case before
            // loading.
            if(!_dict_.TryGetValue(key, out obj)) {
                throw new Exception("在名为arena_shop的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, arena_shop> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                externalDumper(typeof(arena_shop), keys, objs);
            }
            _dict_.Clear();
        }
        
        public static int GetCount() {
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
