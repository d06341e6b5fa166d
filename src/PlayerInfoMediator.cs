/*
 * Connects the player-info dialog to player data and to the dialogs it leads to. OnRegister wires
 * the view's button callbacks and listens for the detail-info and player-update events. OnOpen
 * takes the player id, requests that player's details, and fills the view straight away with null
 * until the PlayerDetailInfo event brings the real record.
 */
using proto_structs;
using GDSKit;
using common;

public class PlayerInfoMediator : Mediator<PlayerInfoDialog>
{
    public PlayerInfoMediator() { }

    public override void OnRegister() {
        base.OnRegister();
        View.hdlOnBtnRenameClicked = OnBtnRenameClicked;
        View.hdlOnPlayerIconClicked = OnPlayerIconClicked;
        View.hdlOnEnterGloryClicked = OnBtnPlayerGloryClicked;
        AddListener(EventId.PlayerDetailInfo, OnPlayerDetailInfoReceived);
        AddListener(EventId.PlayerUpdate, OnNotifyCanUnlockGlory);
    }
    public override void OnOpen(object param)
    {
        // The id is read before base.OnOpen runs; a parameter that is not a string becomes null.
        string playerId = param as string;
        base.OnOpen(param);
        App.ProxyMgr.PlayerInfoProxy.GetPlayerDetailInfo(playerId);
        // Fills the view at once with a null record, so View.SetData has to accept null until the
        // requested details arrive.
        OnPlayerDetailInfoReceived(null);

        FTEMask.AddTrigger("NobilityClickNobilityButton", View.btnEnterGlory.gameObject);
    }

    public void OnPlayerDetailInfoReceived(object param)
    {
        RpPlayerDetailInfo rpPlayerDetailInfo = param as RpPlayerDetailInfo;
        View.SetData(rpPlayerDetailInfo);
    }
    //通知更新解锁勋章按钮
    void OnNotifyCanUnlockGlory(object param)
    {
        View.UpdateUnlockGloryUI();
    }

    public void OnBtnRenameClicked()
    {
        // Each button closes this dialog, ignoring a failed close, and then opens its target once
        // every dialog has closed.
        App.GUIMgr.CloseDialog(View.dialogId, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        App.GUIMgr.OpenDialog(GUIDialogId.PlayerRename, null, null, null, GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed);
    }

    public void OnPlayerIconClicked()
    {
        App.GUIMgr.CloseDialog(View.dialogId, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        App.GUIMgr.OpenDialog(GUIDialogId.PlayerChangeIcon, null, null, null, GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed);
    }

    public void OnBtnPlayerGloryClicked()
    {
        App.GUIMgr.CloseDialog(View.dialogId, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        App.GUIMgr.OpenDialog(GUIDialogId.PlayerGloryDialog, null, null, null, GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed);
    }
}
