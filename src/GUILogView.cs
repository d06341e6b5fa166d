using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game log of DEBUG builds: keeps the latest log entries (any thread may add them).
/// </summary>
public class GUILogView : MonoBehaviour
{
    private const int MAX_ENTRIES = 200;

    public class LogEntry
    {
        public string message;
        public string stackTrace;
        public LogType type;
    }

    private readonly object _lock = new object();
    private Queue<LogEntry> _entries = new Queue<LogEntry>();

    public void AddData(string logString, string stackTrace, LogType type)
    {
        LogEntry entry = new LogEntry();
        entry.message = logString;
        entry.stackTrace = stackTrace;
        entry.type = type;
        lock (_lock)
        {
            _entries.Enqueue(entry);
            while (_entries.Count > MAX_ENTRIES)
            {
                _entries.Dequeue();
            }
        }
    }
}
