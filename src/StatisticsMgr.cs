using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects play statistics in memory: the player's operations (taps, as "x,y,where") and the
/// round-trip times of server requests, per request.
/// </summary>
public class StatisticsMgr : MonoBehaviour
{
    public class RequestStat
    {
        public int count;
        public ulong totalMs;
        public ulong maxMs;
    }

    private List<string> _operations;
    private Dictionary<string, RequestStat> _requests;

    public void InitAllStatistics()
    {
        _operations = new List<string>();
        _requests = new Dictionary<string, RequestStat>();
    }

    public void AddOperationSample(string[] operations)
    {
        _operations.AddRange(operations);
    }

    /// <summary>
    /// keys name the sample from the most to the least specific, e.g. { "RqUserLogin", "Requests" }.
    /// </summary>
    public void AddRequestSample(string[] keys, ulong rttMs)
    {
        string key = string.Join("/", keys);
        RequestStat stat;
        if (!_requests.TryGetValue(key, out stat))
        {
            stat = new RequestStat();
            _requests.Add(key, stat);
        }
        stat.count++;
        stat.totalMs += rttMs;
        if (rttMs > stat.maxMs)
        {
            stat.maxMs = rttMs;
        }
    }
}
