/*
 * Holds a table of troop rows, keyed by troop name plus level, in a static dictionary shared by
 * the whole process. Initialize builds each pre-split CSV row with CreateInstance and stores it
 * under the key from GetKeyInDict. GetInstance, HasInstance, Find and GetCount then read that
 * dictionary. TransitionToExternalMode sends GetInstance to a caller-supplied hook, can first hand
 * the current rows to a dumper, and then empties the dictionary. GetInstance gives nothing until
 * Initialize has finished.
 */
using System;
using System.Collections.Generic;

namespace GDSKit
{

    public sealed class troop_stats
    {
        public string troop_name;
        public int troop_level;
        public int txt_attack;
        public int txt_defense;
        public int txt_life;
        public int txt_attackspeed;
        public int txt_range;
        public float txt_troop_hit_rate;
        public float txt_troop_dodge_rate;
        public float txt_troop_crit_rate;
        public int txt_troop_impale;
        public int txt_movespeed;
        public int graph_1;
        public int graph_2;
        public int graph_3;
        public int graph_4;
        public int graph_5;
        public int graph_6;
        public int txt_load;
        public int need_food;
        public int need_wood;
        public int need_silver;
        public int need_time;
        public int need_ruby;
        public composed_need_building[] need_building;
        public composed_need_research[] need_research;

        /// <summary>
        /// When non-null, GetInstance asks this hook instead of the dictionary and Find throws;
        /// only TransitionToExternalMode sets it.
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null;
        /// <summary>
        /// GetKeyInDict, HasInstance and GetInstance each build keys by the same rule, so all three
        /// must keep the same format.
        /// </summary>
        private static Dictionary<string, troop_stats> _dict_ = new Dictionary<string, troop_stats>();
        /// <summary>
        /// Gates GetInstance and turns repeated Initialize calls into no-ops; it is set only after
        /// the whole load succeeds.
        /// </summary>
        private static bool _isInited_ = false;

        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
            {
                return;
            }

