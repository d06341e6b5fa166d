/*
 * Replays an arena fight from the PVPCityArenaArg given to the switch. Entering attaches the
 * battle mediator to the BattleViewNew singleton and builds a BattleUIData from the arg's
 * attackers, defenders, absent counts, round index and playback flags. The view is then
 * initialised as a PVP_ARENA watch, the UI data is posted, and the battle is prepared and started.
 * SceneLoaded is posted last with this scene's own id. Leaving removes the mediator and disposes
 * the view.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using BattleV3;

/// <summary>
/// The scene where an arena fight is replayed.
/// </summary>
public class ScenePvP_Arena : Scene
{
    public override SceneId Id
    {
        get { return SceneId.scn_pvp_arena; }
    }

    /// <summary>
    /// Same fields as ScenePvP_CITY.PVPCityArg without defenderCampType; lastBattle and
    /// showBattleCtrlWhenPlayBack default to true.
    /// </summary>
    public class PVPCityArenaArg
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

        PVPCityArenaArg arg = param as PVPCityArenaArg;
        // A null or differently typed param leaves arg null here, and every arg field read below
        // needs it.
        Utils.AssertNotNull(arg);

        BattleUIData uiData = new BattleUIData();
        uiData.absentAttackerNum = arg.absentAttackerNum;
        uiData.absentDefenderNum = arg.absentDefenderNum;
        uiData.attackers = arg.attackers;
        uiData.defenders = arg.defenders;
        uiData.roundIndex = arg.roundIndex;
        uiData.lastBattle = arg.lastBattle;
        uiData.showBattleCtrlWhenPlayBack = arg.showBattleCtrlWhenPlayBack;

        BattleViewNew.Instance.Init(WatchType.PVP_ARENA, arg.retp, arg.exitCallback, arg.attackerPlayerId, arg.defenderPlayerId);

        // The UI data goes out between the view's Init and PrepareBattle, so it is in place before
        // the battle runs.
        App.EventMgr.Post(EventId.InitBattleUIData, uiData);

        BattleViewNew.Instance.PrepareBattle(arg.battleData, true);
        BattleViewNew.Instance.StartRunBattle();
        App.EventMgr.Post(EventId.SceneLoaded, SceneId.scn_pvp_arena);
    }

    public override void OnWillExit()
    {
        // The mediator is detached before Dispose, the reverse of its attach in OnEntered.
        App.Game.RemoveMediator(BattleViewNew.Instance.gameObject);
        BattleViewNew.Instance.Dispose();
    }
}
