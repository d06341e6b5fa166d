/*
 * Four game-data tables (alliance levels, alliance bosses, boss configurations and boss rank
 * rewards) are each loaded from rows of CSV cells into their own static dictionary, keyed by a
 * string built from the row's key fields. Initialize must run once with the row list: it builds
 * each row through CreateInstance, which reads columns by fixed position through CSVParser, and
 * files it under GetKeyInDict. GetInstance reads the local dictionary until
 * TransitionToExternalMode installs a hook. From then on lookups are answered by that hook, and
 * the local dictionary is emptied, optionally after its contents are handed to a dumper. Each
 * class keeps its own static hook, dictionary and init flag, so the four tables never share state.
 */
namespace GDSKit
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// One row per alliance level, with sixteen integer columns, keyed by alliance_level alone.
    /// </summary>
    public sealed class alliance
    {
        /// <summary>
        /// Sole key field: GetKeyInDict turns it into the dictionary key, e.g. level 3 is stored
        /// under "3".
        /// </summary>
        public int alliance_level;
        public int quantity_limit;
        public int rank_1_limit;
        public int rank_2_limit;
        public int rank_3_limit;
        public int rank_4_limit;
        public int rank_5_limit;
        public int need_fund;
        public int need_time;
        public int alliance_gold_summon_time;
        public int gold_summon_time;
        public int disband_time;
        public int contribute_limit;
        public int contribute_obtain_alliance_gold;
        public int flag_count;
        public int territory_score_reward_alliance_gold;
        /// <summary>
        /// Once set by TransitionToExternalMode, GetInstance asks this delegate, passing the type
        /// and key string, instead of the dictionary; it is never reset to null here.
        /// </summary>
        private static System.Func<System.Type, string, object> _externalDataSource_;
        /// <summary>
        /// Key string to row. Initialize and AddInstance fill it, and TransitionToExternalMode
        /// clears it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, alliance> _dict_ = new System.Collections.Generic.Dictionary<string, alliance>();
        /// <summary>
        /// Set only after every row of Initialize has been added; GetInstance returns null while it
        /// is false, even if AddInstance has already put rows in.
        /// </summary>
        private static bool _isInited_ = false;
        /// <summary>
        /// Loads all rows once; later calls return at once and ignore their data, so a reload needs
        /// new static state, not a second call.
        /// </summary>
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
            {
                return;
            }
            foreach (string[] objArr in data)
            {
                alliance instance = CreateInstance(objArr);
                string dictKey = instance.GetKeyInDict();
                // Dictionary.Add throws on a repeated key, so two rows with the same
                // alliance_level abort loading part-way, leaving earlier rows stored and
                // _isInited_ still false.
                _dict_.Add(dictKey, instance);
            }
            _isInited_ = true;
        }
        /// <summary>
        /// Reads the sixteen columns in declaration order, objArr[0] through objArr[15]; a row with
        /// fewer cells throws IndexOutOfRangeException.
        /// </summary>
        private static alliance CreateInstance(string[] objArr)
        {
            alliance obj = new alliance();
            obj.alliance_level = CSVParser.GetAsInt(objArr[0]);
            obj.quantity_limit = CSVParser.GetAsInt(objArr[1]);
            obj.rank_1_limit = CSVParser.GetAsInt(objArr[2]);
            obj.rank_2_limit = CSVParser.GetAsInt(objArr[3]);
            obj.rank_3_limit = CSVParser.GetAsInt(objArr[4]);
            obj.rank_4_limit = CSVParser.GetAsInt(objArr[5]);
            obj.rank_5_limit = CSVParser.GetAsInt(objArr[6]);
            obj.need_fund = CSVParser.GetAsInt(objArr[7]);
            obj.need_time = CSVParser.GetAsInt(objArr[8]);
            obj.alliance_gold_summon_time = CSVParser.GetAsInt(objArr[9]);
            obj.gold_summon_time = CSVParser.GetAsInt(objArr[10]);
            obj.disband_time = CSVParser.GetAsInt(objArr[11]);
            obj.contribute_limit = CSVParser.GetAsInt(objArr[12]);
            obj.contribute_obtain_alliance_gold = CSVParser.GetAsInt(objArr[13]);
            obj.flag_count = CSVParser.GetAsInt(objArr[14]);
            obj.territory_score_reward_alliance_gold = CSVParser.GetAsInt(objArr[15]);
            return obj;
        }
        /// <summary>
        /// The same conversion is repeated in HasInstance and GetInstance, so lookups by an int
        /// find what was stored from the parsed row.
        /// </summary>
        private string GetKeyInDict()
        {
            return alliance_level.ToString();
        }
        public delegate bool allianceFilter(alliance obj);
        /// <summary>
        /// Calls the filter on every stored row and keeps those it accepts, in dictionary
        /// enumeration order; an empty table gives an empty list without calling the filter.
        /// </summary>
        public static List<alliance> Find(allianceFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }
            List<alliance> resultList = new List<alliance>();
            foreach (KeyValuePair<string, alliance> item in _dict_)
            {
                if (filter(item.Value))
                {
                    resultList.Add(item.Value);
                }
            }
            return resultList;
        }
        /// <summary>
        /// Looks only at the local dictionary, ignoring both the init flag and any external hook,
        /// so after TransitionToExternalMode it returns false for every level.
        /// </summary>
        public static bool HasInstance(int alliance_level)
        {
            string lookupKey = alliance_level.ToString();
            return _dict_.ContainsKey(lookupKey);
        }
        /// <summary>
        /// A row whose key is already present is not replaced: a warning naming the key is logged
        /// and the existing row stays. If this runs before Initialize, a CSV row with the same key
        /// makes Initialize throw.
        /// </summary>
        public static void AddInstance(alliance obj)
        {
            string keyInDict = obj.GetKeyInDict();
            if (_dict_.ContainsKey(keyInDict))
            {
                Debug.LogWarning("在名为alliance的GDS文件中已经存在: " + keyInDict);
                return;
            }
            _dict_.Add(keyInDict, obj);
        }
        /// <summary>
        /// Three outcomes: null before Initialize; whatever the hook returns once external mode is
        /// set; otherwise the stored row, or an exception naming the missing key.
        /// </summary>
        public static alliance GetInstance(int alliance_level)
        {
            if (!_isInited_)
            {
                return null;
            }
            string lookupKey = alliance_level.ToString();
            if (_externalDataSource_ != null)
            {
                // The as cast turns a hook result of any other type, or null, into a null return
                // rather than an exception.
                return _externalDataSource_(typeof(alliance), lookupKey) as alliance;
            }
            alliance ret = null;
            // A missing key is an error here, not a null result; call HasInstance first when
            // absence is expected.
            if (!_dict_.TryGetValue(lookupKey, out ret))
            {
                throw new Exception("在名为alliance的GDS文件中没有发现key : " + lookupKey);
            }
            return ret;
        }
        /// <summary>
        /// Hands lookups over to an external source. The hook is installed first, then the current
        /// rows are optionally dumped, then the local copy is dropped.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach (var pair in _dict_)
                {
                    keys.Add(pair.Key);
                    objs.Add(pair.Value);
                }
                // keys and objs are parallel lists: the object at each index is the row stored
                // under the key at the same index.
                externalDumper(typeof(alliance), keys, objs);
            }
            // Cleared even when doDump is false, so the rows are lost unless the dumper kept them;
            // GetCount and HasInstance then see an empty table.
            _dict_.Clear();
        }
        /// <summary>
        /// Counts only local rows, so it is 0 after TransitionToExternalMode regardless of what the
        /// hook can serve.
        /// </summary>
        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
    /// <summary>
    /// One row per alliance boss, keyed by its name string; three columns hold lists of small
    /// composed records.
    /// </summary>
    public sealed class alliance_boss
    {
        /// <summary>
        /// One entry of the need list, filled from a struct's fields by position: type, condition,
        /// count.
        /// </summary>
        public class composed_alliance_boss_need
        {
            public int need_type;
            public string need_condition;
            public int need_count;
        }
        public class composed_alliance_boss_cost
        {
            public int cost_type;
            public int cost_count;
        }
        public class composed_victory_rewards
        {
            public int type;
            public string id;
            public int number;
        }
        /// <summary>
        /// Key field, stored interned. GetKeyInDict and the lookups call ToString on it, so a null
        /// name throws NullReferenceException.
        /// </summary>
        public string alliance_boss_name;
        public string alliance_boss_icon;
        public int alliance_boss_display_position;
        public alliance_boss.composed_alliance_boss_need[] alliance_boss_need;
        /// <summary>
        /// Created empty with the object so CreateInstance can append to it; an empty cell simply
        /// leaves it empty.
        /// </summary>
        public List<int> alliance_boss_position = new List<int>();
        public alliance_boss.composed_alliance_boss_cost[] alliance_boss_cost;
        public int alliance_boss_duration_time;
        public alliance_boss.composed_victory_rewards[] victory_rewards;
        private static System.Func<System.Type, string, object> _externalDataSource_;
        private static System.Collections.Generic.Dictionary<string, alliance_boss> _dict_ = new System.Collections.Generic.Dictionary<string, alliance_boss>();
        private static bool _isInited_ = false;
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
            {
                return;
            }
            foreach (string[] objArr in data)
            {
                alliance_boss instance = CreateInstance(objArr);
                string dictKey = instance.GetKeyInDict();
                _dict_.Add(dictKey, instance);
            }
            _isInited_ = true;
        }
        private static alliance_boss CreateInstance(string[] objArr)
        {
            alliance_boss obj = new alliance_boss();
            // Interning makes identical strings across rows share one instance, which keeps
            // repeated names and ids from being stored many times.
            obj.alliance_boss_name = string.Intern(CSVParser.GetAsString(objArr[0]));
            obj.alliance_boss_icon = string.Intern(CSVParser.GetAsString(objArr[1]));
            obj.alliance_boss_display_position = CSVParser.GetAsInt(objArr[2]);
            // The cell is split into one string per struct, and the array is sized to match, so an
            // empty cell yields a zero-length array, not null.
            string[] alliance_boss_needArr = CSVParser.GetAsStructArray(objArr[3]);
            obj.alliance_boss_need = new alliance_boss.composed_alliance_boss_need[alliance_boss_needArr.Length];
            for (int i = 0; i < alliance_boss_needArr.Length; i++)
            {
                alliance_boss.composed_alliance_boss_need composedObj = new alliance_boss.composed_alliance_boss_need();
                // Each struct string is split again into its fields, read by fixed position; a
                // struct with too few fields throws while loading.
                string[] metaArr = CSVParser.GetAsMetaArray(alliance_boss_needArr[i]);
                composedObj.need_type = CSVParser.GetAsInt(metaArr[0]);
                composedObj.need_condition = string.Intern(CSVParser.GetAsString(metaArr[1]));
                composedObj.need_count = CSVParser.GetAsInt(metaArr[2]);
                obj.alliance_boss_need[i] = composedObj;
            }
            string[] alliance_boss_costArr = CSVParser.GetAsStructArray(objArr[4]);
            obj.alliance_boss_cost = new alliance_boss.composed_alliance_boss_cost[alliance_boss_costArr.Length];
            for (int i = 0; i < alliance_boss_costArr.Length; i++)
            {
                alliance_boss.composed_alliance_boss_cost composedObj = new alliance_boss.composed_alliance_boss_cost();
                string[] metaArr = CSVParser.GetAsMetaArray(alliance_boss_costArr[i]);
                composedObj.cost_type = CSVParser.GetAsInt(metaArr[0]);
                composedObj.cost_count = CSVParser.GetAsInt(metaArr[1]);
                obj.alliance_boss_cost[i] = composedObj;
            }
            // Column 5 holds the positions, read after the cost column (4) although the field is
            // declared before it; columns follow the reads here, not field order.
            string[] alliance_boss_positionArr = CSVParser.GetAsMetaArray(objArr[5]);
            foreach (string item in alliance_boss_positionArr)
            {
                // A flat list of ints taken straight from GetAsMetaArray, with no struct level in
                // between, unlike the need, cost and reward columns.
                obj.alliance_boss_position.Add(CSVParser.GetAsInt(item));
            }
            obj.alliance_boss_duration_time = CSVParser.GetAsInt(objArr[6]);
            // Reward structs use the same three-field layout (type, id, number) as
            // alliance_boss_rank_reward.composed_rewards, but they are a separate nested type.
            string[] victory_rewardsArr = CSVParser.GetAsStructArray(objArr[7]);
            obj.victory_rewards = new alliance_boss.composed_victory_rewards[victory_rewardsArr.Length];
            for (int i = 0; i < victory_rewardsArr.Length; i++)
            {
                alliance_boss.composed_victory_rewards composedObj = new alliance_boss.composed_victory_rewards();
                string[] metaArr = CSVParser.GetAsMetaArray(victory_rewardsArr[i]);
                composedObj.type = CSVParser.GetAsInt(metaArr[0]);
                composedObj.id = string.Intern(CSVParser.GetAsString(metaArr[1]));
                composedObj.number = CSVParser.GetAsInt(metaArr[2]);
                obj.victory_rewards[i] = composedObj;
            }
            return obj;
        }
        private string GetKeyInDict()
        {
            // The interned name itself is the key, so keys match names exactly, case included.
            return alliance_boss_name.ToString();
        }
        public delegate bool alliance_bossFilter(alliance_boss obj);
        public static List<alliance_boss> Find(alliance_bossFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }
            List<alliance_boss> resultList = new List<alliance_boss>();
            foreach (KeyValuePair<string, alliance_boss> item in _dict_)
            {
                if (filter(item.Value))
                {
                    resultList.Add(item.Value);
                }
            }
            return resultList;
        }
        /// <summary>
        /// Like every HasInstance here, it checks only the local dictionary; a null name throws
        /// before the check.
        /// </summary>
        public static bool HasInstance(string alliance_boss_name)
        {
            string lookupKey = alliance_boss_name.ToString();
            return _dict_.ContainsKey(lookupKey);
        }
        public static void AddInstance(alliance_boss obj)
        {
            string keyInDict = obj.GetKeyInDict();
            if (_dict_.ContainsKey(keyInDict))
            {
                Debug.LogWarning("在名为alliance_boss的GDS文件中已经存在: " + keyInDict);
                return;
            }
            _dict_.Add(keyInDict, obj);
        }
        /// <summary>
        /// Returns null before Initialize; after that, the hook result in external mode or the
        /// stored row, throwing when the name is absent.
        /// </summary>
        public static alliance_boss GetInstance(string alliance_boss_name)
        {
            if (!_isInited_)
            {
                return null;
            }
            string lookupKey = alliance_boss_name.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(alliance_boss), lookupKey) as alliance_boss;
            }
            alliance_boss ret = null;
            if (!_dict_.TryGetValue(lookupKey, out ret))
            {
                throw new Exception("在名为alliance_boss的GDS文件中没有发现key : " + lookupKey);
            }
            return ret;
        }
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach (var pair in _dict_)
                {
                    keys.Add(pair.Key);
                    objs.Add(pair.Value);
                }
                externalDumper(typeof(alliance_boss), keys, objs);
            }
            _dict_.Clear();
        }
        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
    /// <summary>
    /// Boss combat setup keyed by monster_id: squads, positions, drop values and a single recovery
    /// record.
    /// </summary>
    public sealed class alliance_boss_configuration
    {
        /// <summary>
        /// One squad member: general name and level, troop name and quantity, in that field order.
        /// </summary>
        public class composed_squad
        {
            public string general_name;
            public int general_level;
            public string pvetroop_name;
            public int pvetroop_quantity;
        }
        public class composed_alliance_boss_recovery
        {
            public int recovery_time;
            public int recovery_percentage;
        }
        /// <summary>
        /// Key field; GetKeyInDict stores it as its decimal string, e.g. 12 becomes "12".
        /// </summary>
        public int monster_id;
        public alliance_boss_configuration.composed_squad[] squad;
        public List<int> positions = new List<int>();
        public int drop_boss;
        public int drop_time_1;
        public int drop_time_2_5;
        public int drop_time_6;
        /// <summary>
        /// A single composed object, not an array, built from one struct in column 7.
        /// </summary>
        public alliance_boss_configuration.composed_alliance_boss_recovery alliance_boss_recovery;
        private static System.Func<System.Type, string, object> _externalDataSource_;
        private static System.Collections.Generic.Dictionary<string, alliance_boss_configuration> _dict_ = new System.Collections.Generic.Dictionary<string, alliance_boss_configuration>();
        private static bool _isInited_ = false;
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
            {
                return;
            }
            foreach (string[] objArr in data)
            {
                alliance_boss_configuration instance = CreateInstance(objArr);
                string dictKey = instance.GetKeyInDict();
                _dict_.Add(dictKey, instance);
            }
            _isInited_ = true;
        }
        private static alliance_boss_configuration CreateInstance(string[] objArr)
        {
            alliance_boss_configuration obj = new alliance_boss_configuration();
            obj.monster_id = CSVParser.GetAsInt(objArr[0]);
            // Column 1 holds the squads; each struct must carry at least four fields or loading
            // fails.
            string[] squadArr = CSVParser.GetAsStructArray(objArr[1]);
            obj.squad = new alliance_boss_configuration.composed_squad[squadArr.Length];
            for (int i = 0; i < squadArr.Length; i++)
            {
                alliance_boss_configuration.composed_squad composedObj = new alliance_boss_configuration.composed_squad();
                string[] metaArr = CSVParser.GetAsMetaArray(squadArr[i]);
                composedObj.general_name = string.Intern(CSVParser.GetAsString(metaArr[0]));
                composedObj.general_level = CSVParser.GetAsInt(metaArr[1]);
                composedObj.pvetroop_name = string.Intern(CSVParser.GetAsString(metaArr[2]));
                composedObj.pvetroop_quantity = CSVParser.GetAsInt(metaArr[3]);
                obj.squad[i] = composedObj;
            }
            // Column 2 is a flat list of ints, appended to the pre-created positions list.
            string[] positionsArr = CSVParser.GetAsMetaArray(objArr[2]);
            foreach (string item in positionsArr)
            {
                obj.positions.Add(CSVParser.GetAsInt(item));
            }
            obj.drop_boss = CSVParser.GetAsInt(objArr[3]);
            obj.drop_time_1 = CSVParser.GetAsInt(objArr[4]);
            obj.drop_time_2_5 = CSVParser.GetAsInt(objArr[5]);
            obj.drop_time_6 = CSVParser.GetAsInt(objArr[6]);
            // GetAsStructData reads one struct rather than an array of them, so exactly the first
            // two fields become recovery time and percentage.
            string[] alliance_boss_recovery_data = CSVParser.GetAsStructData(objArr[7]);
            // A new recovery object is made for every row, so rows never share one.
            obj.alliance_boss_recovery = new alliance_boss_configuration.composed_alliance_boss_recovery();
            obj.alliance_boss_recovery.recovery_time = CSVParser.GetAsInt(alliance_boss_recovery_data[0]);
            obj.alliance_boss_recovery.recovery_percentage = CSVParser.GetAsInt(alliance_boss_recovery_data[1]);
            return obj;
        }
        private string GetKeyInDict()
        {
            return monster_id.ToString();
        }
        public delegate bool alliance_boss_configurationFilter(alliance_boss_configuration obj);
        public static List<alliance_boss_configuration> Find(alliance_boss_configurationFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }
            List<alliance_boss_configuration> resultList = new List<alliance_boss_configuration>();
            foreach (KeyValuePair<string, alliance_boss_configuration> item in _dict_)
            {
                if (filter(item.Value))
                {
                    resultList.Add(item.Value);
                }
            }
            return resultList;
        }
        public static bool HasInstance(int monster_id)
        {
            string lookupKey = monster_id.ToString();
            return _dict_.ContainsKey(lookupKey);
        }
        public static void AddInstance(alliance_boss_configuration obj)
        {
            string keyInDict = obj.GetKeyInDict();
            if (_dict_.ContainsKey(keyInDict))
            {
                Debug.LogWarning("在名为alliance_boss_configuration的GDS文件中已经存在: " + keyInDict);
                return;
            }
            _dict_.Add(keyInDict, obj);
        }
        /// <summary>
        /// Same three outcomes as the other tables: null before Initialize, the hook's answer in
        /// external mode, or the stored row, throwing for an unknown id.
        /// </summary>
        public static alliance_boss_configuration GetInstance(int monster_id)
        {
            if (!_isInited_)
            {
                return null;
            }
            string lookupKey = monster_id.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(alliance_boss_configuration), lookupKey) as alliance_boss_configuration;
            }
            alliance_boss_configuration ret = null;
            if (!_dict_.TryGetValue(lookupKey, out ret))
            {
                throw new Exception("在名为alliance_boss_configuration的GDS文件中没有发现key : " + lookupKey);
            }
            return ret;
        }
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach (var pair in _dict_)
                {
                    keys.Add(pair.Key);
                    objs.Add(pair.Value);
                }
                externalDumper(typeof(alliance_boss_configuration), keys, objs);
            }
            _dict_.Clear();
        }
        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
    /// <summary>
    /// Rank reward rows, keyed by the pair of reward_id and reward_for_boss rather than by a single
    /// field.
    /// </summary>
    public sealed class alliance_boss_rank_reward
    {
        public class composed_rewards
        {
            public int type;
            public string id;
            public int number;
        }
        /// <summary>
        /// First half of the composite key; the same reward_id may appear with different
        /// reward_for_boss values.
        /// </summary>
        public int reward_id;
        /// <summary>
        /// Second half of the composite key, stored interned.
        /// </summary>
        public string reward_for_boss;
        public int start_rank;
        public int end_rank;
        public alliance_boss_rank_reward.composed_rewards[] rewards;
        private static System.Func<System.Type, string, object> _externalDataSource_;
        private static System.Collections.Generic.Dictionary<string, alliance_boss_rank_reward> _dict_ = new System.Collections.Generic.Dictionary<string, alliance_boss_rank_reward>();
        private static bool _isInited_ = false;
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_)
            {
                return;
            }
            foreach (string[] objArr in data)
            {
                alliance_boss_rank_reward instance = CreateInstance(objArr);
                string dictKey = instance.GetKeyInDict();
                _dict_.Add(dictKey, instance);
            }
            _isInited_ = true;
        }
        private static alliance_boss_rank_reward CreateInstance(string[] objArr)
        {
            alliance_boss_rank_reward obj = new alliance_boss_rank_reward();
            obj.reward_id = CSVParser.GetAsInt(objArr[0]);
            obj.reward_for_boss = string.Intern(CSVParser.GetAsString(objArr[1]));
            obj.start_rank = CSVParser.GetAsInt(objArr[2]);
            obj.end_rank = CSVParser.GetAsInt(objArr[3]);
            // Column 4 holds the reward structs; each becomes a composed_rewards object with type,
            // id and number.
            string[] rewardsArr = CSVParser.GetAsStructArray(objArr[4]);
            obj.rewards = new alliance_boss_rank_reward.composed_rewards[rewardsArr.Length];
            for (int i = 0; i < rewardsArr.Length; i++)
            {
                alliance_boss_rank_reward.composed_rewards composedObj = new alliance_boss_rank_reward.composed_rewards();
                string[] metaArr = CSVParser.GetAsMetaArray(rewardsArr[i]);
                composedObj.type = CSVParser.GetAsInt(metaArr[0]);
                composedObj.id = string.Intern(CSVParser.GetAsString(metaArr[1]));
                composedObj.number = CSVParser.GetAsInt(metaArr[2]);
                obj.rewards[i] = composedObj;
            }
            return obj;
        }
        private string GetKeyInDict()
        {
            // Joins both key fields with a caret, e.g. reward_id 2 with reward_for_boss "bossA"
            // gives "2^bossA"; a null reward_for_boss throws here.
            return reward_id.ToString() + "^" + reward_for_boss.ToString();
        }
        public delegate bool alliance_boss_rank_rewardFilter(alliance_boss_rank_reward obj);
        public static List<alliance_boss_rank_reward> Find(alliance_boss_rank_rewardFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }
            List<alliance_boss_rank_reward> resultList = new List<alliance_boss_rank_reward>();
            foreach (KeyValuePair<string, alliance_boss_rank_reward> item in _dict_)
            {
                if (filter(item.Value))
                {
                    resultList.Add(item.Value);
                }
            }
            return resultList;
        }
        /// <summary>
        /// Builds the key with the same caret format as GetKeyInDict, so both parts must match
        /// exactly for a hit.
        /// </summary>
        public static bool HasInstance(int reward_id, string reward_for_boss)
        {
            string lookupKey = reward_id.ToString() + "^" + reward_for_boss.ToString();
            return _dict_.ContainsKey(lookupKey);
        }
        public static void AddInstance(alliance_boss_rank_reward obj)
        {
            string keyInDict = obj.GetKeyInDict();
            if (_dict_.ContainsKey(keyInDict))
            {
                Debug.LogWarning("在名为alliance_boss_rank_reward的GDS文件中已经存在: " + keyInDict);
                return;
            }
            _dict_.Add(keyInDict, obj);
        }
        /// <summary>
        /// Both parts are needed for a lookup, and no method here lists rows by boss name alone
        /// other than Find with a filter.
        /// </summary>
        public static alliance_boss_rank_reward GetInstance(int reward_id, string reward_for_boss)
        {
            if (!_isInited_)
            {
                return null;
            }
            // The built key is passed to the hook in external mode too, so the hook must accept
            // the caret-joined form.
            string lookupKey = reward_id.ToString() + "^" + reward_for_boss.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(alliance_boss_rank_reward), lookupKey) as alliance_boss_rank_reward;
            }
            alliance_boss_rank_reward ret = null;
            if (!_dict_.TryGetValue(lookupKey, out ret))
            {
                throw new Exception("在名为alliance_boss_rank_reward的GDS文件中没有发现key : " + lookupKey);
            }
            return ret;
        }
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> keys = new List<string>();
                List<object> objs = new List<object>();
                foreach (var pair in _dict_)
                {
                    keys.Add(pair.Key);
                    objs.Add(pair.Value);
                }
                externalDumper(typeof(alliance_boss_rank_reward), keys, objs);
            }
            // After this clear, Find over this table returns an empty list, since Find reads only
            // the local dictionary.
            _dict_.Clear();
        }
        public static int GetCount()
        {
            return _dict_.Count;
        }
    }
}
