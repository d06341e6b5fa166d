/*
 * Calls every registered callback once per frame through one multicast event, and posts a
 * HeartBeat event each second.
 */
using UnityEngine;

public class UpdateMgr : MonoBehaviour {
    public delegate void UpdateDelegate();
    private event UpdateDelegate UpdateHandler;
	
    void Start() {
        // The method is looked up by name, so renaming HeartbeatInvoker stops the heartbeat.
        InvokeRepeating("HeartbeatInvoker", 0f, 1f);
    }

    void HeartbeatInvoker() {
        App.EventMgr.Post(EventId.HeartBeat, null);
    }

    void Update() {
        // The event is null when nothing is registered or after ClearAll.
        if(UpdateHandler != null) {
            UpdateHandler();
        }
    }

    public void AddUpdate(UpdateDelegate updater) {
        UpdateHandler += updater;
    }

    public void RmvUpdate(UpdateDelegate updater) {
        UpdateHandler -= updater;
    }

    public void ClearAll() {
        UpdateHandler = null;
    }
}
