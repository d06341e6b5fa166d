/*
 * Loads one prefab by name as a GameObject through App.ResMgr and exposes progress as a State.
 * Callers run Load as a coroutine, then read state and go once it finishes.
 */
using System.Collections;
using UnityEngine;

public class GoLoader
{
    public enum State
    {
        Idle,
        Loading,
        LoadSuccess,
        LoadFailed
    }

    private string _pfbName;
    public GameObject go;
    private State _state;

    public GoLoader(string pfbName)
    {
        _pfbName = pfbName;
    }

    public State state
    {
        get { return _state; }
    }

    public string pfbName
    {
        get { return _pfbName; }
    }

    /// <summary>
    /// Sets Loading before starting the request, then yields one frame at a time until a callback
    /// moves the state out of Loading. If the loader finishes synchronously, the loop is skipped.
    /// </summary>
    public IEnumerator Load()
    {
        _state = State.Loading;
        App.ResMgr.LoadAsync<GameObject>(this, _pfbName, (ago) =>
        {
            if (ago)
            {
                go = ago;
                _state = State.LoadSuccess;
            }
            else
            {
                _state = State.LoadFailed;
            }
        },
        error =>
        {
            _state = State.LoadFailed;
            DebugLogger.LogError("#LoadError " + _pfbName + ": " + error, DebuggerType.Common);
        });

        while (_state == State.Loading)
        {
            yield return null;
        }

        // A null GameObject from the success callback is only logged here. The error callback has
        // already logged its own message.
        if (_state != State.LoadSuccess)
        {
            DebugLogger.LogError("#LoadError " + _pfbName, DebuggerType.Common);
        }
    }
}
