using System;
using UnityEngine;

/// <summary>
/// Writes errors to the engine log, tagged with the part of the game they come from.
/// </summary>
public static class DebugLogger
{
    public static void LogError(string msg, DebuggerType type = DebuggerType.Common)
    {
        Debug.LogError("[" + type + "] " + msg);
    }

    public static void LogException(Exception e, DebuggerType type = DebuggerType.Common)
    {
        Debug.LogException(e);
    }
}
