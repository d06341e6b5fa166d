/*
 * Holds seven data tables, each a sealed class that keeps its rows in a static string-keyed
 * dictionary filled once from rows of cell strings. Initialize passes each string[] row to
 * CreateInstance, which reads cells by fixed position through CSVParser and expands composite
 * cells into arrays of small nested records, then files the object under the key from
 * GetKeyInDict. GetInstance, HasInstance, Find and GetCount all read that dictionary.
 * TransitionToExternalMode installs a hook that GetInstance uses from then on, can hand every key
 * and row to a dumper, and empties the dictionary. After that, Find throws and HasInstance and
 * GetCount see no rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GDSKit {
/// <summary>
/// One row of the common_reward table, keyed by common_reward_id, with a list of reward entries
/// parsed from the row's second cell.
/// </summary>
public sealed class common_reward
{
    public string common_reward_id;

    /// <summary>
    /// Not null once CreateInstance returns: it is allocated to the length of the struct list
    /// parsed from cell 1, one element per entry.
    /// </summary>
    public composed_reward_content[] reward_content;

    /// <summary>
    /// One reward entry, filled from three meta fields in the order type, name, quantity.
    /// </summary>
    public class composed_reward_content
    {
        public int reward_type;
        public string reward_name;
        public int reward_quantity;
    }

    /// <summary>
    /// While non-null, GetInstance forwards every lookup to this hook instead of reading _dict_,
    /// and Find throws. Only TransitionToExternalMode sets it.
    /// </summary>
    private static Func<Type, string, object> _externalDataSource_;

    /// <summary>
    /// Uses the default string comparer, which is ordinal, so ids that differ only in letter case
    /// are stored as separate rows.
    /// </summary>
    private static Dictionary<string, common_reward> _dict_ = new Dictionary<string, common_reward>();

    /// <summary>
    /// Becomes true only after every row passed to Initialize has been added. GetInstance returns
    /// null while it is false, even if AddInstance has already stored rows.
    /// </summary>
    private static bool _isInited_ = false;
    /// <summary>
    /// Loads the table once; any later call returns at once without reading data. Dictionary.Add
    /// throws ArgumentException on a repeated id, which stops the load with the earlier rows
    /// already in _dict_ and _isInited_ still false.
    /// </summary>
    public static void Initialize(System.Collections.Generic.List<string[]> data)
    {
        if(_isInited_) return;
        foreach(string[] line in data){
            common_reward obj = CreateInstance(line);
            string key = obj.GetKeyInDict();
            // An id already stored through AddInstance also makes this Add throw, so AddInstance
            // must not be called before Initialize with ids that appear in the data.
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }


    /// <summary>
    /// Builds one object from a row by fixed position: cell 0 is the id and cell 1 is the composite
    /// reward list. A row with fewer than two cells throws IndexOutOfRangeException.
    /// </summary>
    private static common_reward CreateInstance(string[] objArr)
    {
        common_reward ret = new common_reward();
        // string.Intern makes equal text from many rows share one string instance, so a repeated
        // id or name is stored in memory once.
        ret.common_reward_id = string.Intern(CSVParser.GetAsString(objArr[0]));
        // The cell is split first into struct entries and then each entry into meta fields. A cell
        // holding two rewards gives a two-element array, and each entry must yield at least three
        // fields, or the indexed reads below throw.
        string[] __reward_content__ = CSVParser.GetAsStructArray(objArr[1]);
        ret.reward_content = new composed_reward_content[__reward_content__.Length];
        for(int ind = 0; ind < __reward_content__.Length; ind++)
        {
            composed_reward_content composedObj = new composed_reward_content();
            string[] __reward_content__element = CSVParser.GetAsMetaArray(__reward_content__[ind]);
            composedObj.reward_type = CSVParser.GetAsInt(__reward_content__element[0]);
            composedObj.reward_name = string.Intern(CSVParser.GetAsString(__reward_content__element[1]));
            composedObj.reward_quantity = CSVParser.GetAsInt(__reward_content__element[2]);
            ret.reward_content[ind] = composedObj;
        }
        return ret;
    }

    /// <summary>
    /// Supplies the dictionary key; the string id is returned unchanged, so a null id throws
    /// NullReferenceException here and inside Initialize or AddInstance.
    /// </summary>
    private string GetKeyInDict()
    {
        return common_reward_id.ToString();
    }
    public delegate bool common_rewardFilter(common_reward obj);
    /// <summary>
    /// Tests every locally held row and returns a new list of those the filter accepts, in
    /// dictionary enumeration order, which is not guaranteed to follow row order. No match gives an
    /// empty list. In external mode it throws, because the rows are no longer held here.
    /// </summary>
    public static List<common_reward> Find(common_rewardFilter filter)
    {
        if(_externalDataSource_ != null) throw new NotImplementedException();
        List<common_reward> ret = new List<common_reward>();
        foreach(KeyValuePair<string, common_reward> pair in _dict_)
        {
            if(filter(pair.Value))
                ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// Reads _dict_ directly and does not check _isInited_ or the hook, so it answers before
    /// Initialize and returns false for every id after TransitionToExternalMode. A null id throws
    /// at ToString.
    /// </summary>
    public static bool HasInstance(string common_reward_id)
    {
        string key = common_reward_id.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// Adds one row at runtime under the same key rule as Initialize. If the key already exists,
    /// the stored row is kept, a warning is logged and the new object is dropped.
    /// </summary>
    public static void AddInstance(common_reward obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key)){
            Debug.LogWarning("在名为common_reward的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    /// <summary>
    /// Returns null before Initialize. In external mode it returns the hook's result, or null if
    /// that result is not a common_reward. Otherwise it throws when the id is absent, so code
    /// unsure of an id should call HasInstance first.
    /// </summary>
    public static common_reward GetInstance(string common_reward_id)
    {
        if(!_isInited_)
            return null;
        string key = common_reward_id.ToString();
        if(_externalDataSource_ != null)
            return _externalDataSource_(typeof(common_reward), key) as common_reward;
        common_reward result = null;
        if(_dict_.TryGetValue(key, out result) == false)
            throw new Exception("在名为common_reward的GDS文件中没有发现key : " + key);
        return result;
    }

    //经过上面的转换，数据已转入外部服务器，为了触发可能的错误，把内存中的dict清空。您需要使用新的接口获取数据。
    public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
    {
        // The hook is set before the dump and the clear, so from this point GetInstance stops
        // reading _dict_. When doDump is false, the local rows are dropped without being handed
        // on.
        _externalDataSource_ = externalHook;
        if(doDump)
        {
            // keys and objs are filled in the same pass, so keys[i] is the key of objs[i]. The
            // Type argument lets one dumper serve all tables.
            List<string> keys = new List<string>();
            List<object> objs = new List<object>();
            foreach(var kv in _dict_)
            {
                keys.Add(kv.Key);
                objs.Add(kv.Value);
            }
            externalDumper(typeof(common_reward), keys, objs);
        }
        // After the clear, GetCount returns 0 and HasInstance returns false. _isInited_ stays
        // true, so GetInstance keeps going to the hook.
        _dict_.Clear();
    }

    /// <summary>
    /// Counts only the rows held locally, including those from AddInstance, and never asks the
    /// external hook.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
}


/// <summary>
/// One row of the daily_quest_pond table, keyed by daily_quest_name. It has six flat cells and no
/// composite fields.
/// </summary>
public sealed class daily_quest_pond
{
    public string daily_quest_name;

    public string daily_quest_type;

    public string daily_quest_target;

    public int daily_quest_target_param1;

    public int daily_quest_target_param2;

    public int daily_quest_weight;

    /// <summary>
    /// Same role as in the other tables: once set, it takes over GetInstance and blocks Find.
    /// </summary>
    private static Func<Type, string, object> _externalDataSource_;

    /// <summary>
    /// Keyed by daily_quest_name text exactly as read from cell 0.
    /// </summary>
    private static Dictionary<string, daily_quest_pond> _dict_ = new Dictionary<string, daily_quest_pond>();

    private static bool _isInited_ = false;
    /// <summary>
    /// Same once-only load as the other tables. Two rows with the same daily_quest_name make Add
    /// throw and end the load.
    /// </summary>
    public static void Initialize(System.Collections.Generic.List<string[]> data)
    {
        if(_isInited_) return;
        foreach(string[] line in data){
            daily_quest_pond obj = CreateInstance(line);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }


    /// <summary>
    /// Reads cells 0 to 5 in order: name, type, target, two integer target parameters and weight. A
    /// row with fewer than six cells throws IndexOutOfRangeException.
    /// </summary>
    private static daily_quest_pond CreateInstance(string[] objArr)
    {
        daily_quest_pond ret = new daily_quest_pond();
        ret.daily_quest_name = string.Intern(CSVParser.GetAsString(objArr[0]));
        ret.daily_quest_type = string.Intern(CSVParser.GetAsString(objArr[1]));
        ret.daily_quest_target = string.Intern(CSVParser.GetAsString(objArr[2]));
        // CSVParser.GetAsInt decides how cell text, including an empty cell, becomes an int;
        // nothing here checks the range.
        ret.daily_quest_target_param1 = CSVParser.GetAsInt(objArr[3]);
        ret.daily_quest_target_param2 = CSVParser.GetAsInt(objArr[4]);
        ret.daily_quest_weight = CSVParser.GetAsInt(objArr[5]);
        return ret;
    }

    private string GetKeyInDict()
    {
        return daily_quest_name.ToString();
    }
    public delegate bool daily_quest_pondFilter(daily_quest_pond obj);
    /// <summary>
    /// The filter runs once per row, so each call costs time linear in the table size. Callers that
    /// search often may want to keep the returned list.
    /// </summary>
    public static List<daily_quest_pond> Find(daily_quest_pondFilter filter)
    {
        if(_externalDataSource_ != null) throw new NotImplementedException();
        List<daily_quest_pond> ret = new List<daily_quest_pond>();
        foreach(KeyValuePair<string, daily_quest_pond> pair in _dict_)
        {
            if(filter(pair.Value))
                ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// Has no init or external-mode check, so it only reflects what is currently in _dict_.
    /// </summary>
    public static bool HasInstance(string daily_quest_name)
    {
        string key = daily_quest_name.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// On a duplicate name the first stored row wins and the new object is discarded after a
    /// warning.
    /// </summary>
    public static void AddInstance(daily_quest_pond obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key)){
            Debug.LogWarning("在名为daily_quest_pond的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    /// <summary>
    /// Same three outcomes as the other tables: null before Initialize, the hook's result in
    /// external mode, or an exception for an unknown name.
    /// </summary>
    public static daily_quest_pond GetInstance(string daily_quest_name)
    {
        if(!_isInited_)
            return null;
        string key = daily_quest_name.ToString();
        if(_externalDataSource_ != null)
            return _externalDataSource_(typeof(daily_quest_pond), key) as daily_quest_pond;
        daily_quest_pond result = null;
        if(_dict_.TryGetValue(key, out result) == false)
            throw new Exception("在名为daily_quest_pond的GDS文件中没有发现key : " + key);
        return result;
    }

    //经过上面的转换，数据已转入外部服务器，为了触发可能的错误，把内存中的dict清空。您需要使用新的接口获取数据。
    public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
    {
        // Must be called only after the local rows are no longer needed, because they are cleared
        // at the end.
        _externalDataSource_ = externalHook;
        if(doDump)
        {
            // Parallel lists: index i in keys belongs to index i in objs.
            List<string> keys = new List<string>();
            List<object> objs = new List<object>();
            foreach(var kv in _dict_)
            {
                keys.Add(kv.Key);
                objs.Add(kv.Value);
            }
            externalDumper(typeof(daily_quest_pond), keys, objs);
        }
        // Clearing does not reset _isInited_, so Initialize cannot reload the table afterwards.
        _dict_.Clear();
    }

    /// <summary>
    /// Returns 0 once the table has switched to external mode.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
}


/// <summary>
/// One row of the daily_quest_quality table, keyed by the integer quest_quality stored as its
/// decimal string.
/// </summary>
public sealed class daily_quest_quality
{
    public int quest_quality;

    public int quest_stars;

    public composed_quest_reward[] quest_reward;

    public int refresh_weight;

    public int gold_refresh_weight;

    public int auto_legendary_refresh_weight;

    public int auto_finish_time;

    public class composed_quest_reward
    {
        public int type;
        public int number;
        public int weight;
    }

    /// <summary>
    /// Set only by TransitionToExternalMode; while non-null, Find throws.
    /// </summary>
    private static Func<Type, string, object> _externalDataSource_;

    /// <summary>
    /// Keys are quest_quality.ToString() strings, not ints, so every lookup converts its argument
    /// first.
    /// </summary>
    private static Dictionary<string, daily_quest_quality> _dict_ = new Dictionary<string, daily_quest_quality>();

    private static bool _isInited_ = false;
    /// <summary>
    /// Loads once. Two rows with the same quest_quality value produce the same key string and make
    /// Add throw.
    /// </summary>
    public static void Initialize(System.Collections.Generic.List<string[]> data)
    {
        if(_isInited_) return;
        foreach(string[] line in data){
            daily_quest_quality obj = CreateInstance(line);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }


    /// <summary>
    /// Cells 0 and 1 are ints, cell 2 is the composite reward list and cells 3 to 6 are ints, so
    /// each row needs at least seven cells.
    /// </summary>
    private static daily_quest_quality CreateInstance(string[] objArr)
    {
        daily_quest_quality ret = new daily_quest_quality();
        ret.quest_quality = CSVParser.GetAsInt(objArr[0]);
        ret.quest_stars = CSVParser.GetAsInt(objArr[1]);
        // Each reward entry is split into three meta fields read as ints in the order type,
        // number, weight. A two-entry cell gives a quest_reward array of length 2.
        string[] __quest_reward__ = CSVParser.GetAsStructArray(objArr[2]);
        ret.quest_reward = new composed_quest_reward[__quest_reward__.Length];
        for(int ind = 0; ind < __quest_reward__.Length; ind++)
        {
            composed_quest_reward composedObj = new composed_quest_reward();
            string[] __quest_reward__element = CSVParser.GetAsMetaArray(__quest_reward__[ind]);
            composedObj.type = CSVParser.GetAsInt(__quest_reward__element[0]);
            composedObj.number = CSVParser.GetAsInt(__quest_reward__element[1]);
            composedObj.weight = CSVParser.GetAsInt(__quest_reward__element[2]);
            ret.quest_reward[ind] = composedObj;
        }
        ret.refresh_weight = CSVParser.GetAsInt(objArr[3]);
        ret.gold_refresh_weight = CSVParser.GetAsInt(objArr[4]);
        ret.auto_legendary_refresh_weight = CSVParser.GetAsInt(objArr[5]);
        ret.auto_finish_time = CSVParser.GetAsInt(objArr[6]);
        return ret;
    }

    /// <summary>
    /// Converts the int key with ToString; for example, quest_quality 3 is stored under "3".
    /// HasInstance and GetInstance convert their int argument the same way, so lookups match.
    /// </summary>
    private string GetKeyInDict()
    {
        return quest_quality.ToString();
    }
    public delegate bool daily_quest_qualityFilter(daily_quest_quality obj);
    /// <summary>
    /// Filters over local rows only; in external mode it throws NotImplementedException.
    /// </summary>
    public static List<daily_quest_quality> Find(daily_quest_qualityFilter filter)
    {
        if(_externalDataSource_ != null) throw new NotImplementedException();
        List<daily_quest_quality> ret = new List<daily_quest_quality>();
        foreach(KeyValuePair<string, daily_quest_quality> pair in _dict_)
        {
            if(filter(pair.Value))
                ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// Takes the int key and converts it like GetKeyInDict, so an int argument cannot cause a null
    /// failure.
    /// </summary>
    public static bool HasInstance(int quest_quality)
    {
        string key = quest_quality.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// A second row with an existing quest_quality is rejected with a warning rather than replacing
    /// the first.
    /// </summary>
    public static void AddInstance(daily_quest_quality obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key)){
            Debug.LogWarning("在名为daily_quest_quality的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    /// <summary>
    /// Converts the int to its string key before either the hook or the dictionary sees it, so the
    /// hook receives text such as "3".
    /// </summary>
    public static daily_quest_quality GetInstance(int quest_quality)
    {
        if(!_isInited_)
            return null;
        string key = quest_quality.ToString();
        if(_externalDataSource_ != null)
            return _externalDataSource_(typeof(daily_quest_quality), key) as daily_quest_quality;
        daily_quest_quality result = null;
        if(_dict_.TryGetValue(key, out result) == false)
            throw new Exception("在名为daily_quest_quality的GDS文件中没有发现key : " + key);
        return result;
    }

    //经过上面的转换，数据已转入外部服务器，为了触发可能的错误，把内存中的dict清空。您需要使用新的接口获取数据。
    public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
    {
        // The hook replaces local lookups for this table only; each table class keeps its own
        // hook.
        _externalDataSource_ = externalHook;
        if(doDump)
        {
            List<string> keys = new List<string>();
            List<object> objs = new List<object>();
            // Collects every key and row before the clear below empties the dictionary.
            foreach(var kv in _dict_)
            {
                keys.Add(kv.Key);
                objs.Add(kv.Value);
            }
            externalDumper(typeof(daily_quest_quality), keys, objs);
        }
        // Empties the local store, so Find, HasInstance and GetCount can no longer see these rows.
        _dict_.Clear();
    }

    /// <summary>
    /// Local row count; it is not changed by the hook.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
}


/// <summary>
/// One row of the daily_quest_stars table, keyed by quest_stars_name rather than by the int
/// quest_stars, so rows with the same star count load as long as their names differ.
/// </summary>
public sealed class daily_quest_stars
{
    public string quest_stars_name;

    public int quest_stars;

    public string quest_stars_reward_icon;

    public composed_quest_stars_reward[] quest_stars_reward;

    public class composed_quest_stars_reward
    {
        public int type;
        public string name;
        public int number;
    }

    /// <summary>
    /// Replaces dictionary lookups in GetInstance once set.
    /// </summary>
    private static Func<Type, string, object> _externalDataSource_;

    private static Dictionary<string, daily_quest_stars> _dict_ = new Dictionary<string, daily_quest_stars>();

    /// <summary>
    /// Guards Initialize and gates GetInstance; it is never reset.
    /// </summary>
    private static bool _isInited_ = false;
    /// <summary>
    /// Loads once; a repeated quest_stars_name makes Add throw.
    /// </summary>
    public static void Initialize(System.Collections.Generic.List<string[]> data)
    {
        if(_isInited_) return;
        foreach(string[] line in data){
            daily_quest_stars obj = CreateInstance(line);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }


    /// <summary>
    /// Cells: 0 name, 1 star count, 2 icon, 3 composite reward list. A row needs at least four
    /// cells.
    /// </summary>
    private static daily_quest_stars CreateInstance(string[] objArr)
    {
        daily_quest_stars ret = new daily_quest_stars();
        ret.quest_stars_name = string.Intern(CSVParser.GetAsString(objArr[0]));
        ret.quest_stars = CSVParser.GetAsInt(objArr[1]);
        ret.quest_stars_reward_icon = string.Intern(CSVParser.GetAsString(objArr[2]));
        // Each entry yields type, name and number in that order, with the name interned like the
        // row's own strings.
        string[] __quest_stars_reward__ = CSVParser.GetAsStructArray(objArr[3]);
        ret.quest_stars_reward = new composed_quest_stars_reward[__quest_stars_reward__.Length];
        for(int ind = 0; ind < __quest_stars_reward__.Length; ind++)
        {
            composed_quest_stars_reward composedObj = new composed_quest_stars_reward();
            string[] __quest_stars_reward__element = CSVParser.GetAsMetaArray(__quest_stars_reward__[ind]);
            composedObj.type = CSVParser.GetAsInt(__quest_stars_reward__element[0]);
            composedObj.name = string.Intern(CSVParser.GetAsString(__quest_stars_reward__element[1]));
            composedObj.number = CSVParser.GetAsInt(__quest_stars_reward__element[2]);
            ret.quest_stars_reward[ind] = composedObj;
        }
        return ret;
    }

    /// <summary>
    /// Returns the name unchanged, so a null name throws while the row is being added.
    /// </summary>
    private string GetKeyInDict()
    {
        return quest_stars_name.ToString();
    }
    public delegate bool daily_quest_starsFilter(daily_quest_stars obj);
    /// <summary>
    /// Evaluates the filter against every local row and collects matches into a new list.
    /// </summary>
    public static List<daily_quest_stars> Find(daily_quest_starsFilter filter)
    {
        if(_externalDataSource_ != null) throw new NotImplementedException();
        List<daily_quest_stars> ret = new List<daily_quest_stars>();
        foreach(KeyValuePair<string, daily_quest_stars> pair in _dict_)
        {
            if(filter(pair.Value))
                ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// A null name throws at ToString; an unknown name returns false.
    /// </summary>
    public static bool HasInstance(string quest_stars_name)
    {
        string key = quest_stars_name.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// Keeps the first row stored under a name and warns on later ones.
    /// </summary>
    public static void AddInstance(daily_quest_stars obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key)){
            Debug.LogWarning("在名为daily_quest_stars的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    /// <summary>
    /// Throws for an unknown name in local mode instead of returning null.
    /// </summary>
    public static daily_quest_stars GetInstance(string quest_stars_name)
    {
        if(!_isInited_)
            return null;
        string key = quest_stars_name.ToString();
        if(_externalDataSource_ != null)
            return _externalDataSource_(typeof(daily_quest_stars), key) as daily_quest_stars;
        daily_quest_stars result = null;
        if(_dict_.TryGetValue(key, out result) == false)
            throw new Exception("在名为daily_quest_stars的GDS文件中没有发现key : " + key);
        return result;
    }

    //经过上面的转换，数据已转入外部服务器，为了触发可能的错误，把内存中的dict清空。您需要使用新的接口获取数据。
    public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
    {
        // Stores the hook first, so GetInstance uses it even if the dumper throws.
        _externalDataSource_ = externalHook;
        if(doDump)
        {
            List<string> keys = new List<string>();
            List<object> objs = new List<object>();
            // Enumerates before the clear below; the dumper receives the rows as they stood at
            // this call.
            foreach(var kv in _dict_)
            {
                keys.Add(kv.Key);
                objs.Add(kv.Value);
            }
            externalDumper(typeof(daily_quest_stars), keys, objs);
        }
        // After this, only the hook can supply daily_quest_stars rows.
        _dict_.Clear();
    }

    /// <summary>
    /// Counts rows still held locally.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
}


/// <summary>
/// One row of the dailyactivity_quest table, keyed by dailyactivity_name, with seven scalar cells
/// followed by a composite reward list.
/// </summary>
public sealed class dailyactivity_quest
{
    public string dailyactivity_name;

    public string dailyactivity_icon;

    public int dailyactivity_order;

    public int dailyactivity_guideable;

    public int dailyactivity_maxcount;

    public int dailyactivity_score;

    public int unlock_player_level;

    public composed_dailyactivity_reward[] dailyactivity_reward;

    public class composed_dailyactivity_reward
    {
        public int reward_type;
        public string reward_name;
        public int reward_quantity;
    }

    /// <summary>
    /// Once set, it takes over GetInstance and makes Find throw.
    /// </summary>
    private static Func<Type, string, object> _externalDataSource_;

    private static Dictionary<string, dailyactivity_quest> _dict_ = new Dictionary<string, dailyactivity_quest>();

    private static bool _isInited_ = false;
    /// <summary>
    /// Loads once; a repeated dailyactivity_name makes Add throw and leaves the flag false.
    /// </summary>
    public static void Initialize(System.Collections.Generic.List<string[]> data)
    {
        if(_isInited_) return;
        foreach(string[] line in data){
            dailyactivity_quest obj = CreateInstance(line);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }


    /// <summary>
    /// Cells 0 and 1 are strings, cells 2 to 6 are ints and cell 7 is the composite reward list, so
    /// a row needs at least eight cells.
    /// </summary>
    private static dailyactivity_quest CreateInstance(string[] objArr)
    {
        dailyactivity_quest ret = new dailyactivity_quest();
        ret.dailyactivity_name = string.Intern(CSVParser.GetAsString(objArr[0]));
        ret.dailyactivity_icon = string.Intern(CSVParser.GetAsString(objArr[1]));
        ret.dailyactivity_order = CSVParser.GetAsInt(objArr[2]);
        ret.dailyactivity_guideable = CSVParser.GetAsInt(objArr[3]);
        ret.dailyactivity_maxcount = CSVParser.GetAsInt(objArr[4]);
        ret.dailyactivity_score = CSVParser.GetAsInt(objArr[5]);
        ret.unlock_player_level = CSVParser.GetAsInt(objArr[6]);
        // Each entry is read as type, name and quantity from three meta fields; a missing field
        // throws IndexOutOfRangeException.
        string[] __dailyactivity_reward__ = CSVParser.GetAsStructArray(objArr[7]);
        ret.dailyactivity_reward = new composed_dailyactivity_reward[__dailyactivity_reward__.Length];
        for(int ind = 0; ind < __dailyactivity_reward__.Length; ind++)
        {
            composed_dailyactivity_reward composedObj = new composed_dailyactivity_reward();
            string[] __dailyactivity_reward__element = CSVParser.GetAsMetaArray(__dailyactivity_reward__[ind]);
            composedObj.reward_type = CSVParser.GetAsInt(__dailyactivity_reward__element[0]);
            composedObj.reward_name = string.Intern(CSVParser.GetAsString(__dailyactivity_reward__element[1]));
            composedObj.reward_quantity = CSVParser.GetAsInt(__dailyactivity_reward__element[2]);
            ret.dailyactivity_reward[ind] = composedObj;
        }
        return ret;
    }

    /// <summary>
    /// The key is the name string as read from cell 0.
    /// </summary>
    private string GetKeyInDict()
    {
        return dailyactivity_name.ToString();
    }
    public delegate bool dailyactivity_questFilter(dailyactivity_quest obj);
    /// <summary>
    /// Walks every local row once; the result order follows dictionary enumeration.
    /// </summary>
    public static List<dailyactivity_quest> Find(dailyactivity_questFilter filter)
    {
        if(_externalDataSource_ != null) throw new NotImplementedException();
        List<dailyactivity_quest> ret = new List<dailyactivity_quest>();
        foreach(KeyValuePair<string, dailyactivity_quest> pair in _dict_)
        {
            if(filter(pair.Value))
                ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// Returns false once the table has switched to external mode, whatever the name.
    /// </summary>
    public static bool HasInstance(string dailyactivity_name)
    {
        string key = dailyactivity_name.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// Duplicate names are refused with a warning, and the stored row is left as it was.
    /// </summary>
    public static void AddInstance(dailyactivity_quest obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key)){
            Debug.LogWarning("在名为dailyactivity_quest的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    /// <summary>
    /// Before Initialize it returns null without consulting the hook, even if a hook is already
    /// set.
    /// </summary>
    public static dailyactivity_quest GetInstance(string dailyactivity_name)
    {
        if(!_isInited_)
            return null;
        string key = dailyactivity_name.ToString();
        if(_externalDataSource_ != null)
            return _externalDataSource_(typeof(dailyactivity_quest), key) as dailyactivity_quest;
        dailyactivity_quest result = null;
        if(_dict_.TryGetValue(key, out result) == false)
            throw new Exception("在名为dailyactivity_quest的GDS文件中没有发现key : " + key);
        return result;
    }

    //经过上面的转换，数据已转入外部服务器，为了触发可能的错误，把内存中的dict清空。您需要使用新的接口获取数据。
    public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
    {
        // doDump controls only whether the rows are handed on; the clear below happens either way.
        _externalDataSource_ = externalHook;
        if(doDump)
        {
            // keys[i] and objs[i] always come from the same dictionary entry.
            List<string> keys = new List<string>();
            List<object> objs = new List<object>();
            foreach(var kv in _dict_)
            {
                keys.Add(kv.Key);
                objs.Add(kv.Value);
            }
            externalDumper(typeof(dailyactivity_quest), keys, objs);
        }
        // Leaves _isInited_ true, so later lookups go to the hook.
        _dict_.Clear();
    }

    /// <summary>
    /// Returns 0 after the switch to external mode.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
}


/// <summary>
/// One row of the dailyactivity_reward table, keyed by dailyactivity_reward_name, with a score
/// threshold, an icon and a composite reward list.
/// </summary>
public sealed class dailyactivity_reward
{
    public string dailyactivity_reward_name;

    public int need_dailyactivity_score;

    public string dailyactivity_reward_icon;

    public composed_dailyactivity_reward_content[] dailyactivity_reward_content;

    /// <summary>
    /// Its third field is named item_quantity, unlike reward_quantity in the other reward entry
    /// classes, but it is read from the same third meta position.
    /// </summary>
    public class composed_dailyactivity_reward_content
    {
        public int reward_type;
        public string reward_name;
        public int item_quantity;
    }

    /// <summary>
    /// While set, GetInstance asks this hook and Find throws.
    /// </summary>
    private static Func<Type, string, object> _externalDataSource_;

    private static Dictionary<string, dailyactivity_reward> _dict_ = new Dictionary<string, dailyactivity_reward>();

    private static bool _isInited_ = false;
    /// <summary>
    /// Loads once; a repeated reward name makes Add throw.
    /// </summary>
    public static void Initialize(System.Collections.Generic.List<string[]> data)
    {
        if(_isInited_) return;
        foreach(string[] line in data){
            dailyactivity_reward obj = CreateInstance(line);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }


    /// <summary>
    /// Cells: 0 name, 1 required score as int, 2 icon, 3 composite reward list. A row needs at
    /// least four cells.
    /// </summary>
    private static dailyactivity_reward CreateInstance(string[] objArr)
    {
        dailyactivity_reward ret = new dailyactivity_reward();
        ret.dailyactivity_reward_name = string.Intern(CSVParser.GetAsString(objArr[0]));
        ret.need_dailyactivity_score = CSVParser.GetAsInt(objArr[1]);
        ret.dailyactivity_reward_icon = string.Intern(CSVParser.GetAsString(objArr[2]));
        // A cell with three entries gives a three-element dailyactivity_reward_content array, each
        // entry filled from type, name and item_quantity.
        string[] __dailyactivity_reward_content__ = CSVParser.GetAsStructArray(objArr[3]);
        ret.dailyactivity_reward_content = new composed_dailyactivity_reward_content[__dailyactivity_reward_content__.Length];
        for(int ind = 0; ind < __dailyactivity_reward_content__.Length; ind++)
        {
            composed_dailyactivity_reward_content composedObj = new composed_dailyactivity_reward_content();
            string[] __dailyactivity_reward_content__element = CSVParser.GetAsMetaArray(__dailyactivity_reward_content__[ind]);
            composedObj.reward_type = CSVParser.GetAsInt(__dailyactivity_reward_content__element[0]);
            composedObj.reward_name = string.Intern(CSVParser.GetAsString(__dailyactivity_reward_content__element[1]));
            composedObj.item_quantity = CSVParser.GetAsInt(__dailyactivity_reward_content__element[2]);
            ret.dailyactivity_reward_content[ind] = composedObj;
        }
        return ret;
    }

    /// <summary>
    /// Returns the reward name unchanged as the key.
    /// </summary>
    private string GetKeyInDict()
    {
        return dailyactivity_reward_name.ToString();
    }
    public delegate bool dailyactivity_rewardFilter(dailyactivity_reward obj);
    /// <summary>
    /// Only scans local rows; throws in external mode.
    /// </summary>
    public static List<dailyactivity_reward> Find(dailyactivity_rewardFilter filter)
    {
        if(_externalDataSource_ != null) throw new NotImplementedException();
        List<dailyactivity_reward> ret = new List<dailyactivity_reward>();
        foreach(KeyValuePair<string, dailyactivity_reward> pair in _dict_)
        {
            if(filter(pair.Value))
                ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// Does not check _isInited_, so it can answer true for rows added by AddInstance before
    /// Initialize.
    /// </summary>
    public static bool HasInstance(string dailyactivity_reward_name)
    {
        string key = dailyactivity_reward_name.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// The first row stored under a name wins; later ones are logged and dropped.
    /// </summary>
    public static void AddInstance(dailyactivity_reward obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key)){
            Debug.LogWarning("在名为dailyactivity_reward的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    /// <summary>
    /// The `as` cast turns a hook result of another type into null rather than an exception.
    /// </summary>
    public static dailyactivity_reward GetInstance(string dailyactivity_reward_name)
    {
        if(!_isInited_)
            return null;
        string key = dailyactivity_reward_name.ToString();
        if(_externalDataSource_ != null)
            return _externalDataSource_(typeof(dailyactivity_reward), key) as dailyactivity_reward;
        dailyactivity_reward result = null;
        if(_dict_.TryGetValue(key, out result) == false)
            throw new Exception("在名为dailyactivity_reward的GDS文件中没有发现key : " + key);
        return result;
    }

    //经过上面的转换，数据已转入外部服务器，为了触发可能的错误，把内存中的dict清空。您需要使用新的接口获取数据。
    public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
    {
        // Hook first, then the optional dump, then the clear; this order leaves no window where
        // GetInstance reads an emptied dictionary.
        _externalDataSource_ = externalHook;
        if(doDump)
        {
            List<string> keys = new List<string>();
            List<object> objs = new List<object>();
            // Collects all entries for the dumper in one pass.
            foreach(var kv in _dict_)
            {
                keys.Add(kv.Key);
                objs.Add(kv.Value);
            }
            externalDumper(typeof(dailyactivity_reward), keys, objs);
        }
        // Afterwards the local table is empty for all readers except the hook path.
        _dict_.Clear();
    }

    /// <summary>
    /// Local row count only.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
}


/// <summary>
/// One row of the equipment_attribute_table, keyed by the integer equipment_attribute_pond_id
/// stored as its decimal string, with two further int cells.
/// </summary>
public sealed class equipment_attribute_table
{
    /// <summary>
    ///equipment_attribute_pond.csv主键
    ///</summary>
    public int equipment_attribute_pond_id;

    public int equipment_attribute_tpye;

    /// <summary>
    ///属性值
    ///</summary>
    public int equipment_attribute_value;

    /// <summary>
    /// Once set, it takes over GetInstance lookups and blocks Find.
    /// </summary>
    private static Func<Type, string, object> _externalDataSource_;

    private static Dictionary<string, equipment_attribute_table> _dict_ = new Dictionary<string, equipment_attribute_table>();

    /// <summary>
    /// Set after a full load; it gates GetInstance.
    /// </summary>
    private static bool _isInited_ = false;
    /// <summary>
    /// Loads once; two rows with the same pond id make Add throw.
    /// </summary>
    public static void Initialize(System.Collections.Generic.List<string[]> data)
    {
        if(_isInited_) return;
        foreach(string[] line in data){
            equipment_attribute_table obj = CreateInstance(line);
            string key = obj.GetKeyInDict();
            _dict_.Add(key, obj);
        }
        _isInited_ = true;
    }


    /// <summary>
    /// Reads three int cells: pond id, equipment_attribute_tpye and value. A row needs at least
    /// three cells.
    /// </summary>
    private static equipment_attribute_table CreateInstance(string[] objArr)
    {
        equipment_attribute_table ret = new equipment_attribute_table();
        ret.equipment_attribute_pond_id = CSVParser.GetAsInt(objArr[0]);
        ret.equipment_attribute_tpye = CSVParser.GetAsInt(objArr[1]);
        ret.equipment_attribute_value = CSVParser.GetAsInt(objArr[2]);
        return ret;
    }

    /// <summary>
    /// An id of 12 becomes the key "12"; the int lookups below convert the same way.
    /// </summary>
    private string GetKeyInDict()
    {
        return equipment_attribute_pond_id.ToString();
    }
    public delegate bool equipment_attribute_tableFilter(equipment_attribute_table obj);
    /// <summary>
    /// The filter sees every local row; an empty table gives an empty list.
    /// </summary>
    public static List<equipment_attribute_table> Find(equipment_attribute_tableFilter filter)
    {
        if(_externalDataSource_ != null) throw new NotImplementedException();
        List<equipment_attribute_table> ret = new List<equipment_attribute_table>();
        foreach(KeyValuePair<string, equipment_attribute_table> pair in _dict_)
        {
            if(filter(pair.Value))
                ret.Add(pair.Value);
        }
        return ret;
    }

    /// <summary>
    /// Converts the int argument to the key string, then checks only the local dictionary.
    /// </summary>
    public static bool HasInstance(int equipment_attribute_pond_id)
    {
        string key = equipment_attribute_pond_id.ToString();
        return _dict_.ContainsKey(key);
    }

    /// <summary>
    /// Refuses a duplicate pond id with a warning and keeps the existing row.
    /// </summary>
    public static void AddInstance(equipment_attribute_table obj)
    {
        string key = obj.GetKeyInDict();
        if(_dict_.ContainsKey(key)){
            Debug.LogWarning("在名为equipment_attribute_table的GDS文件中已经存在: " + key);
            return;
        }
        _dict_.Add(key, obj);
    }

    /// <summary>
    /// For example, GetInstance(12) looks up "12": in local mode it returns that row or throws if
    /// the key is absent.
    /// </summary>
    public static equipment_attribute_table GetInstance(int equipment_attribute_pond_id)
    {
        if(!_isInited_)
            return null;
        string key = equipment_attribute_pond_id.ToString();
        if(_externalDataSource_ != null)
            return _externalDataSource_(typeof(equipment_attribute_table), key) as equipment_attribute_table;
        equipment_attribute_table result = null;
        if(_dict_.TryGetValue(key, out result) == false)
            throw new Exception("在名为equipment_attribute_table的GDS文件中没有发现key : " + key);
        return result;
    }

    //经过上面的转换，数据已转入外部服务器，为了触发可能的错误，把内存中的dict清空。您需要使用新的接口获取数据。
    public static void TransitionToExternalMode(Func<Type, string, object> externalHook, bool doDump, Action<Type, List<string>, List<object>> externalDumper)
    {
        // Each table class keeps its own hook, so every table has to be switched separately.
        _externalDataSource_ = externalHook;
        if(doDump)
        {
            // Parallel key and row lists for the dumper, matched by index.
            List<string> keys = new List<string>();
            List<object> objs = new List<object>();
            foreach(var kv in _dict_)
            {
                keys.Add(kv.Key);
                objs.Add(kv.Value);
            }
            externalDumper(typeof(equipment_attribute_table), keys, objs);
        }
        // Afterwards GetCount returns 0 and HasInstance returns false for every id.
        _dict_.Clear();
    }

    /// <summary>
    /// Counts the rows currently in the local dictionary.
    /// </summary>
    public static int GetCount()
    {
        return _dict_.Count;
    }
}


}
