/*
 * Exposes the static members of App to Lua scripts by building a table named App whose entries are
 * callbacks with the Lua C-function signature. Each method wrapper reads its arguments from the
 * Lua stack starting at slot 1, calls the matching App member, pushes true followed by any result,
 * and returns how many values it pushed. Each property accessor does the same for one App member:
 * getters push true and the current value, and setters read the new value from slot 2. Exceptions
 * are caught and passed to the base class error helper so they do not escape into the Lua runtime.
 * Nothing here is reachable from Lua until reg has run against a Lua state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds only static callbacks plus the reg routine, and keeps no state of its own. Each callback
/// therefore depends only on the Lua stack it is handed and on App's static members. The base class
/// supplies the helpers used throughout: pushValue, checkType, checkEnum, error and the
/// table-building calls.
/// </summary>
public class Lua_App : SLua.LuaObject {
    public Lua_App() : base() {}
    /// <summary>
    /// The attribute marks the method as callable from native code, which ahead-of-time compiled
    /// platforms need before a static method can be handed to the Lua runtime as a function
    /// pointer. Every wrapper below carries it for the same reason.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int CreateCloudMask_s(IntPtr l) {
        // The try block covers argument reading, the App call and the pushes, so a failure at any
        // of these steps lands in the catch below rather than propagating into the Lua runtime.
        try {
          
            // No stack slots are read, so any arguments the Lua caller passes are ignored.
            App.CreateCloudMask();
            // The leading true is a status flag that the Lua side receives first, so a wrapper
            // around a void method pushes exactly one value.
            pushValue(l,true);
            // The return value is the count of values pushed onto the stack, here one: the status
            // flag alone.
            return 1;
        }
        catch(Exception e) {
            // error reports the exception to the Lua state, and its return value becomes this
            // callback's return, so the Lua caller gets a failure result instead of an unhandled
            // exception.
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int Init_s(IntPtr l) {
        try {
          
            // Same void pattern as CreateCloudMask_s: no slots read and one value pushed.
            App.Init();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int FileDepInit_s(IntPtr l) {
        try {
          
            // Same void pattern; whatever App.FileDepInit depends on must already be in place when
            // Lua calls it, because this wrapper checks nothing first.
            App.FileDepInit();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int ShowConnectServerErrorConfirm_s(IntPtr l) {
        try {
            // Slot 1 must convert to a RestartReason and slot 2 to a callback, so the Lua call
            // takes the form ShowConnectServerErrorConfirm(reason, fn).
            LoadingLogProxy.RestartReason a1;
            checkEnum(l,1,out a1);
            System.Action a2;
            // checkDelegate turns the Lua value in slot 2 into a System.Action, so App receives an
            // ordinary C# delegate that calls back into Lua when invoked.
            SLua.LuaDelegation.checkDelegate(l,2,out a2);
            App.ShowConnectServerErrorConfirm(a1,a2);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int ShowRestartConfirm_s(IntPtr l) {
        try {
            // The order here is string first, then RestartReason, the reverse of
            // ShowConnectServerErrorConfirm_s, which takes the enum first.
            System.String a1;
            checkType(l,1,out a1);
            LoadingLogProxy.RestartReason a2;
            checkEnum(l,2,out a2);
            App.ShowRestartConfirm(a1,a2);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int ShowConfirm_s(IntPtr l) {
        try {
            // The callback is in slot 1 and the string in slot 2. Passing them the other way round
            // in Lua makes the conversions below fail and the catch report the error.
            System.Action a1;
            SLua.LuaDelegation.checkDelegate(l,1,out a1);
            System.String a2;
            checkType(l,2,out a2);
            App.ShowConfirm(a1,a2);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int Quit_s(IntPtr l) {
        try {
            // Quit takes a QuitReason, not the RestartReason that Restart_s reads, so values of
            // the two enums are not interchangeable from Lua.
            LoadingLogProxy.QuitReason a1;
            checkEnum(l,1,out a1);
            App.Quit(a1);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int Restart_s(IntPtr l) {
        try {
            // Slot 1 is converted to a RestartReason before App.Restart runs, so a bad value fails
            // before any restart work starts.
            LoadingLogProxy.RestartReason a1;
            checkEnum(l,1,out a1);
            App.Restart(a1);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int DoCleanUp_s(IntPtr l) {
        try {
          
            // DoCleanUp, DoPrepare, DoAfterDownLoad and DepositLoad are all wrapped the same way:
            // no arguments, and only the status flag is returned.
            App.DoCleanUp();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int DoPrepare_s(IntPtr l) {
        try {
          
            App.DoPrepare();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int DoAfterDownLoad_s(IntPtr l) {
        try {
          
            App.DoAfterDownLoad();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int DepositLoad_s(IntPtr l) {
        try {
          
            App.DepositLoad();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int Update_s(IntPtr l) {
        try {
          
            // The wrapper ties this call to no frame timing, so each Lua call runs App.Update
            // exactly once, whenever the script makes it.
            App.Update();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int LateUpdate_s(IntPtr l) {
        try {
          
            // Same as Update_s: one call to App.LateUpdate per Lua call.
            App.LateUpdate();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int OnApplicationPause_s(IntPtr l) {
        try {
            System.Boolean a1;
            // Slot 1 is converted to a bool. For example, App.OnApplicationPause(true) from Lua
            // passes true straight through.
            checkType(l,1,out a1);
            App.OnApplicationPause(a1);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int PlatformSdkLoginCor_s(IntPtr l) {
        try {
          
            // The wrapper only obtains the IEnumerator and never advances it, so stepping it is
            // left to whatever receives the object pushed below.
            System.Collections.IEnumerator o = App.PlatformSdkLoginCor();
            pushValue(l,true);
            // Two values are returned, the status flag and the enumerator, so in Lua the first
            // result is the flag and the second the enumerator object.
            pushValue(l,o);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int EmptyPlatformBotLogin_s(IntPtr l) {
        try {
          
            // EmptyPlatformBotLogin and EmptyPlatformLogin return nothing to Lua beyond the status
            // flag.
            App.EmptyPlatformBotLogin();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int EmptyPlatformLogin_s(IntPtr l) {
        try {
          
            App.EmptyPlatformLogin();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int OnApplicationQuit_s(IntPtr l) {
        try {
          
            // Wrapped as a plain static call, so Lua can invoke App.OnApplicationQuit at any time,
            // not only at shutdown.
            App.OnApplicationQuit();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int OnGUI_s(IntPtr l) {
        try {
          
            // Each Lua call runs App.OnGUI once, just like the other lifecycle wrappers.
            App.OnGUI();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int HandleAppLog_s(IntPtr l) {
        try {
            // Slots 1 and 2 are both strings and are passed to App.HandleAppLog in slot order, so
            // swapping them in Lua goes undetected by the type checks.
            System.String a1;
            checkType(l,1,out a1);
            System.String a2;
            checkType(l,2,out a2);
            UnityEngine.LogType a3;
            // Slot 3 must convert to a UnityEngine.LogType.
            checkEnum(l,3,out a3);
            App.HandleAppLog(a1,a2,a3);
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int DeleteAllLogFiles_s(IntPtr l) {
        try {
          
            // No arguments; the result of the deletion is not reported back to Lua beyond the
            // status flag.
            App.DeleteAllLogFiles();
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_total_copy_file_count(IntPtr l) {
        try {
            // Getters push the flag and then the current value and return 2. The value is read at
            // call time, so later changes made from C# or Lua show up on the next read.
            pushValue(l,true);
            pushValue(l,App.total_copy_file_count);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_total_copy_file_count(IntPtr l) {
        try {
            System.Int32 v;
            // Setters read the new value from slot 2. For example, App.total_copy_file_count = 5
            // in Lua converts 5 to Int32 and assigns it.
            checkType(l,2,out v);
            // No range check is made, so any Int32 the conversion yields, negative included, is
            // stored as given.
            App.total_copy_file_count=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_current_copied_file_count(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.current_copied_file_count);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_current_copied_file_count(IntPtr l) {
        try {
            System.Int32 v;
            checkType(l,2,out v);
            // Same unchecked assignment as the total count; nothing here keeps
            // current_copied_file_count at or below total_copy_file_count.
            App.current_copied_file_count=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_GameObjectMgr(IntPtr l) {
        try {
            pushValue(l,true);
            // GameObjectMgr gets only a getter; reg passes null as its setter, so Lua cannot
            // replace it.
            pushValue(l,App.GameObjectMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_FileMirror(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.FileMirror);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_FileMirror(IntPtr l) {
        try {
            FileMirror v;
            // checkType converts slot 2 to a FileMirror, and the assignment replaces what
            // App.FileMirror holds for every later caller, C# or Lua.
            checkType(l,2,out v);
            App.FileMirror=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_NewFileMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.NewFileMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_NewFileMgr(IntPtr l) {
        try {
            NewFileManager v;
            checkType(l,2,out v);
            // Replacing NewFileMgr from Lua affects all code that reads App.NewFileMgr afterwards,
            // just as for FileMirror.
            App.NewFileMgr=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_ResMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.ResMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_ResMgr(IntPtr l) {
        try {
            ResMgr v;
            checkType(l,2,out v);
            // ResMgr is writable from Lua too; the new object is stored with no further checks.
            App.ResMgr=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_FileOperateMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.FileOperateMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_TaskMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.TaskMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_UIAnimMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.UIAnimMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_GUIMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.GUIMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_GUIMgr(IntPtr l) {
        try {
            GUIMgr v;
            checkType(l,2,out v);
            // GUIMgr is one of the few managers with a setter; most other managers are read-only.
            App.GUIMgr=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_SceneMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.SceneMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_EventMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.EventMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int set_EventMgr(IntPtr l) {
        try {
            EventKit.EventMgr v;
            checkType(l,2,out v);
            // The value must convert to EventKit.EventMgr, the namespaced type, before it is
            // assigned.
            App.EventMgr=v;
            pushValue(l,true);
            return 1;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_UpdateMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.UpdateMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_DownloadMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.DownloadMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_GDSMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.GDSMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_InputMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.InputMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_SoundMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.SoundMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_SoundRecordMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.SoundRecordMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_VoiceTalkPlayMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.VoiceTalkPlayMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_VoiceMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.VoiceMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_StatisticsMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.StatisticsMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_MainGo(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.MainGo);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_Game(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.Game);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_ProxyMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.ProxyMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_SocketMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.SocketMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_GameSettingMgr(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.GameSettingMgr);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_GameObjectPool(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.GameObjectPool);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_GameFormula(IntPtr l) {
        try {
            pushValue(l,true);
            pushValue(l,App.GameFormula);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_IsCloudMaskRunning(IntPtr l) {
        try {
            pushValue(l,true);
            // IsCloudMaskRunning is read-only from Lua and reflects App's state at the moment of
            // the read.
            pushValue(l,App.IsCloudMaskRunning);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static public int get_DumpPipe(IntPtr l) {
        try {
            pushValue(l,true);
            // DumpPipe is the last read-only member registered; like the others, it is pushed as
            // whatever object App currently exposes.
            pushValue(l,App.DumpPipe);
            return 2;
        }
        catch(Exception e) {
            return error(l,e);
        }
    }
	/// <summary>
	/// Must run once per Lua state before scripts use App. getTypeTable opens the App table, the
	/// addMember calls fill it, and createTypeMetatable finishes it, so these calls must stay in
	/// this order.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"App");
		// Method wrappers are registered without a name string, unlike the properties below, which
		// pass theirs explicitly.
		addMember(l,CreateCloudMask_s);
		addMember(l,Init_s);
		addMember(l,FileDepInit_s);
		addMember(l,ShowConnectServerErrorConfirm_s);
		addMember(l,ShowRestartConfirm_s);
		addMember(l,ShowConfirm_s);
		addMember(l,Quit_s);
		addMember(l,Restart_s);
		addMember(l,DoCleanUp_s);
		addMember(l,DoPrepare_s);
		addMember(l,DoAfterDownLoad_s);
		addMember(l,DepositLoad_s);
		addMember(l,Update_s);
		addMember(l,LateUpdate_s);
		addMember(l,OnApplicationPause_s);
		addMember(l,PlatformSdkLoginCor_s);
		addMember(l,EmptyPlatformBotLogin_s);
		addMember(l,EmptyPlatformLogin_s);
		addMember(l,OnApplicationQuit_s);
		addMember(l,OnGUI_s);
		addMember(l,HandleAppLog_s);
		addMember(l,DeleteAllLogFiles_s);
		// Named entries take a name, a getter, a setter or null, and false, which marks the member
		// as static. Both counters get setters and are read-write.
		addMember(l,"total_copy_file_count",get_total_copy_file_count,set_total_copy_file_count,false);
		addMember(l,"current_copied_file_count",get_current_copied_file_count,set_current_copied_file_count,false);
		// A null setter makes the entry read-only from Lua. Besides the two counters, only
		// FileMirror, NewFileMgr, ResMgr, GUIMgr and EventMgr are registered with setters.
		addMember(l,"GameObjectMgr",get_GameObjectMgr,null,false);
		addMember(l,"FileMirror",get_FileMirror,set_FileMirror,false);
		addMember(l,"NewFileMgr",get_NewFileMgr,set_NewFileMgr,false);
		addMember(l,"ResMgr",get_ResMgr,set_ResMgr,false);
		addMember(l,"FileOperateMgr",get_FileOperateMgr,null,false);
		addMember(l,"TaskMgr",get_TaskMgr,null,false);
		addMember(l,"UIAnimMgr",get_UIAnimMgr,null,false);
		addMember(l,"GUIMgr",get_GUIMgr,set_GUIMgr,false);
		addMember(l,"SceneMgr",get_SceneMgr,null,false);
		addMember(l,"EventMgr",get_EventMgr,set_EventMgr,false);
		addMember(l,"UpdateMgr",get_UpdateMgr,null,false);
		addMember(l,"DownloadMgr",get_DownloadMgr,null,false);
		addMember(l,"GDSMgr",get_GDSMgr,null,false);
		addMember(l,"InputMgr",get_InputMgr,null,false);
		addMember(l,"SoundMgr",get_SoundMgr,null,false);
		addMember(l,"SoundRecordMgr",get_SoundRecordMgr,null,false);
		addMember(l,"VoiceTalkPlayMgr",get_VoiceTalkPlayMgr,null,false);
		addMember(l,"VoiceMgr",get_VoiceMgr,null,false);
		addMember(l,"StatisticsMgr",get_StatisticsMgr,null,false);
		addMember(l,"MainGo",get_MainGo,null,false);
		addMember(l,"Game",get_Game,null,false);
		addMember(l,"ProxyMgr",get_ProxyMgr,null,false);
		addMember(l,"SocketMgr",get_SocketMgr,null,false);
		addMember(l,"GameSettingMgr",get_GameSettingMgr,null,false);
		addMember(l,"GameObjectPool",get_GameObjectPool,null,false);
		addMember(l,"GameFormula",get_GameFormula,null,false);
		addMember(l,"IsCloudMaskRunning",get_IsCloudMaskRunning,null,false);
		addMember(l,"DumpPipe",get_DumpPipe,null,false);
		// The null constructor argument gives Lua no way to create an App instance, so only the
		// static members registered above are reachable.
		createTypeMetatable(l,null, typeof(App));
	}
}
