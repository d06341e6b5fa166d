/*
 * A plain holder that pairs one log message with its stack trace and Unity log type.
 */
using UnityEngine;

public class GUILogData
{
    public LogType type;
    public string logString;
    public string stackString;
    
    public GUILogData(string _logStr, string _stackStr, LogType _type)
    {
        type = _type;
        logString = _logStr;
        stackString = _stackStr;
    }
}
