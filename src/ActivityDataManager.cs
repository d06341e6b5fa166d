/*
 * Keeps one proxy per activity type and builds sorted lists of activity data from them. The
 * constructor sets a visibility flag to false for every ActivityType value. CheckRecreateAll asks
 * each proxy whether it is open and records any change. RecreateAllActivities then rebuilds the
 * visible list and the whole list from those flags, so it should run after the check. "New" state
 * is kept by writing the type name plus the proxy's start time to a player config under DB_NAME,
 * and later comparing start times against it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;
using proto_structs;

using SLua;

public class ActivityData
{
    public string icon = null;
    public string name = null;
    public GUIViewId subViewID = GUIViewId.None;
    public string layoutName = null;
    public bool checkNew = false;
    public ulong startTime = 0;
    /// <summary>
    /// The type can only be set here, so each instance keeps the type it was built with.
    /// </summary>
    public ActivityData(ActivityType inType)
    {
        this.type = inType;
    }
    public ActivityType type { get; private set; }
}

public class ActivityDataManager
{
    const string DB_NAME = "activity_new_flags";
    SimpleKeyValueDBWrapper dbWrapper;
    public List<ActivityData> activityList = new List<ActivityData>();
    public List<ActivityData> activityWholeList = new List<ActivityData>();
    /// <summary>
    /// Keys are ActivityType values cast to int, and the constructor seeds every enum value. The
    /// indexers below therefore do not throw for any registered type.
    /// </summary>
    Dictionary<int, bool> show_flag_dic = new Dictionary<int, bool>();
    Dictionary<int, IActivityProxy> proxy_dic = new Dictionary<int, IActivityProxy>();

    public ActivityDataManager()
    {
        Array vals = Enum.GetValues(typeof(ActivityType));
        foreach (int val in vals)
        {
            show_flag_dic[val] = false;
        }
    }

    private static ActivityDataManager _instance = null;
    /// <summary>
    /// Created on the first call and shared from then on; ActivityDialog and ActivityListItem both
    /// reach the manager through here.
    /// </summary>
    public static ActivityDataManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ActivityDataManager();
        }
        return _instance;
    }

    public void RegisterActivityProxy(ActivityType type, IActivityProxy proxy)
    {
        int key = (int)type;
        // The first proxy registered for a type wins, and later registrations for that type are
        // ignored.
        if (!proxy_dic.ContainsKey(key))
        {
            proxy_dic.Add(key, proxy);
        }
    }
    /// <summary>
    /// Only proxies are removed; show flags and the two lists keep their last contents.
    /// </summary>
    public void Clear()
    {
        proxy_dic.Clear();
    }

    /// <summary>
    /// Returns true if any proxy's IsOpen differs from the stored flag, and updates the flag as it
    /// goes. A second call right after returns false unless a proxy changed in between.
    /// </summary>
    public bool CheckRecreateAll()
    {
        bool bChanged = false;
        Dictionary<int, IActivityProxy>.Enumerator iter = proxy_dic.GetEnumerator();
        while (iter.MoveNext())
        {
            int key = iter.Current.Key;
            IActivityProxy proxy = iter.Current.Value;

            bool isOpen = proxy.IsOpen();

            if(show_flag_dic[key] != isOpen)
            {
                show_flag_dic[key] = isOpen;
                bChanged = true;
            }
        }

        return bChanged;
    }

    public void RecreateAllActivities()
    {
        activityList.Clear();
        activityWholeList.Clear();
        Dictionary<int, IActivityProxy>.Enumerator iter = proxy_dic.GetEnumerator();
        while (iter.MoveNext())
        {
            int key = iter.Current.Key;
            IActivityProxy proxy = iter.Current.Value;
            ActivityData item = proxy.GetActivityData();
            // Hidden activities still go into the whole list, so lookups by type or view id can
            // find activities that are not shown.
            bool isShow = show_flag_dic[key];
            if (isShow)
            {
                activityList.Add(item);
            }
            activityWholeList.Add(item);
        }
        activityList.Sort(new Comparison<ActivityData>(CompareActivityData));
        activityWholeList.Sort(new Comparison<ActivityData>(CompareActivityData));
    }
    /// <summary>
    /// Orders by ascending enum value; for types 3 and 5 it returns -2, so 3 comes first.
    /// </summary>
    int CompareActivityData(ActivityData dataA, ActivityData dataB)
    {
        return (int)dataA.type - (int)dataB.type;
    }

    public ActivityData GetActivityData(ActivityType type)
    {
        // Returns null if the lists have not been rebuilt or no entry has this type.
        return activityWholeList.Find((obj)=> { return obj.type == type; });
    }

    public ActivityData GetActivityData(GUIViewId viewID)
    {
        return activityWholeList.Find((obj) => { return obj.subViewID == viewID; });
    }

    /// <summary>
    /// True if any open proxy reports a notification or its activity counts as new; closed proxies
    /// are skipped.
    /// </summary>
    public bool HasNotifyHint()
    {
        bool bNotifyHint = false;
        Dictionary<int, IActivityProxy>.Enumerator iter = proxy_dic.GetEnumerator();
        while(iter.MoveNext())
        {
            int key = iter.Current.Key;
            IActivityProxy proxy = iter.Current.Value;
            if(proxy.IsOpen())
            {
                bNotifyHint = bNotifyHint || proxy.HasNotify();        
                bNotifyHint = bNotifyHint || IsNewActivity((ActivityType)key);
            }
        }

        return bNotifyHint;
    }

    public bool HasNotifyHint(ActivityType type)
    {
        int key = (int)type;
        // The dictionary indexer throws KeyNotFoundException when no proxy is registered for the
        // type.
        IActivityProxy proxy = proxy_dic[key];
        return proxy.HasNotify();
    }

    public bool IsNewActivity(ActivityType type)
    {
        ActivityData activityData = GetActivityData(type);
        if (null == activityData || !activityData.checkNew)
            return false;

        int key = (int)type;
        IActivityProxy proxy = proxy_dic[key];
        ulong actStartTime = proxy.GetStartTime();

        // The stored value is the type name followed by the start time last seen, as written by
        // UncheckNewFlag.
        string column = Utils.GetPlayerConfig(DB_NAME, type.ToString(), string.Empty);
        if (!string.IsNullOrEmpty(column))
        {
            // A stored value with no time suffix counts as new only while the start time is
            // nonzero.
            if (column.Length <= type.ToString().Length)
                return actStartTime != 0;

            // For name "ABC" and stored "ABC100", the suffix is 100; a current start time of 150
            // is new, while 100 is not. A non-digit suffix makes ulong.Parse throw.
            string timeStr = column.Substring(type.ToString().Length);
            ulong checkTime = ulong.Parse(timeStr);
            return actStartTime > checkTime;
        }
        // Nothing stored yet means the player has never opened it, so it is new.
        return true;
    }

    public void UncheckNewFlag(ActivityType type)
    {
        int key = (int)type;
        IActivityProxy proxy = proxy_dic[key];
        ulong actStartTime = proxy.GetStartTime();
        // Appends the start time digits to the type name; this is the format IsNewActivity parses.
        string value = type.ToString() + actStartTime;
        Utils.WritePlayerConfig(DB_NAME, type.ToString(), value);
    }

    public bool IsShouldShowCountDown(ActivityType type)
    {
        int key = (int)type;
        IActivityProxy proxy = proxy_dic[key];
        return proxy.IsShowCountDown();
    }

    public int GetRemainingTime(ActivityType type)
    {
        int key = (int)type;
        IActivityProxy proxy = proxy_dic[key];
        return proxy.GetRemainingTime();
    }

}
