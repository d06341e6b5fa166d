using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs interface animations one kind at a time. A task started while another of its kind runs
/// asks the running task's checkConflictHandler (with its own conflictPara) what to do: run
/// beside it (None), wait behind it (Queue), interrupt it and run now (InterrputAndInsert), or
/// be dropped (Reject). A running task without a handler queues the new one.
/// </summary>
public class UIAnimMgr
{
    private class Running
    {
        public UIAnimTask task;
        public Coroutine coroutine;
    }

    private Dictionary<UIAnimTask.UIAnimType, List<Running>> _running = new Dictionary<UIAnimTask.UIAnimType, List<Running>>();
    private Dictionary<UIAnimTask.UIAnimType, Queue<UIAnimTask>> _queued = new Dictionary<UIAnimTask.UIAnimType, Queue<UIAnimTask>>();

    public void StartAnim(UIAnimTask task)
    {
        List<Running> running = GetRunning(task.animType);
        if (running.Count == 0)
        {
            Run(task);
            return;
        }

        UIAnimTask current = running[running.Count - 1].task;
        UIAnimTask.UIAnimConflictType conflict = current.checkConflictHandler != null
            ? current.checkConflictHandler(task.conflictPara)
            : UIAnimTask.UIAnimConflictType.Queue;

        switch (conflict)
        {
            case UIAnimTask.UIAnimConflictType.None:
                Run(task);
                break;
            case UIAnimTask.UIAnimConflictType.Queue:
                GetQueue(task.animType).Enqueue(task);
                break;
            case UIAnimTask.UIAnimConflictType.InterrputAndInsert:
                App.TaskMgr.Exec(InterruptAndRun(task));
                break;
            case UIAnimTask.UIAnimConflictType.Reject:
                break;
        }
    }

    /// <summary>
    /// Drops the queued tasks of the kind and interrupts the running ones.
    /// </summary>
    public IEnumerator InterruptAllOfKind(UIAnimTask.UIAnimType animType)
    {
        GetQueue(animType).Clear();
        yield return InterruptRunning(animType);
    }

    /// <summary>
    /// Forgets every running and queued task (on a scene switch), without stopping them.
    /// </summary>
    public void ResetFlags()
    {
        _running.Clear();
        _queued.Clear();
    }

    public void DoCleanUp()
    {
        foreach (List<Running> list in _running.Values)
        {
            foreach (Running r in list)
            {
                StopCoroutine(r);
            }
        }
        ResetFlags();
    }

    private IEnumerator InterruptAndRun(UIAnimTask task)
    {
        yield return InterruptRunning(task.animType);
        Run(task);
    }

    private IEnumerator InterruptRunning(UIAnimTask.UIAnimType animType)
    {
        List<Running> running = GetRunning(animType);
        Running[] interrupted = running.ToArray();
        running.Clear();
        foreach (Running r in interrupted)
        {
            StopCoroutine(r);
            yield return r.task.Interrupt();
        }
    }

    private void Run(UIAnimTask task)
    {
        Running r = new Running();
        r.task = task;
        GetRunning(task.animType).Add(r);
        r.coroutine = App.TaskMgr.Exec(RunCo(r));
    }

    private IEnumerator RunCo(Running r)
    {
        yield return r.task.Exec();

        List<Running> running = GetRunning(r.task.animType);
        if (!running.Remove(r))
        {
            // Interrupted or forgotten meanwhile.
            yield break;
        }

        Queue<UIAnimTask> queue = GetQueue(r.task.animType);
        if (running.Count == 0 && queue.Count > 0)
        {
            Run(queue.Dequeue());
        }
    }

    private void StopCoroutine(Running r)
    {
        if (r.coroutine != null && App.TaskMgr != null)
        {
            App.TaskMgr.StopCoroutine(r.coroutine);
        }
    }

    private List<Running> GetRunning(UIAnimTask.UIAnimType animType)
    {
        List<Running> list;
        if (!_running.TryGetValue(animType, out list))
        {
            list = new List<Running>();
            _running.Add(animType, list);
        }
        return list;
    }

    private Queue<UIAnimTask> GetQueue(UIAnimTask.UIAnimType animType)
    {
        Queue<UIAnimTask> queue;
        if (!_queued.TryGetValue(animType, out queue))
        {
            queue = new Queue<UIAnimTask>();
            _queued.Add(animType, queue);
        }
        return queue;
    }
}
