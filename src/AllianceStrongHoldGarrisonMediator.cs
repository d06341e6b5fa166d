/*
 * Connects the stronghold garrison dialog to the alliance territory proxy. OnRegister subscribes
 * to the reinforce-team, log and territory-list events and gives the view four callbacks. OnOpen
 * then stores the territory passed in and fills the view. Later events push fresh proxy data into
 * the view, while the callbacks send requests keyed by the stored territory's id or open the troop
 * and dismiss dialogs. The terr field is the shared state, and handlers that read it return early
 * until OnOpen has set it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceStrongHoldGarrisonMediator : Mediator<AllianceStrongHoldGarrisonDialog>
{
    /// <summary>
    /// Territory shown by the dialog; set in OnOpen and replaced whenever the territory list update
    /// finds a newer copy.
    /// </summary>
    proto_structs.AllianceTerritory terr;

    public AllianceStrongHoldGarrisonMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.AllianceTerritoryReinforceTeamUpdate, OnAllianceTerritoryReinforceTeamUpdate);
        AddListener(EventId.AllianceStrongHoldLogUpdate, OnAllianceTransportTroopLogUpdate);
        AddListener(EventId.AllianceTrerritoryListUpdate, OnAllianceTerritoryDataUpdate);

        View.reqStrongHoldLogDataHandler = ReqStrongHoldLog;
        View.reqGarrisonDataHandler = ReqGarrisonData;
        View.viewTroopInfoHandler = OnViewTroopInfo;
        View.disMissHandler = OnClickDisMiss;
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.Init();

        // param must be a list whose first item is the territory; an optional second item is an
        // int page index cast to PageType.
        List<object> args = param as List<object>;
        terr = args[0] as proto_structs.AllianceTerritory;
        proto_structs.AllianceTerritoryStrongHold stronghold = terr.stronghold;
        View.SetData(stronghold);
        View.RefreshTroopData();

        // Without a second argument no page switch is made here.
        if (args.Count > 1)
        {
            AllianceStrongHoldGarrisonDialog.PageType jumpToPage = (AllianceStrongHoldGarrisonDialog.PageType)((int)args[1]);
            View.SwitchPage(jumpToPage);
            View.RefreshPage(jumpToPage); 
        }

        
    }


    public override void OnOpened()
    {
        base.OnOpened();
    }


    public override void OnRemove()
    {
        base.OnRemove();
    }

    void OnAllianceTerritoryReinforceTeamUpdate(object param)
    {
        proto_structs.RpAllianceTerritoryReinforceTeamList dat = param as proto_structs.RpAllianceTerritoryReinforceTeamList;
        View.SetTeamData(dat);
        View.RefreshGarrisonData();
    }

    void OnAllianceTransportTroopLogUpdate(object param)
    {
        // The event payload is ignored; the log list is read from the proxy, so the proxy must
        // store it before raising the event.
        proto_structs.RpAllianceStrongHoldTransitionTroopLogList dat = App.ProxyMgr.AllianceTerritoryProxy.tranportTroopLogList;

        View.SetStrongHoldLogData(dat);
        View.RefreshLogData();
    }


    private void OnAllianceTerritoryDataUpdate(object param)
    {
        if (terr == null)
        {
            return;
        }

        AllianceTerritoryProxy proxy = App.ProxyMgr.AllianceTerritoryProxy;
        // The fresh copy is looked up by territory type, not id; a null result keeps the current
        // data unchanged.
        proto_structs.AllianceTerritory temp = proxy.GetTerritoryStatusByType(terr.type);

        if (temp != null)
        {
            terr = temp;

            View.SetData(terr.stronghold);
            View.RefreshTroopData();
        }
    }

    void ReqGarrisonData()
    {
        if (terr == null) return;

        App.ProxyMgr.AllianceTerritoryProxy.RequestAllianceTerritoryReinforceTeam(terr.id);
    }

    void ReqStrongHoldLog() 
    {
        if (terr == null) return;

        // Both trailing arguments are passed as null.
        App.ProxyMgr.AllianceTerritoryProxy.RequestTransitionLogList(terr.id, null, null);       
    }

    void OnViewTroopInfo(proto_structs.TransitionTroopLog log)
    {
        List<object> args = new List<object>();

        // The troop dialog expects the transition type first and the unit list second.
        args.Add(log.transType);
        args.Add(log.unitList);

        App.GUIMgr.OpenDialog(GUIDialogId.AllianceStrongHoldTroop,args);
    }

    void OnClickDisMiss(TroopVO vo)
    {
        if (terr == null || vo == null) return;

        // The dismiss dialog receives the troop first and the territory second, in that order.
        List<object> args = new List<object>();
        args.Add(vo);
        args.Add(terr);

        App.GUIMgr.OpenDialog(GUIDialogId.AllianceStrongHoldTroopDismiss,args);

    }
}
