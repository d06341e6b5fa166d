/*
 * Forwards each HeartBeat event to JobProxy.LocalHeartBeat, ignoring the event's param.
 */
using System;

public class JobWatchModule : Module {
	public JobWatchModule() {
	}

	private void Start() {
		AddListener(EventId.HeartBeat, OnHeartBeat);
	}

	private void OnHeartBeat(Object param) {
		App.ProxyMgr.JobProxy.LocalHeartBeat();
	}
}
