// Stand-in for UnityEngine.Debug: logging to standard error, raising Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {

        public static void Log(object message) { Application.Emit(LogType.Log, message, null); }
        public static void LogWarning(object message) { Application.Emit(LogType.Warning, message, null); }
        public static void LogError(object message) { Application.Emit(LogType.Error, message, null); }
        public static void LogException(Exception exception) { Application.Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
}
