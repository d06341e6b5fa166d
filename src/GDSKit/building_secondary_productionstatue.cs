/*
 * Parses seven-integer rows into a static table keyed by level and returns the row for a level on
 * request. Initialize runs each string array through CreateInstance and stores the result under
 * GetKeyInDict, and it does nothing on later calls once it has finished. AddInstance inserts one
 * row at a time and skips duplicates with a warning. GetInstance, HasInstance, Find and GetCount
 * read that dictionary, except that GetInstance defers to an outside hook once
 * TransitionToExternalMode has set one. That transition can first export all rows to a dumper, and
 * it always clears the table.
 */
using System;
using System.Collections.Generic;
using GDSKit;

namespace GDSKit
{
    public sealed class building_secondary_productionstatue
    {
        public int secondary_productionstatue_lv;
        public int food_per_rate;
        public int wood_per_rate;
        public int silver_per_rate;
        public int tap_resource_value_food;
        public int tap_resource_value_wood;
        public int tap_resource_value_silver;

        private static Dictionary<string, building_secondary_productionstatue> _dict_ = new Dictionary<string, building_secondary_productionstatue>();
        private static bool _isInited_ = false;
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
            {
                return;
            }
            foreach (string[] objArr in data)
            {
                building_secondary_productionstatue temp_obj = CreateInstance(objArr);
                string keyInDict_ = temp_obj.GetKeyInDict();
                // Unlike AddInstance, this Add throws ArgumentException on a repeated level, which
                // ends the loop before the init flag is set.
                _dict_.Add(keyInDict_, temp_obj);
            }
            _isInited_ = true;
        }
        private static building_secondary_productionstatue CreateInstance(string[] objArr)
        {
            building_secondary_productionstatue newObj = new building_secondary_productionstatue();

            // Cells map in order: 0 is the level, 1 to 3 the three per-rate values, and 4 to 6 the
            // three tap values. Each row needs at least seven cells or indexing throws.
            newObj.secondary_productionstatue_lv = CSVParser.GetAsInt(objArr[0]);
            newObj.food_per_rate = CSVParser.GetAsInt(objArr[1]);
            newObj.wood_per_rate = CSVParser.GetAsInt(objArr[2]);
            newObj.silver_per_rate = CSVParser.GetAsInt(objArr[3]);
            newObj.tap_resource_value_food = CSVParser.GetAsInt(objArr[4]);
            newObj.tap_resource_value_wood = CSVParser.GetAsInt(objArr[5]);
            newObj.tap_resource_value_silver = CSVParser.GetAsInt(objArr[6]);
            return newObj;
        }
        private string GetKeyInDict()
        {
            // For example, a row with "12" in cell 0 is stored under key "12".
            return secondary_productionstatue_lv.ToString();
        }
        public delegate bool building_secondary_productionstatueFilter(building_secondary_productionstatue obj);
        public static List<building_secondary_productionstatue> Find(building_secondary_productionstatueFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new System.NotImplementedException();
            }
            List<building_secondary_productionstatue> result = new List<building_secondary_productionstatue>();
            foreach (var kv in _dict_)
            {
                if (filter(kv.Value))
                {
                    // The list holds references to the stored rows, so changing a returned row
                    // changes what GetInstance returns for that level.
                    result.Add(kv.Value);
                }
            }
            return result;
        }
        public static bool HasInstance(int secondary_productionstatue_lv)
        {
            string key = secondary_productionstatue_lv.ToString();
            return _dict_.ContainsKey(key);
        }
        public static void AddInstance(building_secondary_productionstatue obj)
        {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key))
            {
                UnityEngine.Debug.LogWarning("在名为building_secondary_productionstatue的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }
        public static building_secondary_productionstatue GetInstance(int secondary_productionstatue_lv)
        {
            if (!_isInited_)
            {
                return null;
            }
            // The key is built before the mode check, so the hook and the dictionary both receive
            // the same text.
            string key = secondary_productionstatue_lv.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(building_secondary_productionstatue), key) as building_secondary_productionstatue;
            }
            building_secondary_productionstatue result = null;
            if (!_dict_.TryGetValue(key, out result))
            {
                // A missing level throws rather than returning null. Call HasInstance first when
                // the level may be absent.
                throw new System.Exception("在名为building_secondary_productionstatue的GDS文件中没有发现key : " + key);
            }
            return result;
        }

        private static System.Func<System.Type, string, object> _externalDataSource_;
        public static void TransitionToExternalMode(System.Func<System.Type, string, object> externalHook, bool doDump, System.Action<System.Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                var keys = new List<string>();
                var objs = new List<object>();
                foreach (var kv in _dict_)
                {
                    keys.Add(kv.Key);
                    objs.Add(kv.Value);
                }
                // The dumper receives the type plus two parallel lists; the rows are then cleared.
                externalDumper(typeof(building_secondary_productionstatue), keys, objs);
            }
            _dict_.Clear();
        }
        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
}
