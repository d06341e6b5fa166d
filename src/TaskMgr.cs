using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs tasks on the engine's coroutines, and runs on the main thread, at its next frame, the work
/// that other threads (HTTP, socket, platform callbacks) hand over.
/// </summary>
public class TaskMgr : MonoBehaviour
{
    private readonly object _lock = new object();
    private List<Action> _mainThreadTasks = new List<Action>();
    private List<Action> _running = new List<Action>();

    public Coroutine Exec(IEnumerator task)
    {
        return StartCoroutine(task);
    }

    public Coroutine Exec(Task task)
    {
        return StartCoroutine(task.Exec());
    }

    /// <summary>
    /// onCompleted runs when the task has ended.
    /// </summary>
    public Coroutine Exec(IEnumerator task, Action onCompleted)
    {
        return StartCoroutine(RunThen(task, onCompleted));
    }

    private IEnumerator RunThen(IEnumerator task, Action onCompleted)
    {
        yield return task;
        if (onCompleted != null)
        {
            onCompleted();
        }
    }

    /// <summary>
    /// May be called from any thread.
    /// </summary>
    public void AddMainThreadTasks(Action task)
    {
        if (task == null)
        {
            return;
        }
        lock (_lock)
        {
            _mainThreadTasks.Add(task);
        }
    }

    public void ClearAllTasks()
    {
        StopAllCoroutines();
        lock (_lock)
        {
            _mainThreadTasks.Clear();
        }
    }

    void Update()
    {
        lock (_lock)
        {
            if (_mainThreadTasks.Count == 0)
            {
                return;
            }
            List<Action> swap = _running;
            _running = _mainThreadTasks;
            _mainThreadTasks = swap;
        }

        foreach (Action task in _running)
        {
            try
            {
                task();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        _running.Clear();
    }
}
