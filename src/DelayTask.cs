using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a coroutine after waiting the given number of seconds.
/// </summary>
public class DelayTask : Task
{
    private IEnumerator _task;
    private float _delay;

    public DelayTask(IEnumerator task, float delay)
    {
        _task = task;
        _delay = delay;
    }

    public override IEnumerator Exec()
    {
        if (_delay > 0f)
        {
            yield return new WaitForSeconds(_delay);
        }
        if (_task != null)
        {
            yield return _task;
        }
    }
}
