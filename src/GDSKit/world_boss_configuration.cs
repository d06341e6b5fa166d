using System;
using System.Collections.Generic;

namespace GDSKit
{

    public sealed class world_boss_configuration
    {
        /// <summary>
        /// Each new object starts with its own empty lists and CreateInstance only appends to them,
        /// so one row's values never mix with another row's.
        /// </summary>
        public List<int> damage_reward_a = new List<int>();
        public List<int> damage_reward_b = new List<int>();
        public List<int> damage_reward_c = new List<int>();
        public List<int> damage_reward_d = new List<int>();
        public List<int> kill_reward = new List<int>();
        public int world_boss_id;
        public int world_boss_server_level;
        public int world_boss_level;
        public string world_boss_name;
        public string model_name;
        public string damage_reward_display_icon1;
        public string damage_reward_display_icon2;
        public string damage_reward_display_icon3;
        public string damage_reward_display_icon4;
        public string kill_reward_display_icon1;
        public string kill_reward_display_icon2;
        public string kill_reward_display_icon3;
        public string kill_reward_display_icon4;
        public string kill_reward_alliance_gift;
        /// <summary>
        /// Sized from the squad cell; a cell with no elements gives a zero-length array.
        /// </summary>
        public composed_squad[] squad;
        public List<int> positions = new List<int>();

