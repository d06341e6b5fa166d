/*
 * Refreshes GeneralProxy's general upgrade flag when march teams are received or player items are
 * updated. Both events trigger the same refresh and ignore their param.
 */
using UnityEngine;
using common;
using proto_structs;

public class MiscModule : Module {
    private int preSkillPoint;

    public MiscModule() {
    }

    private void Start() {
        AddListener(EventId.MarchTeamsReceived, OnMarchTeamsReceived);
        AddListener(EventId.PlayerItemsUpdated, OnPlayerItemsUpdated);
    }

    private void OnMarchTeamsReceived(object param) {
        App.ProxyMgr.GeneralProxy.RefreshGeneralUpgradeFlag();
    }

    private void OnPlayerItemsUpdated(object param) {
        App.ProxyMgr.GeneralProxy.RefreshGeneralUpgradeFlag();
    }
}
