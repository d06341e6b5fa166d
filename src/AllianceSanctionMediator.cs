/*
 * Shows a dialog counting down until the player may join an alliance again, refreshed on each
 * heartbeat, and closes it once server time reaches that moment.
 */
using UnityEngine;

public class AllianceSanctionMediator : Mediator<AllianceSanctionDialog>
{
    /// <summary>
    /// Set after the close request so later heartbeats stop updating a closing dialog.
    /// </summary>
    bool isClosing = false;

    public AllianceSanctionMediator()
    {

    }

    public override void OnOpen(object param)
    {         
        AddListener(EventId.HeartBeat, UpdateCooldown);

        // Called at once so the countdown shows without waiting for the first heartbeat.
        UpdateCooldown(null);
    }

    void UpdateCooldown(object param)
    {
        if(isClosing == true)
        {
            return;
        }

        ulong curServerTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        ulong endTime = (ulong)App.ProxyMgr.PlayerProxy.player.canJoinAllianceAt;

        if(curServerTime >= endTime)
        {
            View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
            isClosing = true;
        }

        // Clamped to 0 once the end time is reached; for example, end 1000 and current 940 give
        // 60.
        int cooldown = curServerTime >= endTime ? 0 : (int)(endTime - curServerTime);

        View.SetData(DI18n.T("popup.alliance.cooldown_tip") + TimeFormatter.FormatH2M2S2Trim(cooldown));
    }
}
