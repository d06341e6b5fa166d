using System;
using System.Collections.Generic;
using System.Reflection;
using SLua;
using UnityEngine;

/// <summary>
/// Owns the game's Lua state: binds the C# types that the [LuaBinder] class lists, runs the game's
/// Lua scripts and tells loading (EventId.LuaInitFinish) that Lua is ready.
/// </summary>
public class LuaGameManager
{
    /// <summary>
    /// The entry script, a TextAsset known to ResMgr; `require` finds the other scripts by name the
    /// same way.
    /// </summary>
    const string MAIN_SCRIPT = "LuaMain";

    static LuaGameManager _instance;

    LuaState _state;

    public static LuaGameManager instance()
    {
        if (_instance == null)
        {
            _instance = new LuaGameManager();
        }
        return _instance;
    }

    /// <summary>
    /// Null until InitAllManager has run, and again after DestroyAllManager.
    /// </summary>
    public LuaState GetState()
    {
        return _state;
    }

    public void InitAllManager()
    {
        DestroyAllManager();
        _state = new LuaState();
        LuaState.loaderDelegate = LoadScript;
        foreach (Action<IntPtr> reg in GetBindList())
        {
            reg(_state.L);
        }
        if (LoadScript(MAIN_SCRIPT) != null && _state.doString("return require '" + MAIN_SCRIPT + "'", MAIN_SCRIPT) != null)
        {
            Debug.Log("Lua: " + MAIN_SCRIPT + " loaded");
        }
        // The request scripts that the Lua screens send through, those that are there.
        foreach (string request in NetKit.ProtoConfig.GetLuaCareRequestFileConfig())
        {
            if (LoadScript(request) != null)
            {
                _state.doString("require '" + request + "'", request);
            }
        }
        App.EventMgr.Post(EventId.LuaInitFinish, null);
        Debug.Log("Lua: LuaInitFinish posted");
    }

    public void DestroyAllManager()
    {
        if (_state != null)
        {
            _state.Dispose();
            _state = null;
        }
    }

    /// <summary>
    /// The binders of every class marked [LuaBinder], lowest order first (SLua's BindCustom, found
    /// as the runtime finds it); empty if there is none.
    /// </summary>
    static List<Action<IntPtr>> GetBindList()
    {
        List<KeyValuePair<int, Type>> binders = new List<KeyValuePair<int, Type>>();
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type == null)
                {
                    continue;
                }
                LuaBinderAttribute binder = (LuaBinderAttribute)Attribute.GetCustomAttribute(type, typeof(LuaBinderAttribute), false);
                if (binder != null)
                {
                    binders.Add(new KeyValuePair<int, Type>(binder.order, type));
                }
            }
        }
        binders.Sort((a, b) => a.Key.CompareTo(b.Key));

        List<Action<IntPtr>> list = new List<Action<IntPtr>>();
        foreach (KeyValuePair<int, Type> binder in binders)
        {
            MethodInfo getBindList = binder.Value.GetMethod("GetBindList", BindingFlags.Public | BindingFlags.Static);
            if (getBindList != null)
            {
                list.AddRange((Action<IntPtr>[])getBindList.Invoke(null, null));
            }
        }
        return list;
    }

    /// <summary>
    /// The bytes of the script asset `name`, or null when ResMgr does not list it.
    /// </summary>
    static byte[] LoadScript(string name)
    {
        ResMgr resMgr = App.ResMgr;
        if (resMgr == null || !resMgr.Inited || !resMgr.Contains(typeof(TextAsset), name))
        {
            return null;
        }
        TextAsset asset = resMgr.LoadSync<TextAsset>(name);
        return asset != null ? asset.bytes : null;
    }
}
