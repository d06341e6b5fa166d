using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of work run as a coroutine: hand Exec() to TaskMgr.Exec or yield it from another
/// coroutine.
/// </summary>
public class Task
{
    /// <summary>
    /// Outcome of a task that can fail, read after its Exec has ended.
    /// </summary>
    public enum TaskState
    {
        NotStart,
        Running,
        Succeeded,
        Failed,
    }

    public virtual IEnumerator Exec()
    {
        yield break;
    }

    /// <summary>
    /// Waits the given number of seconds.
    /// </summary>
    public static IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }

    /// <summary>
    /// Waits the given number of frames.
    /// </summary>
    public static IEnumerator WaitForFrames(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Runs task, then calls then.
    /// </summary>
    public static IEnumerator Append(IEnumerator task, Action then)
    {
        yield return task;
        if (then != null)
        {
            then();
        }
    }

    /// <summary>
    /// Flattens a coroutine: every enumerator it yields is run in place, depth first, so each
    /// MoveNext of the result is one step of the innermost running one. An AsyncOperation is
    /// waited for until done; any other yielded value is passed on.
    /// </summary>
    public static IEnumerator Recursion(IEnumerator routine)
    {
        Stack<IEnumerator> stack = new Stack<IEnumerator>();
        stack.Push(routine);
        while (stack.Count > 0)
        {
            IEnumerator top = stack.Peek();
            if (!top.MoveNext())
            {
                stack.Pop();
                continue;
            }

            object current = top.Current;
            IEnumerator nested = current as IEnumerator;
            if (nested != null)
            {
                stack.Push(nested);
                continue;
            }

            AsyncOperation op = current as AsyncOperation;
            if (op != null)
            {
                while (!op.isDone)
                {
                    yield return null;
                }
                continue;
            }

            yield return current;
        }
    }
}
