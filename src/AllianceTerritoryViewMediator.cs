/*
 * Keeps an alliance territory view in step with game events. Listeners added in OnRegister pass
 * heartbeats, territory list, attacker march, rank info and super resource updates to matching
 * view refreshes. OnShow redraws everything and asks for the super resource list, whose reply
 * comes back through RecvSuperResourceList.
 */
using UnityEngine;



public class AllianceTerritoryViewMediator : ShowHideMediator<AllianceTerritoryView>
{
    public AllianceTerritoryViewMediator(){ }

    public override void OnRegister()
    {
        base.OnRegister();

        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.AllianceTrerritoryListUpdate,OnAllianceTrerritoryListUpdate);
        AddListener(EventId.AttackerMarchesReceived,OnAttackerMarchesReceived);
        AddListener(EventId.AllianceTerritoryRankInfoUpdate,OnTerritoryRankInfoUpdate);
        AddListener(EventId.RecvSuperResourceList, OnSuperResourceListUpdate);
    }

    public override void OnOpen(object param)
    {
        
        base.OnOpen(param);

        View.InitView();
    }

    public override void OnHide()
    {
        base.OnHide();
        // Hiding or removing the view puts the proxy's build position back to the player's own
        // city coordinate.
        App.ProxyMgr.AllianceTerritoryProxy.buildBuildingPos = App.ProxyMgr.CityProxy.city.Coord();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        App.ProxyMgr.AllianceTerritoryProxy.buildBuildingPos = App.ProxyMgr.CityProxy.city.Coord();
    }

    public override void OnShow()
    {
        base.OnShow();
        View.UpdateAllData();

        // request super resource list
        App.ProxyMgr.SuperResourceProxy.ReqSuperResourceList(null, null);
    }

    public void OnHeartBeat(object param)
    {
        View.OnHeartBeat();     
    }

    void OnAllianceTrerritoryListUpdate(object param)
    {
        View.UpdateAllianceBuildingData();
        View.UpdateAllianceFlagData();
    }

    void OnAttackerMarchesReceived(object param)
    {
        View.UpdateAttackerMarches();
    }

    void OnTerritoryRankInfoUpdate(object param)
    {
        // This is an "as" cast, so a payload of another type reaches the view as null.
        var rankInfo = param as proto_structs.RpAllianceTerritoryRankInfo;
        View.UpdateTerritoryStatusDynamicData(rankInfo);
    }


    // Super resource
    void OnSuperResourceListUpdate(object param)
    {
        // The event payload is not read; the list is read from the proxy instead.
        var list = App.ProxyMgr.SuperResourceProxy.GetSuperResourceList();
        View.UpdateSuperResourceList(list);
    }
}
