/*
 * Two minimal tutorial steps: one waits a fixed duration through Task.Wait, and the other runs a
 * supplied coroutine as its whole step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FTEStepWait : FTEStepBase 
{
	private float duration;
	
	public FTEStepWait(float duration){
		this.duration = duration;
	}
	
	public override IEnumerator Exec() {
		yield return Task.Wait(duration);
	}
}

public class FTEStepCor : FTEStepBase 
{
	private IEnumerator cor;
	
	public FTEStepCor(IEnumerator cor){
		this.cor = cor;
	}
	
	public override IEnumerator Exec () {
		yield return cor;
	}
}
