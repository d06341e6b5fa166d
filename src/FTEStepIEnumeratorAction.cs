/*
 * Wraps a coroutine as a step whose Exec yields it, ending when that coroutine ends.
 */
using UnityEngine;
using System.Collections;
public class FTEStepIEnumeratorAction : FTEStepBase
{
    private IEnumerator cor;

    public FTEStepIEnumeratorAction(IEnumerator cor)
    {
        this.cor = cor;
    }

    public override IEnumerator Exec()
    {
        yield return cor;
    }
}
