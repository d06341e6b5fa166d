/*
 * Turns a finished battle record and a win flag into the result dialog's input. It looks up the
 * map tile for PVE experience, works out whose side the viewer is on, decides whether to offer the
 * detail report, and adds city defense loss or arena points. OnOpen passes the data to the view's
 * Init and wires the detail button. OnOpened starts the opening animation, and the detail button
 * closes all dialogs before posting the report menu event.
 */
using System;
using proto_structs;
using UnityEngine;

public class BattleResultMediator : Mediator<BattleResultDialog>
{
    private Battle battleData;

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();

        // Clears the battle share state when the mediator is removed.
        App.ProxyMgr.BattleShareProxy.Reset();
    }

    public override void OnOpen(object param)
    {
        // The open parameter must be a Tupple of the battle and the win flag; any other type makes
        // this cast throw.
        Tupple<Battle, bool> paramData = (Tupple<Battle, bool>)param;
        ShowBattleResultDialog(paramData.Item1, paramData.Item2);
        View.hdlDetailClicked = GuideToReportUI;
    }

    public override void OnOpened()
    {
        View.ShowOpenAnimation();
    }

    void ShowBattleResultDialog(Battle data, bool isWin)
    {
        battleData = data;
        // The battle's map coordinates give the tile. A PVE tile's level selects its "pvetile"
        // config entry for the experience bonus.
        var tile = App.ProxyMgr.MapProxy.GetTile((int)data.x, (int)data.y);

        int exp = 0;
        if (tile.type == MapTileType.PVE)
            exp = App.GDSMgr.Getpve_configuration("pvetile" + tile.pveLevel).exp_bonus;

        BattleResultDialog.ResultDialogInfo info = new BattleResultDialog.ResultDialogInfo();
        info.battleType = data.type;
        info.isShareBattle = App.ProxyMgr.BattleShareProxy.isShareBattle;
        info.isWin = isWin;
        info.featsAttacker = data.attackerGetFeats;
        info.featsDefender = data.defenderGetFeats;
        info.hijack = data.hijackInfo;
        info.exp = exp;

        // The detail report is offered only when the viewer fought in the battle, it isn't a
        // shared replay, and it isn't an arena battle.
        if (!info.isShareBattle &&
            (data.attacker.player_id == App.ProxyMgr.PlayerProxy.playerId ||
             data.defender.player_id == App.ProxyMgr.PlayerProxy.playerId) &&
            info.battleType != BattleType.BATTLE_TYPE_ARENA)
            info.showDetail = true;
        else
            info.showDetail = false;

        info.isPVE = tile.type == MapTileType.PVE;

        if (info.isShareBattle)
        {
            // For a shared battle the sharer's id decides the side; otherwise the current player's
            // id does.
            info.isAttacker = App.ProxyMgr.BattleShareProxy.battleShareInfo.sharePlayerId == data.attacker.player_id;
        }
        else
        {
            string id = App.ProxyMgr.PlayerProxy.playerId;
            info.isAttacker = (id == data.attacker.player_id);
        }

        if (info.battleType == BattleType.BATTLE_TYPE_CITY && !info.isAttacker)
        {
            info.CutCityDefense = (int)data.lostCityDefenceValue;
        }
        // Only the arena attacker earns points, read from the win or lose config entry. The
        // defender gets 0.
        if (info.battleType == BattleType.BATTLE_TYPE_ARENA)
        {
            if (info.isAttacker)
            {
                if (isWin)
                {
                    info.arenaSource = (ulong)(System.Convert.ToInt32(GDSKit.parameter.GetInstance("arena_win_points").parameter_value));
                }
                else
                {
                    info.arenaSource = (ulong)(System.Convert.ToInt32(GDSKit.parameter.GetInstance("arena_lose_points").parameter_value));
                }
            }
            else
            {
                info.arenaSource = 0;
            }
            info.araneBattleResult = App.ProxyMgr.BattleShareProxy.araneBattleResult;
        }
        View.Init(info);
    }

    /// <summary>
    /// Runs when the detail button is clicked. The report menu and FTE events are posted only after
    /// all dialogs have closed. The report menu is skipped during FTE or when the level-unlock FTE
    /// check passes.
    /// </summary>
    private void GuideToReportUI()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.EventMgr.Post(EventId.ClearBattleEndCallBack, null);
        App.GUIMgr.CloseAllDialogs(delegate()
        {
            if (!AppEnv.IsFTE && !FTETriggerCondition.CheckForGameLevelUnlockFTE(false))
                App.EventMgr.Post(EventId.PopupReportMenu, null);

            if (battleData != null)
            {
                if (battleData.type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION && AppEnv.IsFTE)
                {
                    App.EventMgr.Post(EventId.FTEGamelevelBattleEnd, null);
                }
            }
        });
    }
}