            foreach (string[] objArr in data)
            {
                troop_stats curObj = CreateInstance(objArr);
                string key = curObj.GetKeyInDict();
                // Add throws ArgumentException on a repeated name-and-level pair, including one
                // already inserted through AddInstance, so every row's key must be unique.
                _dict_.Add(key, curObj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Maps columns by fixed position: 0 to 23 are scalars and 24 and 25 are nested lists, so
        /// each row needs at least 26 entries or indexing throws IndexOutOfRangeException.
        /// </summary>
        private static troop_stats CreateInstance(string[] objArr)
        {
            troop_stats result = new troop_stats();

            // Interning makes all rows with equal names share one string instance.
            result.troop_name = string.Intern(CSVParser.GetAsString(objArr[0]));
            result.troop_level = CSVParser.GetAsInt(objArr[1]);
            result.txt_attack = CSVParser.GetAsInt(objArr[2]);
            result.txt_defense = CSVParser.GetAsInt(objArr[3]);
            result.txt_life = CSVParser.GetAsInt(objArr[4]);
            result.txt_attackspeed = CSVParser.GetAsInt(objArr[5]);
            result.txt_range = CSVParser.GetAsInt(objArr[6]);
            result.txt_troop_hit_rate = CSVParser.GetAsFloat(objArr[7]);
            result.txt_troop_dodge_rate = CSVParser.GetAsFloat(objArr[8]);
            result.txt_troop_crit_rate = CSVParser.GetAsFloat(objArr[9]);
            result.txt_troop_impale = CSVParser.GetAsInt(objArr[10]);
            result.txt_movespeed = CSVParser.GetAsInt(objArr[11]);
            result.graph_1 = CSVParser.GetAsInt(objArr[12]);
            result.graph_2 = CSVParser.GetAsInt(objArr[13]);
            result.graph_3 = CSVParser.GetAsInt(objArr[14]);
            result.graph_4 = CSVParser.GetAsInt(objArr[15]);
            result.graph_5 = CSVParser.GetAsInt(objArr[16]);
            result.graph_6 = CSVParser.GetAsInt(objArr[17]);
            result.txt_load = CSVParser.GetAsInt(objArr[18]);
            result.need_food = CSVParser.GetAsInt(objArr[19]);
            result.need_wood = CSVParser.GetAsInt(objArr[20]);
            result.need_silver = CSVParser.GetAsInt(objArr[21]);
            result.need_time = CSVParser.GetAsInt(objArr[22]);
            result.need_ruby = CSVParser.GetAsInt(objArr[23]);
            // Column 24 is split into elements, and each element is split again into parts: part 0
            // is the building name and part 1 its level. An element with fewer than two parts
            // throws, and if the split yields no elements, need_building is a zero-length array,
            // not null.
            string[] need_building_Arr1 = CSVParser.GetAsStructArray(objArr[24]);
            result.need_building = new composed_need_building[need_building_Arr1.Length];
            for (int i = 0; i < need_building_Arr1.Length; i++)
            {
                composed_need_building curObj = new composed_need_building();
                string[] need_building_Arr2 = CSVParser.GetAsMetaArray(need_building_Arr1[i]);
                curObj.name = string.Intern(CSVParser.GetAsString(need_building_Arr2[0]));
                curObj.lv = CSVParser.GetAsInt(need_building_Arr2[1]);
                result.need_building[i] = curObj;
            }
            // Column 25 uses the same two-level layout for research requirements.
            string[] need_research_Arr1 = CSVParser.GetAsStructArray(objArr[25]);
            result.need_research = new composed_need_research[need_research_Arr1.Length];
            for (int i = 0; i < need_research_Arr1.Length; i++)
            {
                composed_need_research curObj = new composed_need_research();
                string[] need_research_Arr2 = CSVParser.GetAsMetaArray(need_research_Arr1[i]);
                curObj.name = string.Intern(CSVParser.GetAsString(need_research_Arr2[0]));
                curObj.lv = CSVParser.GetAsInt(need_research_Arr2[1]);
                result.need_research[i] = curObj;
            }
            return result;
        }

        /// <summary>
        /// The key is the name, a caret, then the level, so name "A" at level 3 gives "A^3"; a null
        /// troop_name throws NullReferenceException.
        /// </summary>
        private string GetKeyInDict()
        {
            string T = "";
            T += troop_name.ToString() + "^";
            T += troop_level.ToString();
            return T;
        }

        /// <summary>
        /// Scans every stored row in dictionary enumeration order and returns a new list of the
        /// rows the predicate accepts; an empty table gives an empty list without calling filter.
        /// </summary>
        public static List<troop_stats> Find(troop_statsFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<troop_stats> result = new List<troop_stats>();
            foreach (KeyValuePair<string, troop_stats> kv in _dict_)
            {
                if (filter(kv.Value))
                {
                    result.Add(kv.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads only the dictionary, so once TransitionToExternalMode has emptied it this returns
        /// false for every key.
        /// </summary>
        public static bool HasInstance(string troop_name, int troop_level)
        {
            string key = "";
            key += troop_name.ToString() + "^";
            key += troop_level.ToString();
            return _dict_.ContainsKey(key);
        }

        /// <summary>
        /// Works before or after Initialize; if the key is already present, it logs a warning,
        /// drops the new object and keeps the first one.
        /// </summary>
        public static void AddInstance(troop_stats obj)
        {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key))
            {
                UnityEngine.Debug.LogWarning("在名为troop_stats的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }

        /// <summary>
        /// Returns null until Initialize has completed, even in external mode, because this check
        /// comes first.
        /// </summary>
        public static troop_stats GetInstance(string troop_name, int troop_level)
        {
            if (!_isInited_)
            {
                return null;
            }

            string key = "";
            key += troop_name.ToString() + "^";
            key += troop_level.ToString();
            if (_externalDataSource_ != null)
            {
                // The as cast yields null when the hook returns null or an object of another type.
                return _externalDataSource_(typeof(troop_stats), key) as troop_stats;
            }

            troop_stats result = null;
            if (!_dict_.TryGetValue(key, out result))
            {
                // In local mode a missing key throws instead of returning null, so a caller unsure
                // of a key can check HasInstance first.
                throw new Exception("在名为troop_stats的GDS文件中没有发现key : " + key);
            }
            return result;
        }

        /// <summary>
        /// Sets the hook, optionally passes keys and values to the dumper as two lists in matching
        /// order, then clears the dictionary whether or not a dump was taken.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> tmpKeyList = new List<string>();
                List<object> tmpValList = new List<object>();

                foreach (KeyValuePair<string, troop_stats> kv in _dict_)
                {
                    tmpKeyList.Add(kv.Key);
                    tmpValList.Add(kv.Value);
                }
                // Runs while the dictionary still holds every row; a null dumper throws here,
                // before the clear.
                externalDumper(typeof(troop_stats), tmpKeyList, tmpValList);
            }
            _dict_.Clear();
        }

        /// <summary>
        /// Counts local rows only, so it returns 0 after TransitionToExternalMode.
        /// </summary>
        public static int GetCount()
        {
            return _dict_.Count;
        }

        /// <summary>
        /// One building prerequisite, parsed from an element of column 24.
        /// </summary>
        public class composed_need_building
        {
            public string name;
            public int lv;
        }

        public class composed_need_research
        {
            public string name;
            public int lv;
        }

        /// <summary>
        /// Predicate passed to Find; returning true keeps the row.
        /// </summary>
        public delegate bool troop_statsFilter(troop_stats obj);
    }
}
