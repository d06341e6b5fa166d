/*
 * Sets up the wild PvP battle scene the same way as the city scene, but without an optional PvP
 * view or a defender camp type. OnEntered attaches the battle mediator and checks the PVPWildArg.
 * It copies the arg's rosters, absent counts, round index and flags into BattleUIData. It then
 * initialises BattleViewNew with WatchType.PVP_WILD, posts the UI data, starts the battle and
 * posts SceneLoaded. OnWillExit undoes the mediator and disposes the view.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using BattleV3;

public class ScenePvP_Wild : Scene
{
    public override SceneId Id
    {
        get { return SceneId.scn_pvp_wild; }
    }

	public class PVPWildArg
	{
		public bool lastBattle = true;
		public RunType retp;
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

    public override void OnEntered(object param)
    {
        App.Game.AttachMediator<BattleMediatorNew>(BattleViewNew.Instance.gameObject);

        PVPWildArg arg = param as PVPWildArg;
        // The param must be a PVPWildArg; any other type becomes null here and fails the
        // assertion.
        Utils.AssertNotNull(arg);

        BattleUIData uiData = new BattleUIData();
        uiData.absentAttackerNum = arg.absentAttackerNum;
        uiData.absentDefenderNum = arg.absentDefenderNum;
        uiData.attackers = arg.attackers;
		uiData.defenders = arg.defenders;
		uiData.roundIndex = arg.roundIndex;
        uiData.lastBattle = arg.lastBattle;
        uiData.showBattleCtrlWhenPlayBack = arg.showBattleCtrlWhenPlayBack;

		BattleViewNew.Instance.Init(WatchType.PVP_WILD, arg.retp, arg.exitCallback, arg.attackerPlayerId, arg.defenderPlayerId);

        App.EventMgr.Post(EventId.InitBattleUIData, uiData);

        BattleViewNew.Instance.PrepareBattle(arg.battleData, true);
        BattleViewNew.Instance.StartRunBattle();
		// SceneLoaded is posted only after the battle has started running.
		App.EventMgr.Post(EventId.SceneLoaded, SceneId.scn_pvp_wild);
    }

    public override void OnWillExit()
    {
        // The mediator is removed before the view is disposed, in the reverse order of setup.
        App.Game.RemoveMediator(BattleViewNew.Instance.gameObject);
        BattleViewNew.Instance.Dispose();
    }
}
