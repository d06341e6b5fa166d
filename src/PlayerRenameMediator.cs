/*
 * Handles the rename dialog's requests for name checks, confirming, and closing. A name check is
 * passed to PlayerInfoProxy.CheckName, and the PlayerNameCheck event sends the reply back to the
 * view. Renaming first checks the gold cost. If that passes, it asks for confirmation and then
 * sends the rename. When the rename succeeds, the dialog closes and a toast shows the player's
 * current name.
 */
using System;
using System.Collections.Generic;
using proto_structs;

public class PlayerRenameMediator : Mediator<PlayerRenameDialog>
{
    public PlayerRenameMediator() { }
    public override void OnRegister()
    {
        base.OnRegister();
        View.hdlRenameBtnClicked = OnRenameBtnClicked;
        View.hdlCheckName = OnCheckPlayerName;
        View.hdlReturnBtnClicked = OnReturnBtnClicked;
        AddListener(EventId.PlayerNameCheck, OnPlayerNameCheckReceived);
    }
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.Init();
    }

    public void OnPlayerNameCheckReceived(object param)
    {
        RpCheckPlayerName rpCheckPlayerName = param as RpCheckPlayerName;
        View.SetCheckResult(rpCheckPlayerName);
    }

    //重命名按钮
    public void OnRenameBtnClicked(string name)
    {
        // Gold is checked only when HasRename() is true; if it is false, the rename goes to
        // confirmation with no gold check.
        if (App.ProxyMgr.PlayerProxy.HasRename() && App.ProxyMgr.PlayerProxy.player.gold < PlayerInfoProxy.ReanmeCostGold)
        {
            App.GUIMgr.OpenGoldNotEnough();
        }
        else
        {
            // The DoubleConfirm dialog gets the prompt text and the action to run on confirm; the
            // rename request is sent only from inside that action.
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(DI18n.T("dialog.rename.ask"), () =>
            {
                SocketMgr.SuccessCallback successCallback = () =>
                {
                    OnReturnBtnClicked();
                    Dictionary<string, object> paramDict = new Dictionary<string, object>();
                    // The toast's name is read from PlayerProxy when the success callback runs,
                    // not taken from the name that was submitted.
                    paramDict.Add("player_name", App.ProxyMgr.PlayerProxy.player.name);
                    App.GUIMgr.ShowTextToaster(DI18n.T("toaster.rename.success", paramDict), -1);
                };
                App.ProxyMgr.PlayerInfoProxy.Rename(name, successCallback);
            }
            ), null, null, GUIMgr.GUIDialogWaitOption.WaitForEndOfQueue);
        }
    }

    public void OnCheckPlayerName(string name)
    {
        App.ProxyMgr.PlayerInfoProxy.CheckName(name);
    }

    public void OnReturnBtnClicked()
    {
        GUIMgr.GUIDialogCloseRequest closeRequest = new GUIMgr.GUIDialogCloseRequest();
        closeRequest.dialogId = GUIDialogId.PlayerRename;
        // This close waits only on the animation lock, not on other dialogs.
        closeRequest.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
        App.GUIMgr.CloseDialog(closeRequest);
    }
}
