using System;
using System.Collections.Generic;

namespace GDSKit
{

    public sealed class vip
    {
        public int vip_level;
        public string vip_icon;
        public int need_recharge_gold;
        public composed_vip_reward_content[] vip_reward_content;
        public int buy_stamina_times;
        public int buy_game_level_extraneous_income_times;
        public int mystery_shop_refresh_time;
        public int buy_skillpoint_time;
        public int attack_super_pve_buy_times;
        public int attack_super_pve_total_times;
        public string vip_dailyquest_auto_legendary;
        public string vip_gacha;
        public string vip_exchange_glory;
        public int daily_rewards_sweep_ticket;
        public int tap_time_increase;
        public int buy_arena_times;
        public float food_production_speed;
        public float wood_production_speed;
        public float silver_production_speed;
        public float construction_speed;
        public float march_speed;
        public int free_time;
        public int help_times;
        public int skill_count_limit;
        public float troop_attack;
        public float troop_defense;
        public float game_level_extraneous_income_buff;

        /// <summary>
        /// Non-null only after TransitionToExternalMode; it then answers GetInstance and makes Find
        /// throw.
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_ = null;
        private static Dictionary<string, vip> _dict_ = new Dictionary<string, vip>();
        /// <summary>
        /// Gates GetInstance and turns later Initialize calls into no-ops; it is set after the last
        /// row is stored.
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
                vip curObj = CreateInstance(objArr);
                string key = curObj.GetKeyInDict();
                // Two rows with the same vip_level make Add throw ArgumentException, which leaves
                // the table partly loaded and _isInited_ false.
                _dict_.Add(key, curObj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Rows need at least 27 entries (indexes 0 to 26); a shorter row throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static vip CreateInstance(string[] objArr)
        {
            vip result = new vip();

            result.vip_level = CSVParser.GetAsInt(objArr[0]);
            result.vip_icon = string.Intern(CSVParser.GetAsString(objArr[1]));
            result.need_recharge_gold = CSVParser.GetAsInt(objArr[2]);
            // Column 3 holds the reward list: each element splits into reward_type, reward_name
            // and item_quantity in that order, so every element needs three parts.
            string[] vip_reward_content_Arr1 = CSVParser.GetAsStructArray(objArr[3]);
            result.vip_reward_content = new composed_vip_reward_content[vip_reward_content_Arr1.Length];
            for (int i = 0; i < vip_reward_content_Arr1.Length; i++)
            {
                composed_vip_reward_content curObj = new composed_vip_reward_content();
                string[] vip_reward_content_Arr2 = CSVParser.GetAsMetaArray(vip_reward_content_Arr1[i]);
                curObj.reward_type = CSVParser.GetAsInt(vip_reward_content_Arr2[0]);
                curObj.reward_name = string.Intern(CSVParser.GetAsString(vip_reward_content_Arr2[1]));
                curObj.item_quantity = CSVParser.GetAsInt(vip_reward_content_Arr2[2]);
                result.vip_reward_content[i] = curObj;
            }
            result.buy_stamina_times = CSVParser.GetAsInt(objArr[4]);
            result.buy_game_level_extraneous_income_times = CSVParser.GetAsInt(objArr[5]);
            result.mystery_shop_refresh_time = CSVParser.GetAsInt(objArr[6]);
            result.buy_skillpoint_time = CSVParser.GetAsInt(objArr[7]);
            result.attack_super_pve_buy_times = CSVParser.GetAsInt(objArr[8]);
            result.attack_super_pve_total_times = CSVParser.GetAsInt(objArr[9]);
            // These three columns are kept as interned strings, not parsed as numbers.
            result.vip_dailyquest_auto_legendary = string.Intern(CSVParser.GetAsString(objArr[10]));
            result.vip_gacha = string.Intern(CSVParser.GetAsString(objArr[11]));
            result.vip_exchange_glory = string.Intern(CSVParser.GetAsString(objArr[12]));
            result.daily_rewards_sweep_ticket = CSVParser.GetAsInt(objArr[13]);
            result.tap_time_increase = CSVParser.GetAsInt(objArr[14]);
            result.buy_arena_times = CSVParser.GetAsInt(objArr[15]);
            result.food_production_speed = CSVParser.GetAsFloat(objArr[16]);
            result.wood_production_speed = CSVParser.GetAsFloat(objArr[17]);
            result.silver_production_speed = CSVParser.GetAsFloat(objArr[18]);
            result.construction_speed = CSVParser.GetAsFloat(objArr[19]);
            result.march_speed = CSVParser.GetAsFloat(objArr[20]);
            result.free_time = CSVParser.GetAsInt(objArr[21]);
            result.help_times = CSVParser.GetAsInt(objArr[22]);
            result.skill_count_limit = CSVParser.GetAsInt(objArr[23]);
            result.troop_attack = CSVParser.GetAsFloat(objArr[24]);
            result.troop_defense = CSVParser.GetAsFloat(objArr[25]);
            result.game_level_extraneous_income_buff = CSVParser.GetAsFloat(objArr[26]);
            return result;
        }

        /// <summary>
        /// The key is the decimal text of vip_level, so level 5 gives "5", the same text
        /// HasInstance and GetInstance build.
        /// </summary>
        private string GetKeyInDict()
        {
            string T = "";
            T += vip_level.ToString();
            return T;
        }

        /// <summary>
        /// Returns a new list of matching rows in dictionary enumeration order; throws
        /// NotImplementedException once external mode is on.
        /// </summary>
        public static List<vip> Find(vipFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<vip> result = new List<vip>();
            foreach (KeyValuePair<string, vip> kv in _dict_)
            {
                if (filter(kv.Value))
                {
                    result.Add(kv.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks only the local dictionary, so it answers false for every level after the switch
        /// to external mode.
        /// </summary>
        public static bool HasInstance(int vip_level)
        {
            string key = "";
            key += vip_level.ToString();
            return _dict_.ContainsKey(key);
        }

        /// <summary>
        /// On a duplicate level it logs a warning and keeps the existing row. It also works before
        /// Initialize, but Initialize will then throw if its data repeats that level.
        /// </summary>
        public static void AddInstance(vip obj)
        {
            string key = obj.GetKeyInDict();
            if (_dict_.ContainsKey(key))
            {
                UnityEngine.Debug.LogWarning("在名为vip的GDS文件中已经存在: " + key);
                return;
            }
            _dict_.Add(key, obj);
        }

        /// <summary>
        /// Checks run in this order: not initialized gives null, external mode asks the hook, and
        /// otherwise a missing level throws.
        /// </summary>
        public static vip GetInstance(int vip_level)
        {
            if (!_isInited_)
            {
                return null;
            }

            string key = "";
            key += vip_level.ToString();
            if (_externalDataSource_ != null)
            {
                // The hook receives the type and the key string, e.g. typeof(vip) and "5"; a
                // result of another type becomes null through the as cast.
                return _externalDataSource_(typeof(vip), key) as vip;
            }

            vip result = null;
            if (!_dict_.TryGetValue(key, out result))
            {
                throw new Exception("在名为vip的GDS文件中没有发现key : " + key);
            }
            return result;
        }

        /// <summary>
        /// Sets the hook first, optionally passes all current keys and rows to the dumper as lists
        /// aligned by index, then clears the dictionary in every case.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> tmpKeyList = new List<string>();
                List<object> tmpValList = new List<object>();

                foreach (KeyValuePair<string, vip> kv in _dict_)
                {
                    tmpKeyList.Add(kv.Key);
                    tmpValList.Add(kv.Value);
                }
                externalDumper(typeof(vip), tmpKeyList, tmpValList);
            }
            _dict_.Clear();
        }

        /// <summary>
        /// Reports local rows only, so it returns 0 after the switch.
        /// </summary>
        public static int GetCount()
        {
            return _dict_.Count;
        }

        /// <summary>
        /// One reward entry from column 3, with fields in the order the parser reads them.
        /// </summary>
        public class composed_vip_reward_content
        {
            public int reward_type;
            public string reward_name;
            public int item_quantity;
        }

        /// <summary>
        /// Predicate for Find; returning true keeps the row.
        /// </summary>
        public delegate bool vipFilter(vip obj);
    }
}
