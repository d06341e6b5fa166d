/*
 * Sets up the city PvP battle scene from a PVPCityArg. On entry it attaches the battle mediator,
 * plus a PvP mediator if a "PVPCityView" object exists. It then copies the arg's roster and round
 * fields into a BattleUIData, initialises the shared battle view and posts the UI data. Finally it
 * prepares and runs the battle and announces the scene. On exit it detaches the same mediators and
 * disposes the battle view.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using BattleV3;

public class ScenePvP_CITY : Scene
{
    public override SceneId Id
    {
        get { return SceneId.scn_pvp_city; }
    }

	public class PVPCityArg
	{
		/// <summary>
		/// lastBattle and showBattleCtrlWhenPlayBack default to true when the caller leaves them
		/// unset.
		/// </summary>
		public bool lastBattle = true;
		public RunType retp;
		/// <summary>
		/// defenderCampType is carried on the arg but is not read by OnEntered.
		/// </summary>
		public CampType defenderCampType;
		public Action<bool> exitCallback;
		public Battle battleData;
		public string attackerPlayerId;
		public string defenderPlayerId;
		public List<PlayerBattleStatus> attackers;
		public List<PlayerBattleStatus> defenders;
		public int absentAttackerNum;
		public int absentDefenderNum;
		public int roundIndex;
        public bool showBattleCtrlWhenPlayBack = true;
    }

    private GameObject pvpView;

    public override void OnEntered(object param)
    {
        App.Game.AttachMediator<BattleMediatorNew>(BattleViewNew.Instance.gameObject);

        // The view is optional, and the field keeps it so OnWillExit can remove the same mediator.
        this.pvpView = GameObject.Find("PVPCityView");

        if (pvpView)
        {
            App.Game.AttachMediator<PVPMediator>(pvpView);
        }

        PVPCityArg arg = param as PVPCityArg;
        // A missing or wrongly typed param becomes null through the as cast, and the assertion
        // catches it before any field is read.
        Utils.AssertNotNull(arg);

        BattleUIData uiData = new BattleUIData();
        uiData.absentAttackerNum = arg.absentAttackerNum;
        uiData.absentDefenderNum = arg.absentDefenderNum;
        uiData.attackers = arg.attackers;
		uiData.defenders = arg.defenders;
		uiData.roundIndex = arg.roundIndex;
        uiData.lastBattle = arg.lastBattle;
        uiData.showBattleCtrlWhenPlayBack = arg.showBattleCtrlWhenPlayBack;

		// The view is initialised before InitBattleUIData is posted and before the battle is
		// prepared, so handlers of that event and PrepareBattle see a view set up for this battle.
		BattleViewNew.Instance.Init(WatchType.PVP_CITY, arg.retp, arg.exitCallback, arg.attackerPlayerId, arg.defenderPlayerId);

        App.EventMgr.Post(EventId.InitBattleUIData, uiData);

        BattleViewNew.Instance.PrepareBattle(arg.battleData, true);
        BattleViewNew.Instance.StartRunBattle();
		App.EventMgr.Post(EventId.SceneLoaded, SceneId.scn_pvp_city);
    }

    public override void OnWillExit()
    {
        if (this.pvpView)
        {
            App.Game.RemoveMediator(this.pvpView);
        }

        App.Game.RemoveMediator(BattleViewNew.Instance.gameObject);
        BattleViewNew.Instance.Dispose();
    }
}
