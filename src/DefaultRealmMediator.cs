/*
 * Shows the default-realm dialog with the first realm in LoginProxy's realm list and turns its two
 * buttons into events, one to see more realms and one to start. In bot mode the start is pressed
 * automatically after one second.
 */
using proto_structs;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefaultRealmMediator : Mediator<DefaultRealmDialog>
{
    List<Realm> _realms = new List<Realm>();

    public DefaultRealmMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DefaultRealmShow);
        RpRealmList rp = param as RpRealmList;

        // Copies the proxy's list rather than using param. The list must hold at least one realm,
        // because the first one is shown.
        _realms.Clear();
        _realms.AddRange(App.ProxyMgr.LoginProxy.realmList);

        View.showMoreHandler = ShowMore;
        View.startGameHandler = StartGame;
        View.SetData(_realms[0]);
        if (AppEnv.LoginBot)
        {
            App.TaskMgr.Exec(StartGameBot());
        }
    }

    IEnumerator StartGameBot()
    {
        yield return new WaitForSeconds(1f);
        StartGame();
    }

    public void ShowMore()
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DefaultRealmClickMore);
        GUIMgr.GUIDialogCloseRequest req = new GUIMgr.GUIDialogCloseRequest();
        req.dialogId = GUIDialogId.DefaultRealm;
        // The event is posted only after the dialog has finished closing.
        req.afterClosed = () =>
        {
            App.EventMgr.Post(EventId.OnDefaultRealmClickMore);
        };
        App.GUIMgr.CloseDialog(req);
    }

    public void StartGame()
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.DefaultRealmClickLogin);
        App.GUIMgr.CloseDialog(GUIDialogId.DefaultRealm, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        // Unlike ShowMore, the play event is posted right after the close is requested, without
        // waiting for it to finish.
        App.EventMgr.Post(EventId.OnDefaultRealmClickPlay);
    }
}
