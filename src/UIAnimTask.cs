/*
 * Wraps a UI animation coroutine as a task that, when executed, runs the coroutine and then calls
 * completeCallback once. It also carries a conflict-check delegate with its parameter, and an
 * interrupt handler with the animations it interrupts and resets.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class UIAnimTask : Task {

	public enum UIAnimType {
		ConsoleMenuMarchTeamRaiseUp,//主菜单行军队列上推下推
		OpenCityInfoView,//打开城池面板
		TroopTrainingContent,//正在训练面板的界面优化动画
		JobAddRemoved,
	}

	public enum UIAnimConflictType {
		None,
		Queue,
		InterrputAndInsert,
		Reject
	}

	public UIAnimType animType;
	public IEnumerator animTask;
	public List<BaseAnimation> anims = new List<BaseAnimation>();
	public CheckConflictHandler checkConflictHandler;
	public InterruptHandler interruptHandler;
	public object conflictPara;
	public Action<UIAnimTask> completeCallback;

	public UIAnimTask(UIAnimType animType) {
		this.animType = animType;
	}

	public UIAnimTask(UIAnimType animType, IEnumerator animTask, CheckConflictHandler checkConflictHdl = null, object conflictPara = null) {
		this.animTask = animTask;
		this.animType = animType;
		this.checkConflictHandler = checkConflictHdl;
		this.conflictPara = conflictPara;
	}

	public override IEnumerator Exec() {
		yield return animTask;
		if (completeCallback != null) {
			// The callback is cleared before it runs, so each assignment fires at most once even
			// if Exec runs again.
			var callback = completeCallback;
			completeCallback = null;
			callback(this);
		}
	}

	public IEnumerator Interrupt() {
		// With no interrupt handler nothing happens. Otherwise the animations are interrupted, the
		// handler coroutine runs to completion, and then every animation is reset.
		if (interruptHandler != null) {
			foreach (var anim in anims) {
				anim.Interrupt();
			}
			yield return interruptHandler();
			foreach (var anim in anims) {
				anim.Reset();
			}
		}
	}

	public delegate UIAnimConflictType CheckConflictHandler(object conflictPara);
	public delegate IEnumerator InterruptHandler();
}