        /// <summary>
        /// Once this is set, GetInstance defers to the hook and Find throws.
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null;
        private static Dictionary<string, world_boss_configuration> _dict_ = new Dictionary<string, world_boss_configuration>();
        /// <summary>
        /// Set only after all rows load; it makes repeated Initialize calls return at once.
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
                world_boss_configuration curObj = CreateInstance(objArr);
                string key = curObj.GetKeyInDict();
                // The key uses world_boss_id alone, so two rows with equal ids but different
                // levels collide and Add throws ArgumentException.
                _dict_.Add(key, curObj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Expects at least 21 entries (indexes 0 to 20); a shorter row throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static world_boss_configuration CreateInstance(string[] objArr)
        {
            world_boss_configuration result = new world_boss_configuration();

            result.world_boss_id = CSVParser.GetAsInt(objArr[0]);
            result.world_boss_server_level = CSVParser.GetAsInt(objArr[1]);
            result.world_boss_level = CSVParser.GetAsInt(objArr[2]);
            result.world_boss_name = string.Intern(CSVParser.GetAsString(objArr[3]));
            result.model_name = string.Intern(CSVParser.GetAsString(objArr[4]));
            result.damage_reward_display_icon1 = string.Intern(CSVParser.GetAsString(objArr[5]));
            result.damage_reward_display_icon2 = string.Intern(CSVParser.GetAsString(objArr[6]));
            result.damage_reward_display_icon3 = string.Intern(CSVParser.GetAsString(objArr[7]));
            result.damage_reward_display_icon4 = string.Intern(CSVParser.GetAsString(objArr[8]));
            result.kill_reward_display_icon1 = string.Intern(CSVParser.GetAsString(objArr[9]));
            result.kill_reward_display_icon2 = string.Intern(CSVParser.GetAsString(objArr[10]));
            result.kill_reward_display_icon3 = string.Intern(CSVParser.GetAsString(objArr[11]));
            result.kill_reward_display_icon4 = string.Intern(CSVParser.GetAsString(objArr[12]));
            // Cells 13 to 17 each hold a list that is split into tokens; each token is parsed as
            // an int and appended in order, and an empty split leaves the list empty.
            string[] damage_reward_a_arr = CSVParser.GetAsMetaArray(objArr[13]);
            foreach (string token in damage_reward_a_arr)
            {
                result.damage_reward_a.Add(CSVParser.GetAsInt(token));
            }
            string[] damage_reward_b_arr = CSVParser.GetAsMetaArray(objArr[14]);
            foreach (string token in damage_reward_b_arr)
            {
                result.damage_reward_b.Add(CSVParser.GetAsInt(token));
            }
            string[] damage_reward_c_arr = CSVParser.GetAsMetaArray(objArr[15]);
            foreach (string token in damage_reward_c_arr)
            {
                result.damage_reward_c.Add(CSVParser.GetAsInt(token));
            }
            string[] damage_reward_d_arr = CSVParser.GetAsMetaArray(objArr[16]);
            foreach (string token in damage_reward_d_arr)
            {
                result.damage_reward_d.Add(CSVParser.GetAsInt(token));
            }
            string[] kill_reward_arr = CSVParser.GetAsMetaArray(objArr[17]);
            foreach (string token in kill_reward_arr)
            {
                result.kill_reward.Add(CSVParser.GetAsInt(token));
            }
            result.kill_reward_alliance_gift = string.Intern(CSVParser.GetAsString(objArr[18]));
            // Column 19 is split into squads, and each squad into four parts read as general name,
            // general level, troop name and troop quantity; a squad with fewer than four parts
            // throws.
            string[] squad_Arr1 = CSVParser.GetAsStructArray(objArr[19]);
            result.squad = new composed_squad[squad_Arr1.Length];
            for (int i = 0; i < squad_Arr1.Length; i++)
            {
                composed_squad curObj = new composed_squad();
                string[] squad_Arr2 = CSVParser.GetAsMetaArray(squad_Arr1[i]);
                curObj.general_name = string.Intern(CSVParser.GetAsString(squad_Arr2[0]));
                curObj.general_level = CSVParser.GetAsInt(squad_Arr2[1]);
                curObj.pvetroop_name = string.Intern(CSVParser.GetAsString(squad_Arr2[2]));
                curObj.pvetroop_quantity = CSVParser.GetAsInt(squad_Arr2[3]);
                result.squad[i] = curObj;
            }
            // Column 20 supplies positions as ints, kept in cell order.
            string[] positions_arr = CSVParser.GetAsMetaArray(objArr[20]);
            foreach (string token in positions_arr)
            {
                result.positions.Add(CSVParser.GetAsInt(token));
            }
            return result;
        }

        /// <summary>
        /// The key is the decimal text of the id, so id 12 gives "12"; HasInstance and GetInstance
        /// build the same text.
        /// </summary>
        private string GetKeyInDict()
        {
            string T = "";
            T += world_boss_id.ToString();
            return T;
        }

        /// <summary>
        /// Returns a new list of accepted rows in dictionary enumeration order; an empty table
        /// returns an empty list without calling filter.
        /// </summary>
        public static List<world_boss_configuration> Find(world_boss_configurationFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<world_boss_configuration> result = new List<world_boss_configuration>();
            foreach (KeyValuePair<string, world_boss_configuration> kv in _dict_)
            {
                if (filter(kv.Value))
                {
                    result.Add(kv.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Looks only at the local dictionary, so it returns false for every id after
        /// TransitionToExternalMode.
        /// </summary>
        public static bool HasInstance(int world_boss_id)
        {
            string key = "";
            key += world_boss_id.ToString();
            return _dict_.ContainsKey(key);
        }

        /// <summary>
        /// A duplicate id only logs a warning and keeps the stored object. An object added here
        /// before Initialize makes Initialize throw if its rows repeat that id.
        /// </summary>
        public static void AddInstance(world_boss_configuration obj)
        {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key))
            {
                UnityEngine.Debug.LogWarning("在名为world_boss_configuration的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }

        /// <summary>
        /// Returns null before Initialize, asks the hook in external mode, and otherwise throws
        /// when the id is absent.
        /// </summary>
        public static world_boss_configuration GetInstance(int world_boss_id)
        {
            if (!_isInited_)
            {
                return null;
            }

            string key = "";
            key += world_boss_id.ToString();
            if (_externalDataSource_ != null)
            {
                // A hook result that is null or of another type comes back as null through the as
                // cast.
                return _externalDataSource_(typeof(world_boss_configuration), key) as world_boss_configuration;
            }

            world_boss_configuration result = null;
            if (!_dict_.TryGetValue(key, out result))
            {
                throw new Exception("在名为world_boss_configuration的GDS文件中没有发现key : " + key);
            }
            return result;
        }

        /// <summary>
        /// When a dump is requested, the dumper gets keys and objects as lists aligned by index;
        /// the dictionary is cleared afterwards even when doDump is false.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> tmpKeyList = new List<string>();
                List<object> tmpValList = new List<object>();

                foreach (KeyValuePair<string, world_boss_configuration> kv in _dict_)
                {
                    tmpKeyList.Add(kv.Key);
                    tmpValList.Add(kv.Value);
                }
                // Called while the dictionary is still full; a null dumper throws here, before
                // anything is cleared.
                externalDumper(typeof(world_boss_configuration), tmpKeyList, tmpValList);
            }
            _dict_.Clear();
        }

        /// <summary>
        /// Counts local rows only, so it returns 0 in external mode.
        /// </summary>
        public static int GetCount()
        {
            return _dict_.Count;
        }

        /// <summary>
        /// One squad entry from column 19, with fields in parse order.
        /// </summary>
        public class composed_squad
        {
            public string general_name;
            public int general_level;
            public string pvetroop_name;
            public int pvetroop_quantity;
        }

        /// <summary>
        /// Predicate for Find; returning true keeps the row.
        /// </summary>
        public delegate bool world_boss_configurationFilter(world_boss_configuration obj);
    }
}
