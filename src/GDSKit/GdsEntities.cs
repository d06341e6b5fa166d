/*
 * Holds eight lookup tables of game data. Each table class turns rows of strings into typed
 * objects and keeps them in its own static dictionary, keyed by the first column's integer written
 * as decimal text. Initialize loads rows once and sets a flag; until then GetInstance returns
 * null, and afterwards it returns the matching row or throws when the key is absent. AddInstance
 * inserts single rows and warns instead of overwriting a duplicate. TransitionToExternalMode
 * stores a lookup delegate, can hand every row to a dumper, then empties the dictionary, so later
 * GetInstance calls go through the delegate. No state is shared between the classes, so each table
 * must be initialized and switched separately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit
{
    /// <summary>
    /// Row type for a table keyed by secondary_transportfield_lv. It has two int columns: column 0
    /// is the key and column 1 is gather_per_rate.
    /// </summary>
    public sealed class building_secondary_transportfield
    {
        public int secondary_transportfield_lv;
        public int gather_per_rate;
        /// <summary>
        /// When non-null, GetInstance sends every lookup to this delegate instead of _dict_. Only
        /// TransitionToExternalMode sets it, and because it is static it applies to every caller of
        /// this table.
        /// </summary>
        private static Func<Type, string, object> _externalDataSource_;
        /// <summary>
        /// Maps the key column as decimal text to its row; level 5 is stored under "5". Initialize
        /// and AddInstance fill it, and TransitionToExternalMode empties it.
        /// </summary>
        private static Dictionary<string, building_secondary_transportfield> _dict_ = new Dictionary<string, building_secondary_transportfield>();
        /// <summary>
        /// Initialize and GetInstance both read this gate. Nothing in this class sets it back to
        /// false, so once a load succeeds, later Initialize calls are ignored even after the
        /// dictionary has been cleared.
        /// </summary>
        private static bool _isInited_ = false;

        /// <summary>
        /// Builds one object per row, in list order. Dictionary.Add throws ArgumentException on a
        /// repeated key, so two rows with the same level stop the load partway: earlier rows stay
        /// stored and the flag stays false. A key already placed by AddInstance collides the same
        /// way.
        /// </summary>
        public static void Initialize(List<string[]> data)
        {
            // Returns at once on every call after a successful load, so only the first data set is
            // ever read.
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                building_secondary_transportfield obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            // Set only after every row has been added, so a load that threw leaves GetInstance
            // returning null.
            _isInited_ = true;
        }

        /// <summary>
        /// Reads cells by fixed position, so each row needs at least two entries; a shorter array
        /// throws IndexOutOfRangeException. Turning each cell into a number is left to CSVParser.
        /// </summary>
        private static building_secondary_transportfield CreateInstance(string[] objArr)
        {
            building_secondary_transportfield obj = new building_secondary_transportfield();
            obj.secondary_transportfield_lv = CSVParser.GetAsInt(objArr[0]);
            obj.gather_per_rate = CSVParser.GetAsInt(objArr[1]);
            return obj;
        }

        /// <summary>
        /// Builds the dictionary key from the level. HasInstance and GetInstance convert their int
        /// argument with the same ToString, so a key stored from a row matches a later lookup by
        /// that number.
        /// </summary>
        private string GetKeyInDict()
        {
            return this.secondary_transportfield_lv.ToString();
        }

        /// <summary>
        /// Predicate that Find calls once for each stored row; returning true keeps that row.
        /// </summary>
        public delegate bool building_secondary_transportfieldFilter(building_secondary_transportfield obj);

        /// <summary>
        /// Walks all locally stored rows and returns a new list of those the filter accepts. With
        /// an empty dictionary or no match, the result is an empty list, not null. The order
        /// follows the dictionary's enumeration, not the order of the source data.
        /// </summary>
        public static List<building_secondary_transportfield> Find(building_secondary_transportfieldFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<building_secondary_transportfield> list = new List<building_secondary_transportfield>();
            foreach (KeyValuePair<string, building_secondary_transportfield> kt in building_secondary_transportfield._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        /// <summary>
        /// Looks only at the local dictionary and reads neither the init flag nor the external
        /// delegate. For example, after AddInstance of level 3 with no Initialize, HasInstance(3)
        /// is true while GetInstance(3) still returns null.
        /// </summary>
        public static bool HasInstance(int secondary_transportfield_lv)
        {
            string key = secondary_transportfield_lv.ToString();
            return building_secondary_transportfield._dict_.ContainsKey(key);
        }

        /// <summary>
        /// Inserts one row at run time, before or after Initialize. If the key is already present,
        /// it logs a Unity warning and keeps the existing row instead of replacing it.
        /// </summary>
        public static void AddInstance(building_secondary_transportfield obj)
        {
            string key = obj.GetKeyInDict();
            if (building_secondary_transportfield._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为building_secondary_transportfield的GDS文件中已经存在: " + key);
                return;
            }

            building_secondary_transportfield._dict_.Add(key, obj);
        }


        /// <summary>
        /// Resolves in three steps. If the table is not initialized, it returns null. If a delegate
        /// is set, it returns the delegate's result cast with as, which becomes null when the
        /// delegate returns another type. Otherwise it looks up the dictionary and throws a plain
        /// Exception naming the key when the key is absent. Example: with levels 1 and 2 loaded,
        /// GetInstance(2) returns the row whose secondary_transportfield_lv is 2.
        /// </summary>
        public static building_secondary_transportfield GetInstance(int secondary_transportfield_lv)
        {
            // This check runs first, so rows added only through AddInstance cannot be reached here
            // until Initialize has completed.
            if (building_secondary_transportfield._isInited_ == false) return null;
            string key = secondary_transportfield_lv.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(building_secondary_transportfield), key) as building_secondary_transportfield;
            }

            building_secondary_transportfield obj = null;
            if (!building_secondary_transportfield._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为building_secondary_transportfield的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// Switches the table to delegate lookups. The hook is stored first. With doDump true, the
        /// dumper receives the type plus two parallel lists, where idList[i] is the key of
        /// objList[i]. Last, the dictionary is cleared, so Find, HasInstance and GetCount no longer
        /// see any rows.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, building_secondary_transportfield> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                // Runs synchronously before Clear, so the dumper sees every row. If it throws, the
                // exception leaves this method with the hook already installed and the dictionary
                // still filled.
                externalDumper(typeof(building_secondary_transportfield), idList, objList);
            }
            // Runs whether or not a dump happened, so with doDump false the loaded rows are
            // dropped without being handed anywhere.
            building_secondary_transportfield._dict_.Clear();
        }

        /// <summary>
        /// Counts only rows held locally, from both Initialize and AddInstance. It returns zero
        /// after TransitionToExternalMode, even though GetInstance may still resolve keys through
        /// the delegate.
        /// </summary>
        public static int GetCount()
        {
            return building_secondary_transportfield._dict_.Count;
        }
    }

    /// <summary>
    /// Row type keyed by secondary_turret_lv in column 0, followed by four int columns at indexes 1
    /// to 4 in declaration order. It uses the same load, lookup and external-mode flow as the first
    /// table.
    /// </summary>
    public sealed class building_secondary_turret
    {
        public int secondary_turret_lv;
        public int wall_health;
        public int increase_tower_range;
        public int descrease_tower_attack_speed;
        public int increase_tower_attack;
        private static Func<Type, string, object> _externalDataSource_;
        /// <summary>
        /// Separate from every other table's dictionary, so the same number can be a key here and
        /// in another table without conflict.
        /// </summary>
        private static Dictionary<string, building_secondary_turret> _dict_ = new Dictionary<string, building_secondary_turret>();
        /// <summary>
        /// Independent of the other tables' flags: initializing another table does not let
        /// GetInstance on this one return rows.
        /// </summary>
        private static bool _isInited_ = false;

        /// <summary>
        /// Same once-only load. A repeated secondary_turret_lv among the rows throws from
        /// Dictionary.Add and leaves the table uninitialized.
        /// </summary>
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                building_secondary_turret obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Needs five cells per row: wall_health is column 1, increase_tower_range 2,
        /// descrease_tower_attack_speed 3 and increase_tower_attack 4. Nothing here checks which
        /// column holds what, so swapped columns in the data land in the wrong fields.
        /// </summary>
        private static building_secondary_turret CreateInstance(string[] objArr)
        {
            building_secondary_turret obj = new building_secondary_turret();
            obj.secondary_turret_lv = CSVParser.GetAsInt(objArr[0]);
            obj.wall_health = CSVParser.GetAsInt(objArr[1]);
            obj.increase_tower_range = CSVParser.GetAsInt(objArr[2]);
            obj.descrease_tower_attack_speed = CSVParser.GetAsInt(objArr[3]);
            obj.increase_tower_attack = CSVParser.GetAsInt(objArr[4]);
            return obj;
        }

        private string GetKeyInDict()
        {
            return this.secondary_turret_lv.ToString();
        }

        public delegate bool building_secondary_turretFilter(building_secondary_turret obj);

        /// <summary>
        /// A null filter fails with NullReferenceException only once there is a row to test; with
        /// an empty table the call returns an empty list.
        /// </summary>
        public static List<building_secondary_turret> Find(building_secondary_turretFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<building_secondary_turret> list = new List<building_secondary_turret>();
            foreach (KeyValuePair<string, building_secondary_turret> kt in building_secondary_turret._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        public static bool HasInstance(int secondary_turret_lv)
        {
            string key = secondary_turret_lv.ToString();
            return building_secondary_turret._dict_.ContainsKey(key);
        }

        /// <summary>
        /// Does not set _isInited_, so a table filled only through this method still makes
        /// GetInstance return null.
        /// </summary>
        public static void AddInstance(building_secondary_turret obj)
        {
            string key = obj.GetKeyInDict();
            if (building_secondary_turret._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为building_secondary_turret的GDS文件中已经存在: " + key);
                return;
            }

            building_secondary_turret._dict_.Add(key, obj);
        }


        /// <summary>
        /// Example: with levels 1 to 3 loaded, GetInstance(4) throws with key "4" in the message. A
        /// call before Initialize returns null instead, so callers must handle both outcomes.
        /// </summary>
        public static building_secondary_turret GetInstance(int secondary_turret_lv)
        {
            if (building_secondary_turret._isInited_ == false) return null;
            string key = secondary_turret_lv.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(building_secondary_turret), key) as building_secondary_turret;
            }

            building_secondary_turret obj = null;
            if (!building_secondary_turret._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为building_secondary_turret的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// After this call, lookups depend entirely on externalHook, because the local rows are
        /// gone and the init flag stays true.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, building_secondary_turret> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                externalDumper(typeof(building_secondary_turret), idList, objList);
            }
            building_secondary_turret._dict_.Clear();
        }

        public static int GetCount()
        {
            return building_secondary_turret._dict_.Count;
        }
    }

    /// <summary>
    /// Row type keyed by sentry_level in column 0, with spy_level, warning_level and
    /// mass_warning_level read as ints from columns 1 to 3.
    /// </summary>
    public sealed class building_sentry
    {
        public int sentry_level;
        public int spy_level;
        public int warning_level;
        public int mass_warning_level;
        private static Func<Type, string, object> _externalDataSource_;
        private static Dictionary<string, building_sentry> _dict_ = new Dictionary<string, building_sentry>();
        /// <summary>
        /// Because this stays true after the dictionary is cleared, Initialize cannot reload this
        /// table once external mode has been entered.
        /// </summary>
        private static bool _isInited_ = false;

        public static void Initialize(List<string[]> data)
        {
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                building_sentry obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Needs at least four cells per row; any cells beyond index 3 are ignored.
        /// </summary>
        private static building_sentry CreateInstance(string[] objArr)
        {
            building_sentry obj = new building_sentry();
            obj.sentry_level = CSVParser.GetAsInt(objArr[0]);
            obj.spy_level = CSVParser.GetAsInt(objArr[1]);
            obj.warning_level = CSVParser.GetAsInt(objArr[2]);
            obj.mass_warning_level = CSVParser.GetAsInt(objArr[3]);
            return obj;
        }

        private string GetKeyInDict()
        {
            return this.sentry_level.ToString();
        }

        public delegate bool building_sentryFilter(building_sentry obj);

        public static List<building_sentry> Find(building_sentryFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<building_sentry> list = new List<building_sentry>();
            // Enumerates the live dictionary, so a filter that calls AddInstance on this table
            // during the scan changes the collection mid-enumeration, and the enumerator throws
            // InvalidOperationException.
            foreach (KeyValuePair<string, building_sentry> kt in building_sentry._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        public static bool HasInstance(int sentry_level)
        {
            string key = sentry_level.ToString();
            return building_sentry._dict_.ContainsKey(key);
        }

        /// <summary>
        /// Duplicate handling differs from Initialize: here a repeated key only logs a warning,
        /// while during Initialize it throws.
        /// </summary>
        public static void AddInstance(building_sentry obj)
        {
            string key = obj.GetKeyInDict();
            if (building_sentry._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为building_sentry的GDS文件中已经存在: " + key);
                return;
            }

            building_sentry._dict_.Add(key, obj);
        }


        /// <summary>
        /// The int argument becomes the key text, so GetInstance(7) looks up "7", matching a row
        /// whose sentry_level column was 7.
        /// </summary>
        public static building_sentry GetInstance(int sentry_level)
        {
            if (building_sentry._isInited_ == false) return null;
            string key = sentry_level.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(building_sentry), key) as building_sentry;
            }

            building_sentry obj = null;
            if (!building_sentry._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为building_sentry的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// If externalHook is null, the table drops its rows but GetInstance still takes the
        /// dictionary path and throws for every key, since the dictionary is now empty.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, building_sentry> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                externalDumper(typeof(building_sentry), idList, objList);
            }
            building_sentry._dict_.Clear();
        }

        /// <summary>
        /// Before Initialize, this can already be non-zero if AddInstance was used.
        /// </summary>
        public static int GetCount()
        {
            return building_sentry._dict_.Count;
        }
    }

    /// <summary>
    /// Row type keyed by storehouse_lv in column 0. Columns 1 to 3 fill the own_* limits for food,
    /// wood and silver in that order, and columns 4 to 6 fill the protect_* limits in the same
    /// resource order.
    /// </summary>
    public sealed class building_storehouse
    {
        public int storehouse_lv;
        public int own_foodlimit;
        public int own_woodlimit;
        public int own_silverlimit;
        public int protect_foodlimit;
        public int protect_woodlimit;
        public int protect_silverlimit;
        private static Func<Type, string, object> _externalDataSource_;
        private static Dictionary<string, building_storehouse> _dict_ = new Dictionary<string, building_storehouse>();
        private static bool _isInited_ = false;

        public static void Initialize(List<string[]> data)
        {
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                building_storehouse obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Needs seven cells per row. The own and protect groups are read as two consecutive
        /// blocks, not interleaved per resource, so the data must list all three own limits before
        /// any protect limit.
        /// </summary>
        private static building_storehouse CreateInstance(string[] objArr)
        {
            building_storehouse obj = new building_storehouse();
            obj.storehouse_lv = CSVParser.GetAsInt(objArr[0]);
            obj.own_foodlimit = CSVParser.GetAsInt(objArr[1]);
            obj.own_woodlimit = CSVParser.GetAsInt(objArr[2]);
            obj.own_silverlimit = CSVParser.GetAsInt(objArr[3]);
            obj.protect_foodlimit = CSVParser.GetAsInt(objArr[4]);
            obj.protect_woodlimit = CSVParser.GetAsInt(objArr[5]);
            obj.protect_silverlimit = CSVParser.GetAsInt(objArr[6]);
            return obj;
        }

        private string GetKeyInDict()
        {
            return this.storehouse_lv.ToString();
        }

        public delegate bool building_storehouseFilter(building_storehouse obj);

        /// <summary>
        /// Returns references to the stored objects, not copies, so a caller that changes a field
        /// through the result changes what later GetInstance calls return.
        /// </summary>
        public static List<building_storehouse> Find(building_storehouseFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<building_storehouse> list = new List<building_storehouse>();
            foreach (KeyValuePair<string, building_storehouse> kt in building_storehouse._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        public static bool HasInstance(int storehouse_lv)
        {
            string key = storehouse_lv.ToString();
            return building_storehouse._dict_.ContainsKey(key);
        }

        /// <summary>
        /// The key comes from obj.storehouse_lv, so the field must be set before calling; a fresh
        /// object with default fields is stored under "0".
        /// </summary>
        public static void AddInstance(building_storehouse obj)
        {
            string key = obj.GetKeyInDict();
            if (building_storehouse._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为building_storehouse的GDS文件中已经存在: " + key);
                return;
            }

            building_storehouse._dict_.Add(key, obj);
        }


        /// <summary>
        /// Example: after Initialize with storehouse levels 1 and 2, GetInstance(2) returns the row
        /// whose protect limits came from columns 4 to 6 of that level's data.
        /// </summary>
        public static building_storehouse GetInstance(int storehouse_lv)
        {
            if (building_storehouse._isInited_ == false) return null;
            string key = storehouse_lv.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(building_storehouse), key) as building_storehouse;
            }

            building_storehouse obj = null;
            if (!building_storehouse._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为building_storehouse的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// The dumper receives the same objects that were in the dictionary, so clearing the
        /// dictionary afterwards does not remove them from the dumper's lists.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, building_storehouse> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                externalDumper(typeof(building_storehouse), idList, objList);
            }
            building_storehouse._dict_.Clear();
        }

        public static int GetCount()
        {
            return building_storehouse._dict_.Count;
        }
    }

    /// <summary>
    /// Row type keyed by wall_lv in column 0. It mixes types: columns 1 to 5 and 9 are ints, and
    /// tower_hit, tower_dodge and tower_crit in columns 6 to 8 are floats.
    /// </summary>
    public sealed class building_wall
    {
        public int wall_lv;
        public int wall_health;
        public int tower_range;
        public int tower_attack_speed;
        public int tower_attack;
        public int archer_counts;
        public float tower_hit;
        public float tower_dodge;
        public float tower_crit;
        public int tower_impale;
        private static Func<Type, string, object> _externalDataSource_;
        private static Dictionary<string, building_wall> _dict_ = new Dictionary<string, building_wall>();
        private static bool _isInited_ = false;

        public static void Initialize(List<string[]> data)
        {
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                building_wall obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Needs ten cells per row. Columns 6 to 8 go through GetAsFloat, while tower_impale in
        /// column 9 goes back to GetAsInt, so a fractional value there is handled by the int
        /// conversion, not kept as a float.
        /// </summary>
        private static building_wall CreateInstance(string[] objArr)
        {
            building_wall obj = new building_wall();
            obj.wall_lv = CSVParser.GetAsInt(objArr[0]);
            obj.wall_health = CSVParser.GetAsInt(objArr[1]);
            obj.tower_range = CSVParser.GetAsInt(objArr[2]);
            obj.tower_attack_speed = CSVParser.GetAsInt(objArr[3]);
            obj.tower_attack = CSVParser.GetAsInt(objArr[4]);
            obj.archer_counts = CSVParser.GetAsInt(objArr[5]);
            obj.tower_hit = CSVParser.GetAsFloat(objArr[6]);
            obj.tower_dodge = CSVParser.GetAsFloat(objArr[7]);
            obj.tower_crit = CSVParser.GetAsFloat(objArr[8]);
            obj.tower_impale = CSVParser.GetAsInt(objArr[9]);
            return obj;
        }

        private string GetKeyInDict()
        {
            return this.wall_lv.ToString();
        }

        public delegate bool building_wallFilter(building_wall obj);

        /// <summary>
        /// Example filter: w =&gt; w.tower_crit &gt; 0f keeps every wall row whose crit column
        /// parsed to a positive float.
        /// </summary>
        public static List<building_wall> Find(building_wallFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<building_wall> list = new List<building_wall>();
            foreach (KeyValuePair<string, building_wall> kt in building_wall._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        public static bool HasInstance(int wall_lv)
        {
            string key = wall_lv.ToString();
            return building_wall._dict_.ContainsKey(key);
        }

        /// <summary>
        /// On a duplicate wall_lv, the first stored row wins and the new object is discarded after
        /// the warning.
        /// </summary>
        public static void AddInstance(building_wall obj)
        {
            string key = obj.GetKeyInDict();
            if (building_wall._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为building_wall的GDS文件中已经存在: " + key);
                return;
            }

            building_wall._dict_.Add(key, obj);
        }


        /// <summary>
        /// The external delegate receives the key as text, not as the int, so the hook must use the
        /// same decimal form ("10" for level 10).
        /// </summary>
        public static building_wall GetInstance(int wall_lv)
        {
            if (building_wall._isInited_ == false) return null;
            string key = wall_lv.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(building_wall), key) as building_wall;
            }

            building_wall obj = null;
            if (!building_wall._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为building_wall的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// The type passed to the hook and the dumper is building_wall, which lets one shared
        /// handler tell the tables apart.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, building_wall> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                externalDumper(typeof(building_wall), idList, objList);
            }
            building_wall._dict_.Clear();
        }

        public static int GetCount()
        {
            return building_wall._dict_.Count;
        }
    }

    /// <summary>
    /// Row type keyed by buy_attack_super_pve_times_id in column 0, with need_gold as an int in
    /// column 1.
    /// </summary>
    public sealed class buy_attack_super_pve_times
    {
        public int buy_attack_super_pve_times_id;
        public int need_gold;
        private static Func<Type, string, object> _externalDataSource_;
        private static Dictionary<string, buy_attack_super_pve_times> _dict_ = new Dictionary<string, buy_attack_super_pve_times>();
        private static bool _isInited_ = false;

        /// <summary>
        /// Loads once. The id column must be unique across rows, or Dictionary.Add throws and the
        /// table stays uninitialized.
        /// </summary>
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                buy_attack_super_pve_times obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            _isInited_ = true;
        }

        private static buy_attack_super_pve_times CreateInstance(string[] objArr)
        {
            buy_attack_super_pve_times obj = new buy_attack_super_pve_times();
            obj.buy_attack_super_pve_times_id = CSVParser.GetAsInt(objArr[0]);
            obj.need_gold = CSVParser.GetAsInt(objArr[1]);
            return obj;
        }

        private string GetKeyInDict()
        {
            return this.buy_attack_super_pve_times_id.ToString();
        }

        public delegate bool buy_attack_super_pve_timesFilter(buy_attack_super_pve_times obj);

        /// <summary>
        /// Finding a row by need_gold instead of by id needs this full scan, because the dictionary
        /// is indexed by id alone.
        /// </summary>
        public static List<buy_attack_super_pve_times> Find(buy_attack_super_pve_timesFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<buy_attack_super_pve_times> list = new List<buy_attack_super_pve_times>();
            foreach (KeyValuePair<string, buy_attack_super_pve_times> kt in buy_attack_super_pve_times._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        public static bool HasInstance(int buy_attack_super_pve_times_id)
        {
            string key = buy_attack_super_pve_times_id.ToString();
            return buy_attack_super_pve_times._dict_.ContainsKey(key);
        }

        public static void AddInstance(buy_attack_super_pve_times obj)
        {
            string key = obj.GetKeyInDict();
            if (buy_attack_super_pve_times._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为buy_attack_super_pve_times的GDS文件中已经存在: " + key);
                return;
            }

            buy_attack_super_pve_times._dict_.Add(key, obj);
        }


        /// <summary>
        /// Returns null before Initialize, returns the delegate's result in external mode, and
        /// throws for an unknown id otherwise.
        /// </summary>
        public static buy_attack_super_pve_times GetInstance(int buy_attack_super_pve_times_id)
        {
            if (buy_attack_super_pve_times._isInited_ == false) return null;
            string key = buy_attack_super_pve_times_id.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(buy_attack_super_pve_times), key) as buy_attack_super_pve_times;
            }

            buy_attack_super_pve_times obj = null;
            if (!buy_attack_super_pve_times._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为buy_attack_super_pve_times的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// Once called, HasInstance and GetCount report an empty table, while GetInstance keeps
        /// answering through the hook.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, buy_attack_super_pve_times> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                externalDumper(typeof(buy_attack_super_pve_times), idList, objList);
            }
            buy_attack_super_pve_times._dict_.Clear();
        }

        public static int GetCount()
        {
            return buy_attack_super_pve_times._dict_.Count;
        }
    }

    /// <summary>
    /// Row type keyed by buy_times in column 0, with need_gold in column 1, so each purchase count
    /// maps to at most one price row.
    /// </summary>
    public sealed class buy_game_level_extraneous_income
    {
        public int buy_times;
        public int need_gold;
        private static Func<Type, string, object> _externalDataSource_;
        private static Dictionary<string, buy_game_level_extraneous_income> _dict_ = new Dictionary<string, buy_game_level_extraneous_income>();
        private static bool _isInited_ = false;

        public static void Initialize(List<string[]> data)
        {
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                buy_game_level_extraneous_income obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            _isInited_ = true;
        }

        /// <summary>
        /// Needs two cells per row; column 0 becomes both the buy_times field and, through
        /// GetKeyInDict, the dictionary key.
        /// </summary>
        private static buy_game_level_extraneous_income CreateInstance(string[] objArr)
        {
            buy_game_level_extraneous_income obj = new buy_game_level_extraneous_income();
            obj.buy_times = CSVParser.GetAsInt(objArr[0]);
            obj.need_gold = CSVParser.GetAsInt(objArr[1]);
            return obj;
        }

        private string GetKeyInDict()
        {
            return this.buy_times.ToString();
        }

        public delegate bool buy_game_level_extraneous_incomeFilter(buy_game_level_extraneous_income obj);

        public static List<buy_game_level_extraneous_income> Find(buy_game_level_extraneous_incomeFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<buy_game_level_extraneous_income> list = new List<buy_game_level_extraneous_income>();
            foreach (KeyValuePair<string, buy_game_level_extraneous_income> kt in buy_game_level_extraneous_income._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        public static bool HasInstance(int buy_times)
        {
            string key = buy_times.ToString();
            return buy_game_level_extraneous_income._dict_.ContainsKey(key);
        }

        public static void AddInstance(buy_game_level_extraneous_income obj)
        {
            string key = obj.GetKeyInDict();
            if (buy_game_level_extraneous_income._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为buy_game_level_extraneous_income的GDS文件中已经存在: " + key);
                return;
            }

            buy_game_level_extraneous_income._dict_.Add(key, obj);
        }


        /// <summary>
        /// Example: with rows for buy_times 1 to 5, GetInstance(6) throws naming key "6". A caller
        /// that wants to avoid the exception can check HasInstance first, which holds only while
        /// the table is not in external mode.
        /// </summary>
        public static buy_game_level_extraneous_income GetInstance(int buy_times)
        {
            if (buy_game_level_extraneous_income._isInited_ == false) return null;
            string key = buy_times.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(buy_game_level_extraneous_income), key) as buy_game_level_extraneous_income;
            }

            buy_game_level_extraneous_income obj = null;
            if (!buy_game_level_extraneous_income._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为buy_game_level_extraneous_income的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// Clearing happens last, so while the dumper runs, GetCount still reports the full row
        /// count.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, buy_game_level_extraneous_income> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                externalDumper(typeof(buy_game_level_extraneous_income), idList, objList);
            }
            buy_game_level_extraneous_income._dict_.Clear();
        }

        public static int GetCount()
        {
            return buy_game_level_extraneous_income._dict_.Count;
        }
    }

    /// <summary>
    /// Row type keyed by stamina_times in column 0, with need_gold as an int in column 1.
    /// </summary>
    public sealed class buy_stamina_times
    {
        public int stamina_times;
        public int need_gold;
        private static Func<Type, string, object> _externalDataSource_;
        private static Dictionary<string, buy_stamina_times> _dict_ = new Dictionary<string, buy_stamina_times>();
        private static bool _isInited_ = false;

        /// <summary>
        /// Same once-only load as the other tables; an exception from CreateInstance or
        /// Dictionary.Add leaves the rows read so far in the dictionary and the flag false.
        /// </summary>
        public static void Initialize(List<string[]> data)
        {
            if (_isInited_) return;

            for (int i = 0; i < data.Count; ++i)
            {
                buy_stamina_times obj = CreateInstance(data[i]);
                string key = obj.GetKeyInDict();
                _dict_.Add(key, obj);
            }

            _isInited_ = true;
        }

        private static buy_stamina_times CreateInstance(string[] objArr)
        {
            buy_stamina_times obj = new buy_stamina_times();
            obj.stamina_times = CSVParser.GetAsInt(objArr[0]);
            obj.need_gold = CSVParser.GetAsInt(objArr[1]);
            return obj;
        }

        private string GetKeyInDict()
        {
            return this.stamina_times.ToString();
        }

        public delegate bool buy_stamina_timesFilter(buy_stamina_times obj);

        /// <summary>
        /// With no rows loaded, the filter is never called and an empty list comes back.
        /// </summary>
        public static List<buy_stamina_times> Find(buy_stamina_timesFilter filter)
        {
            if (_externalDataSource_ != null)
            {
                throw new NotImplementedException();
            }

            List<buy_stamina_times> list = new List<buy_stamina_times>();
            foreach (KeyValuePair<string, buy_stamina_times> kt in buy_stamina_times._dict_)
            {
                if (filter(kt.Value)) list.Add(kt.Value);
            }
            return list;
        }

        public static bool HasInstance(int stamina_times)
        {
            string key = stamina_times.ToString();
            return buy_stamina_times._dict_.ContainsKey(key);
        }

        public static void AddInstance(buy_stamina_times obj)
        {
            string key = obj.GetKeyInDict();
            if (buy_stamina_times._dict_.ContainsKey(key))
            {
                Debug.LogWarning("在名为buy_stamina_times的GDS文件中已经存在: " + key);
                return;
            }

            buy_stamina_times._dict_.Add(key, obj);
        }


        /// <summary>
        /// Lookup is exact on the key text, so there is no fallback to a nearest lower
        /// stamina_times: a missing count throws instead.
        /// </summary>
        public static buy_stamina_times GetInstance(int stamina_times)
        {
            if (buy_stamina_times._isInited_ == false) return null;
            string key = stamina_times.ToString();
            if (_externalDataSource_ != null)
            {
                return _externalDataSource_(typeof(buy_stamina_times), key) as buy_stamina_times;
            }

            buy_stamina_times obj = null;
            if (!buy_stamina_times._dict_.TryGetValue(key, out obj))
            {
                throw new Exception("在名为buy_stamina_times的GDS文件中没有发现key : " + key);
            }
            return obj;
        }

        /// <summary>
        /// A second call replaces the stored hook; the dictionary is already empty, so a second
        /// dump hands over empty lists.
        /// </summary>
        public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
        {
            _externalDataSource_ = externalHook;
            if (doDump)
            {
                List<string> idList = new List<string>();
                List<object> objList = new List<object>();

                foreach (KeyValuePair<string, buy_stamina_times> kt in _dict_)
                {
                    idList.Add(kt.Key);
                    objList.Add(kt.Value);
                }

                externalDumper(typeof(buy_stamina_times), idList, objList);
            }
            buy_stamina_times._dict_.Clear();
        }

        /// <summary>
        /// Reflects only rows held locally, so it can differ from what GetInstance resolves once
        /// external mode is on.
        /// </summary>
        public static int GetCount()
        {
            return buy_stamina_times._dict_.Count;
        }
    }
}
