/*
 * Caches per-activity open flags, notification flags, start times and end times pushed from Lua
 * tables, keyed by activity type as int. Getters return false or 0 for types never received.
 * StartLuaChecking looks up the Lua "activityDataManager" table, calls its Instance function and
 * then calls StartChecking on that instance. Each Update method merges entries into its
 * dictionary; types missing from a table keep their earlier values.
 */
using System.Collections.Generic;
using SLua;


public class ActivityLuaManager
{
    private Dictionary<int, bool> openDic = new Dictionary<int, bool>();
    private Dictionary<int, bool> notifyDic = new Dictionary<int, bool>();
    private Dictionary<int, ulong> startTimeDic = new Dictionary<int, ulong>();
    private Dictionary<int, ulong> endTimeDic = new Dictionary<int, ulong>();

    public ActivityLuaManager()
    {

    }

    private static ActivityLuaManager instance = null;
    public static ActivityLuaManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ActivityLuaManager();
        }
        return instance;
    }

    public void StartLuaChecking()
    {
        LuaTable sharedState = LuaGameManager.instance().GetState().getTable("activityDataManager");
        LuaTable manager = sharedState.invoke("Instance") as LuaTable;
        // The instance is passed as the first argument, matching a Lua method call with self.
        manager.invoke("StartChecking", manager);
    }

    public void UpdateOpen(LuaTable table)
    {
        Utils.Foreach(table, ForeachOpen);
    }

    /// <summary>
    /// Lua numbers arrive as double and are cast to the int key, for example 3.0 becomes 3. A
    /// non-number key or non-bool value makes the cast throw InvalidCastException.
    /// </summary>
    void ForeachOpen(LuaTable.TablePair pair)
    {
        double key = (double)pair.key;
        bool val = (bool)pair.value;
        openDic[(int)key] = val;
    }

    public void UpdateNotify(LuaTable table)
    {
        Utils.Foreach(table, ForeachNotify);
    }

    void ForeachNotify(LuaTable.TablePair pair)
    {
        double key = (double)pair.key;
        bool val = (bool)pair.value;
        notifyDic[(int)key] = val;
    }

    public void UpdateStartTime(LuaTable table)
    {
        Utils.Foreach(table, ForeachStartTime);
    }

    void ForeachStartTime(LuaTable.TablePair pair)
    {
        double key = (double)pair.key;
        // The double is truncated to ulong, so 12.9 becomes 12.
        ulong val = (ulong)(double)pair.value;
        startTimeDic[(int)key] = val;
    }

    public void UpdateEndTime(LuaTable table)
    {
        Utils.Foreach(table, ForeachEndTime);
    }

    void ForeachEndTime(LuaTable.TablePair pair)
    {
        double key = (double)pair.key;
        ulong val = (ulong)(double)pair.value;
        endTimeDic[(int)key] = val;
    }

    public bool GetOpen(ActivityType type)
    {
        int key = (int)type;
        // Types Lua never reported count as closed.
        if (openDic.ContainsKey(key))
        {
            return openDic[key];
        }
        return false;
    }

    public bool GetNotify(ActivityType type)
    {
        int key = (int)type;
        if (notifyDic.ContainsKey(key))
        {
            return notifyDic[key];
        }
        return false;
    }

    public ulong GetStartTime(ActivityType type)
    {
        int key = (int)type;
        if (startTimeDic.ContainsKey(key))
        {
            return startTimeDic[key];
        }
        // 0 stands for "no start time received".
        return 0;
    }

    public ulong GetEndTime(ActivityType type)
    {
        int key = (int)type;
        if (endTimeDic.ContainsKey(key))
        {
            return endTimeDic[key];
        }
        return 0;
    }
}
