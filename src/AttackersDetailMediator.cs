/*
 * Shows the attackers detail dialog for one march by fetching its detail and alarm level from the
 * march proxy, then refreshes the dialog's timers on every heartbeat.
 */
using UnityEngine;

public class AttackersDetailMediator : Mediator<AttackersDetailDialog>
{
    private proto_structs.MarchInfo _march;
    private proto_structs.MarchDetailInfo _detail;
   
    public AttackersDetailMediator()
    {
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        AddListener(EventId.HeartBeat, OnHeartBeat);

        // Expects a MarchInfo; any other param leaves _march null and the id lookup below fails.
        _march = param as proto_structs.MarchInfo;
        _detail = App.ProxyMgr.MarchProxy.GetMarchDetail(_march.id);
        MarchProxy.AttackersAlarmLevelInfo alarmLevelInfo = App.ProxyMgr.MarchProxy.GetAlarmLevelInfo();

        View.SetData(_detail, _march, alarmLevelInfo);
    }

    // 计时更新
    public void OnHeartBeat(object param)
    {
        View.RefreshTime();
    }
}
