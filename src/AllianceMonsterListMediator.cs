/*
 * Drives the monster list dialog. On open it shows any list passed as the parameter, then requests
 * a fresh list for the player's alliance. Heartbeat events re-tick the countdown, and a reply with
 * no strongholds closes the dialog. Clicking a row's view button closes the dialog and moves the
 * map to that row's coordinate.
 */
using proto_structs;

public class AllianceMonsterListMediator : Mediator<AllianceMonsterListDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.AllianceBossRevBossList, OnRecvStrongHoldList);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.clickViewHandler = OnClickView;
        View.InitBase();
        RpBossSummonStrongHoldList data = param as RpBossSummonStrongHoldList;
        if(data != null)
        {
            View.SetData(data);
        }
        // The request is sent even when a list was passed in, so a passed list is replaced once
        // the reply arrives.
        App.ProxyMgr.AllianceBossProxy.ReqAllianceStrongHoldList(App.ProxyMgr.PlayerProxy.player.allianceId);
    }

    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnBeforeRemove()
    {
        base.OnBeforeRemove();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    private void OnHeartBeat(object param)
    {
        View.SetDisAppearTime();
    }

    private void OnRecvStrongHoldList(object param)
    {
        RpBossSummonStrongHoldList list = param as RpBossSummonStrongHoldList;
        // An empty reply closes the dialog instead of showing an empty list.
        if(list.strongHoldList.Count <= 0)
        {
            this.View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        }
        else
        {
            View.SetData(list);
        }
    }

    private void OnClickView(Coord c)
    {
        GUIMgr.GUIDialogCloseRequest req = new GUIMgr.GUIDialogCloseRequest();
        req.dialogId = GUIDialogId.AllianceMonsterList;
        // The dialog is closed with its close callback skipped. The main chrome is then restored
        // from hiding before the map moves to the coordinate.
        req.ignoreCloseCallback = true;
        App.GUIMgr.CloseDialog(req);
        App.GUIMgr.MainChrome.ResumeFromHide();
        App.ProxyMgr.MapProxy.MoveTo(c);
    }
}
