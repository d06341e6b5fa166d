/*
 * Loads reward rows into a static dictionary keyed by the reward_id string; each row holds rank
 * bounds, a score threshold and an array of reward entries. Initialize runs CreateInstance on
 * every row and then marks the table loaded. Lookups go through GetInstance, HasInstance and Find,
 * and AddInstance appends single rows. TransitionToExternalMode can pass the current keys and rows
 * to a dumper, then clears the dictionary and makes GetInstance ask an external hook instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//Auto Generated Code
//

namespace GDSKit{
    public sealed class border_fortress_reward {
        // === BEGIN DATA FIELDS ========================
        public string reward_id;
        public int is_rank_reward;
        public int score_needed;
        public int start_rank;
        public int end_rank;
        /// <summary>
        /// The array is sized exactly to the number of entries from column 5, so zero entries give
        /// a zero-length array rather than null.
        /// </summary>
        public composed_rewards[] rewards;
        public class composed_rewards {
            public int type;
            public string id;
            public int number;
            
        }
        // === END DATA FIELDS ========================
        
        private static Dictionary<string, border_fortress_reward> _dict_ = new Dictionary<string, border_fortress_reward>();
        private static bool _isInited_ = false;
        private static Func<Type, string, object> _externalDataSource_ = null;
        
        public static void Initialize(List<string[]> data) {
            if(_isInited_) {
                return;
            }
            foreach(string[] objArr in data) {
                border_fortress_reward obj = CreateInstance(objArr);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }
            _isInited_ = true;
        }
        
        private static border_fortress_reward CreateInstance(string[] objArr) {
            border_fortress_reward obj = new border_fortress_reward();
            // Interning makes equal reward_id strings share one instance; the same text also
            // serves as the dictionary key.
            obj.reward_id = string.Intern(CSVParser.GetAsString(objArr[0]));
            obj.is_rank_reward = CSVParser.GetAsInt(objArr[1]);
            obj.score_needed = CSVParser.GetAsInt(objArr[2]);
            obj.start_rank = CSVParser.GetAsInt(objArr[3]);
            obj.end_rank = CSVParser.GetAsInt(objArr[4]);
            // Column 5 yields one string per reward; GetAsMetaArray turns each into at least three
            // parts, used as type, id and number.
            string[] structString_1 = CSVParser.GetAsStructArray(objArr[5]);
            obj.rewards = new composed_rewards[structString_1.Length];
            // Entries keep their column order, so rewards[0] comes from the first part of column
            // 5.
            for(int structIdx_1=0;structIdx_1<structString_1.Length;structIdx_1++){
                composed_rewards struct_1 = new composed_rewards();
                string[] metaString_1 = CSVParser.GetAsMetaArray(structString_1[structIdx_1]);
                struct_1.type = CSVParser.GetAsInt(metaString_1[0]);
                struct_1.id = string.Intern(CSVParser.GetAsString(metaString_1[1]));
                struct_1.number = CSVParser.GetAsInt(metaString_1[2]);
                obj.rewards[structIdx_1] = struct_1;
            }
            return obj;
        }
        
        private string GetKeyInDict() {
            // string.ToString returns the same string, so the key is reward_id itself; a null
            // reward_id would throw NullReferenceException here.
            return reward_id.ToString();
        }
        
        public delegate bool border_fortress_rewardFilter(border_fortress_reward obj);
        public static List<border_fortress_reward> Find(border_fortress_rewardFilter filter) { 
            if(_externalDataSource_ != null) {
                throw new NotImplementedException();
            }
            
            List<border_fortress_reward> foundList = new List<border_fortress_reward>();
            foreach(KeyValuePair<string, border_fortress_reward> pair in _dict_) {
                border_fortress_reward obj = pair.Value;
                if(filter(obj)) {
                    foundList.Add(obj);
                }
            }
            return foundList;
        }
        
        /// <summary>
        /// Reads the dictionary directly, so it ignores the loaded flag and returns false for every
        /// key once external mode has cleared the table.
        /// </summary>
        public static bool HasInstance(string reward_id) {
            string key = reward_id.ToString();
            return _dict_.ContainsKey(key);
        }
        
        public static void AddInstance(border_fortress_reward obj) {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key)) {
                Debug.LogWarning("在名为border_fortress_reward的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        
        public static border_fortress_reward GetInstance(string reward_id) {
            if(!_isInited_)
                return null;
            string key = reward_id.ToString(); 
            if(_externalDataSource_ != null) {
                return _externalDataSource_(typeof(border_fortress_reward), key) as border_fortress_reward;
            }
            border_fortress_reward obj = null;
            // Keys are compared as exact strings, so "R1" and "r1" are different rows.
            if(!_dict_.TryGetValue(key, out obj)) {
                throw new Exception("在名为border_fortress_reward的GDS文件中没有发现key : " + key);
            }
            return obj;
        }
        
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper) {
            _externalDataSource_ = externalHook; // 如果恢复，要确保可以被GC
            // Keys and rows are added in the same loop, so keys[i] always names objs[i].
            if(doDump) {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach(KeyValuePair<string, border_fortress_reward> each in _dict_) {
                    keys.Add(each.Key);
                    objs.Add(each.Value);
                }
                externalDumper(typeof(border_fortress_reward), keys, objs);
            }
            // Runs whether or not a dump was made, so without doDump the loaded rows are
            // discarded.
            _dict_.Clear();
        }
        
        public static int GetCount() {
            return _dict_.Count;
        }
    } // end of class
} // end of namespace
