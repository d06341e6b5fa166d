/*
 * Holds process-wide static flags and settings that other code reads and writes directly, plus a
 * check for whether the caller runs on the main thread. App.Init stores the main thread here
 * first, and App.DoCleanUp calls Reset when the game restarts.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppEnv
{
    public static bool UseAssetBundle { get { return true; } }
    public static bool IsDebug = false;
    /// <summary>
    /// When true, App.HandleAppLog also writes logs to the local file and screen dumpers; errors
    /// and exceptions go to the remote dumper either way.
    /// </summary>
    public static bool DoDumpLogFile = false;
    public static bool ShowHideAllUIFlag = false;
    public static string LocalResHttpServerUrl = "10.0.6.50";

    public static bool BattleVerbose = false;
    public static bool MarchTimeVerbose = false;

    public static bool LoginBot = false;
    /// <summary>
    /// Only when both FTE flags are false can App.OnAndroidEscape close the current dialog.
    /// </summary>
    public static bool IsFTE = false;
    public static bool IsTriggerFTE = false;
    public static bool IsFTEFakeFode = false;
    
    public static bool ChoosingRealm = false;
    public static bool Reconnecting = false;
    public static bool ClosePayment = false;

    public static bool IsPublication = false;
    public static bool IsInIPV6 = false;

    /// <summary>
    /// 是否为主线程
    /// </summary>
    public static bool IsInMainThread
    {
        get
        {
            // Until App.Init assigns mainThread, every caller counts as the main thread.
            if (mainThread == null)
            {
                return true;
            }

            var currentThread = System.Threading.Thread.CurrentThread;
            return object.ReferenceEquals(currentThread, mainThread);
        }
    }
    public static System.Threading.Thread mainThread;

    /// <summary>
    /// 是否可以点击移动场景
    /// </summary>
    public static bool SceneGestureEnabled
    {
        get { return _sceneGestureEnabled; }
        set { _sceneGestureEnabled = value; }
    }
    private static bool _sceneGestureEnabled = true;

    public static void Reset()
    {
        SceneGestureEnabled = true;
    }
    
    public static bool BuildingFunctionNotAviYet(string buildingName)
    {
        if (string.IsNullOrEmpty(buildingName))
        {
            return false;
        }
        return false;
    }

    public static bool SuppressHUD = false;

    public static Dictionary<uint, string> realmNameDict = new Dictionary<uint, string>();
}
