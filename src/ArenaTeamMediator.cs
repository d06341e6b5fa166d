/*
 * Connects ArenaTeamDialog to ArenaProxy. Opening calls the view's Init and requests the team
 * data, and the ArenaTeamReceived event passes the teams into SetData. Closing stores the edited
 * teams, requests a save, and disposes the view. The quick setting button copies the four march
 * teams into arena slot lists.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class ArenaTeamMediator : Mediator<ArenaTeamDialog> {

    ArenaProxy proxy;

    public ArenaTeamMediator() {
    }

    public override void OnRegister() {
        base.OnRegister();

        proxy = App.ProxyMgr.ArenaProxy;
		AddListener(EventId.ArenaTeamReceived, OnGetTeam);
        UIEventListener.Get(View.btn_quick_setting.gameObject).onClick = OnBtnSettingClick;
    }
    

    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        View.Init();

        // request team data
        proxy.RqArenaTeam();
    }

    public override void OnRemove()
    {
        base.OnRemove();

        // The edited teams are stored right away and again in the save callback, which also posts
        // ArenaInfoUpdated; View.Dispose does not wait for that callback.
        proxy.SetArenaTeamList(View.SquadInfos);


        proxy.RqSaveTeam(()=> {
            proxy.SetArenaTeamList(View.SquadInfos);
            App.EventMgr.Post(EventId.ArenaInfoUpdated, null);
        });

        View.Dispose();
    }

    #region event

    void OnGetTeam(object param)
    {
        List<List<ArenaSquadInfo>> infos = proxy.GetArenaTeamList();

        // When IsTriggerFTE is set, the fetched list is replaced by the one from
        // PreparePveArenaTeam.
        if (AppEnv.IsTriggerFTE)
        {
            infos = App.ProxyMgr.ArenaProxy.PreparePveArenaTeam();
        }

        View.SetData(infos);
    }

	void OnBtnSettingClick(GameObject go)
	{
        List<List<ArenaSquadInfo>> infos = new List<List<ArenaSquadInfo>>();

        // Each of march positions 0 to 3 becomes a ten-entry slot list; a missing team gives ten
        // nulls.
        for (uint offset = 0; offset < 4u; offset++)
	  	{
            MarchTeam team = App.ProxyMgr.MarchTeamProxy.GetTeamAtPos(offset);

            List<General> generalList;
            if (team != null)
            {
                generalList = team.generalList;
            }
            else
            {
                generalList = new List<General>();
            }

            List<ArenaSquadInfo> infoList = new List<ArenaSquadInfo>();
		  	for (int i = 0; i < 10; i++)
		  	{
		  		infoList.Add(null);
		  	}

            for (int gIndex = 0; gIndex < generalList.Count; gIndex++)
            {
                General g = generalList[gIndex];
                // A single general failing CheckUnit aborts the whole quick setting, so no team is
                // applied.
                if (!View.CheckUnit(g))
                {
                    View.labelNoSquadUnitTips.GetComponent<TweenAlpha>().ResetToBeginning();
                    View.labelNoSquadUnitTips.GetComponent<TweenAlpha>().PlayForward();
                    return;
                }

                // The slot index is the general's teamPosition and the troop quantity is its
                // finalLeaderShip.
                ArenaSquadInfo info = ArenaSquadInfo.Create(g.name, g.teamPosition, g.unitType, g.unitLevel, (int)g.finalLeaderShip);
                infoList[g.teamPosition] = info;
            }

            infos.Add(infoList);
	  	}
        View.SetDataAfterSetting(infos);
	}
    #endregion
}
