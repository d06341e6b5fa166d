/*
 * Drives the open-server level ranking view. On open it sets up the list handlers before
 * requesting rank data, so the ActivityPlayerLevelRankUpdate response can fill the list. Each
 * heartbeat refreshes the remaining-time label.
 */
using proto_structs;
using UnityEngine;
public class ActivityOpenServeMediator : Mediator<ActivityOpenServeView>
{
    public override void OnRegister()
    {
        base.OnRegister();
        UIEventListener.Get(View.btnCheckRank.gameObject).onClick = OnClickShowRank;
        AddListener(EventId.ActivityPlayerLevelRankUpdate, OnLevelRankInfoReceived);
        AddListener(EventId.HeartBeat, View.OnHeartBeat);
    }
    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // Init must come before the request, because SetData reloads the list through the handlers
        // that Init installs.
        View.Init();
        App.ProxyMgr.ActivityOpenServerLevelProxy.RequestData();
        App.ProxyMgr.ActivityOpenServerLevelProxy.changShowBool(false);
    }
    void OnLevelRankInfoReceived(object param)
    {
        var rp = param as RpPlayerLvRkAcInfo;
        View.SetData(rp.rankList);
        View.lblRank.text = rp.rank.ToString();
    }

    void OnClickShowRank(GameObject go)
    {
        // The activity dialog closes first, then the rank list opens with the player filter and
        // its level sub-filter.
        App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
        Tupple<RankListView.FilterTitleType, RankListView.PlayerFilterType> playerFilterTuple = new Tupple<RankListView.FilterTitleType, RankListView.PlayerFilterType>();
        playerFilterTuple.Item1 = RankListView.FilterTitleType.Player;
        playerFilterTuple.Item2 = RankListView.PlayerFilterType.Level;
        App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.RankListView, playerFilterTuple, false);
    }

}
