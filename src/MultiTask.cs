using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs its sub tasks side by side on TaskMgr; Exec ends when the last of them has ended.
/// </summary>
public class MultiTask : Task
{
    private List<IEnumerator> _subTasks = new List<IEnumerator>();
    private int _running = 0;

    public void AddSubTask(IEnumerator task)
    {
        _subTasks.Add(task);
    }

    /// <summary>
    /// The sub task starts after delay seconds.
    /// </summary>
    public void AddSubTask(IEnumerator task, float delay)
    {
        _subTasks.Add(new DelayTask(task, delay).Exec());
    }

    public void AddSubTask(Task task)
    {
        _subTasks.Add(task.Exec());
    }

    public override IEnumerator Exec()
    {
        _running = _subTasks.Count;
        foreach (IEnumerator task in _subTasks)
        {
            App.TaskMgr.Exec(RunSubTask(task));
        }
        _subTasks.Clear();

        while (_running > 0)
        {
            yield return null;
        }
    }

    private IEnumerator RunSubTask(IEnumerator task)
    {
        try
        {
            if (task != null)
            {
                yield return task;
            }
        }
        finally
        {
            _running--;
        }
    }
}
