/*
 * Drives the alliance boss call dialog. It takes a boss page item and two remaining-count ints
 * from the open parameter and gives them to the view. It also wires two handlers that send the
 * same open-boss request with mode 1 or 2, and both close every dialog on success.
 */
using UnityEngine;
using EventKit;

public class AllianceCallMediator : Mediator<AllianceCallDialog> {

	public override void OnRegister() {
		base.OnRegister ();
	}

	public override void OnOpen(object param) {
		base.OnOpen (param);
		View.Init ();
		var paramsArray = param as System.Collections.ArrayList;
		// Any other parameter shape leaves the view initialised but with no data and no handlers
		// set.
		if (paramsArray == null || paramsArray.Count != 3)
			return;

		var data = (AllianceBossPageItem)paramsArray [0];
		var remainOpenTimes = (int)paramsArray [1];
		var remainJoinTimes = (int)paramsArray [2];

		View.allianceCallBossHandler = OnAllianceCall;
		View.goldCallHandler = OnGoldCall;

		// SetData takes the join count before the open count, the reverse of their order in the
		// parameter.
		View.SetData (data, remainJoinTimes, remainOpenTimes);
	}

	public override void OnOpened() {
		base.OnOpened ();
	}

	public override void OnBeforeRemove() {
		base.OnBeforeRemove ();
	}

	public override void OnRemove() {
		base.OnRemove ();
	}

	void OnAllianceCall(string bossId) {
		SocketMgr.SuccessCallback successCbk = () => {
			App.GUIMgr.CloseAllDialogs (null);
		};
		App.ProxyMgr.AllianceBossProxy.ReqOpenBoss (bossId, 1, successCbk);
	}

	void OnGoldCall(string bossId) {
		SocketMgr.SuccessCallback successCbk = () => {
			App.GUIMgr.CloseAllDialogs (null);
		};
		// This differs from OnAllianceCall only in the mode argument, 2 instead of 1.
		App.ProxyMgr.AllianceBossProxy.ReqOpenBoss (bossId, 2, successCbk);
	}

}
