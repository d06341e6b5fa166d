/*
 * Stores rules per map tile, keyed by tile_id; each rule holds a squad count, a list of belongs_to
 * strings and buff settings. Initialize builds every row through CreateInstance and fills the
 * static dictionary once. Reads then go through GetInstance, HasInstance, Find and GetCount. In
 * external mode, set by TransitionToExternalMode, the dictionary is cleared, GetInstance asks the
 * hook, and Find throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class border_fortress_rule {
        // === BEGIN DATA FIELDS ========================
        public string tile_id;
        public int squad_count;
        /// <summary>
        /// Created with each instance, so CreateInstance only appends to it; a row whose column 2
        /// has no parts leaves it empty rather than null.
        /// </summary>
        public List<string> belongs_to = new List<string>();
        public string buff_icon;
        public int buff_type;
        public int buff_id;
        public int buff_triggercondition;
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, border_fortress_rule> _dict_ = new Dictionary<string, border_fortress_rule>();
        /// <summary>
        /// Stays false if Initialize throws partway, for instance on a repeated tile_id or a short
        /// row.
        /// </summary>
        private static bool _isInited_ = false;
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        public static void Initialize(List<string[]> data) {
            if(_isInited_) {
                return;
            }
            foreach(string[] objArr in data) {
                border_fortress_rule obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static border_fortress_rule CreateInstance(string[] objArr) {
            border_fortress_rule obj = new border_fortress_rule();
            obj.tile_id = string.Intern(CSVParser.GetAsString(objArr[0]));
            obj.squad_count = CSVParser.GetAsInt(objArr[1]);
            // Column 2 can hold any number of parts; each is read as a string, interned and
            // appended in order.
            string[] metaString_1 = CSVParser.GetAsMetaArray(objArr[2]);
            foreach(string each in metaString_1) {
                obj.belongs_to.Add(string.Intern(CSVParser.GetAsString(each)));
            }
            obj.buff_icon = string.Intern(CSVParser.GetAsString(objArr[3]));
            obj.buff_type = CSVParser.GetAsInt(objArr[4]);
            obj.buff_id = CSVParser.GetAsInt(objArr[5]);
            // Seven columns are read, indexes 0 to 6; a shorter row throws
            // IndexOutOfRangeException and aborts Initialize.
            obj.buff_triggercondition = CSVParser.GetAsInt(objArr[6]);
            return obj;
        }
        
        private string GetKeyInDict() {
            return tile_id.ToString();
        }
        
        public delegate bool border_fortress_ruleFilter(border_fortress_rule obj);
        /// <summary>
        /// Runs the filter once per loaded row; a filter that throws ends the search with no
        /// partial result.
        /// </summary>
        public static List<border_fortress_rule> Find(border_fortress_ruleFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<border_fortress_rule> foundList = new List<border_fortress_rule>();
            foreach(KeyValuePair<string, border_fortress_rule> pair in _dict_) {
                border_fortress_rule obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        public static bool HasInstance(string tile_id) {
            string key = tile_id.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(border_fortress_rule obj) {
            string key = obj.GetKeyInDict();
            // A repeated tile_id is logged and ignored, so AddInstance never throws on duplicates
            // and the first row wins.
            if (_dict_.ContainsKey(key)) {
                Debug.LogWarning("在名为border_fortress_rule的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        public static border_fortress_rule GetInstance(string tile_id) {
            // Returns null before Initialize, even if rows were added with AddInstance.
            if(!_isInited_)
                return null;
            string key = tile_id.ToString(); 
            if(_externalDataSource_ != null) {
                return _externalDataSource_(typeof(border_fortress_rule), key) as border_fortress_rule;
            }
            border_fortress_rule obj = null;
            if(!_dict_.TryGetValue(key, out obj)) {
                throw new Exception("在名为border_fortress_rule的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            // The hook is stored before the dump, so if externalDumper throws, the table is
            // already in external mode but not yet cleared.
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, border_fortress_rule> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                externalDumper(typeof(border_fortress_rule), keys, objs);
            }
            _dict_.Clear();
        }
        
        public static int GetCount() {
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
