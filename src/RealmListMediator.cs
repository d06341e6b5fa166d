/*
 * Shows the realms passed in and preselects the first. The create and login buttons become events
 * carrying the chosen realm, each closing the dialog without animation.
 */
using proto_structs;
using System.Collections.Generic;
using UnityEngine;

public class RealmListMediator : Mediator<RealmListDialog>
{
    List<Realm> _realms;
    public RealmListMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    //新增分服界面,该界面会显示服务器   
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RealmListShow);
        // param must be a List<Realm>; a null result would throw at Count.
        _realms = param as List<Realm>;
        View.createNewHandler = CreateNew;
        View.loginHandler = Login;
        View.InitListView(OnRealmSelected);
        View.SetData(_realms);
        // An empty list leaves nothing preselected.
        if (_realms.Count > 0)
        {
            OnRealmSelected(_realms[0]);
        }
    }

    /// <summary>
    /// Choose a realm item in listview
    /// </summary>
    /// <param name="realm"></param>
    void OnRealmSelected(Realm realm)
    {
        View.ChooseRealmItem(realm);
    }

    void CreateNew(Realm realm)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RealmListClickCreate);
        GUIMgr.GUIDialogCloseRequest req = new GUIMgr.GUIDialogCloseRequest();
        req.dialogId = View.dialogId;
        req.playAnim = false;
        // Create posts its event only after the close has finished.
        req.afterClosed = () =>
        {
            App.EventMgr.Post(EventId.OnRealmListClickCreate, realm);
        };
        App.GUIMgr.CloseDialog(req);
    }

    void Login(Realm realm)
    {
        App.ProxyMgr.LoadingLogProxy.PostLoginLog(LoadingLogProxy.LoginLogStep.RealmListClickLogin);
        GUIMgr.GUIDialogCloseRequest req = new GUIMgr.GUIDialogCloseRequest();
        req.dialogId = View.dialogId;
        req.playAnim = false;
        App.GUIMgr.CloseDialog(req);
        // Login posts its event right after requesting the close, not after the close completes.
        App.EventMgr.Post(EventId.OnRealmListClickLogin, realm);
    }
}
