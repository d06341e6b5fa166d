/*
 * Runs another enumerator through Task.Recursion and calls a callback once per step, yielding one
 * frame between steps so the callback keeps pace with the wrapped work.
 */
using UnityEngine;
using System.Collections;

public class AdjointTask : Task
{
    private IEnumerator other;

    private System.Action onEnumerate;

    public AdjointTask(IEnumerator other, System.Action onEnumerate)
    {
        Utils.AssertNotNull(other, onEnumerate);

        this.other = other;
        this.onEnumerate = onEnumerate;
    }

    public override IEnumerator Exec()
    {
        IEnumerator exec = Task.Recursion(other);

        while (exec.MoveNext())
        {
            if (onEnumerate != null)
            {
                try
                {
                    onEnumerate();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    // A throwing callback is logged and then dropped, so the wrapped work still
                    // runs to the end without it.
                    onEnumerate = null;
                }
            }

            yield return null;
        }
    }
}
