/*
 * Connects the arena dialog view to ArenaProxy. OnRegister caches the proxy and subscribes to
 * arena and heartbeat events. OnOpen wires the view's callbacks, initialises the view and opens
 * the arena tab. The flow is a loop: tab switches and button callbacks call proxy Rq methods, and
 * the update events that follow push proxy data or event payloads back into the view. Fight and
 * replay first post a callback that reopens the arena dialog when the battle viewer ends. OnRemove
 * hands cleanup to the view's Dispose.
 */
using EventKit;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
using System;

public class ArenaMediator : Mediator<ArenaDialog>
{
    private ArenaProxy proxy;

    public override void OnRegister()
    {
        base.OnRegister();
        // The proxy is cached here so that both event handlers and view callbacks can use it after
        // registration.
        proxy = App.ProxyMgr.ArenaProxy;

        AddListener(EventId.HeartBeat, OnHeartBeat);
        AddListener(EventId.ArenaInfoUpdated, OnInfoUpdated);
        AddListener(EventId.ArenaSimpleInfoUpdated, OnSimpleInfoUpdated);
        AddListener(EventId.ArenaRankUpdated, OnRankUpdated);
        AddListener(EventId.ArenaHistoryUpdated, OnHistoryUpdated);
        AddListener(EventId.ArenaBeChallenged, OnBeChallenged);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        proxy.InitArenaGeneralDic();

        View.CallbackSwitchToggle = OnSwitchToggle;
        View.CallbackFight = OnFight;
        View.CallbackBuyTimes = OnBuyTimes;
        View.CallbackResetCD = OnResetCD;
        View.CallbackRefreshOpponent = OnRefreshOpponent;
        View.CallbackArenaShop = OnArenaShop;
        View.CallbackSquad = OnSquad;
        View.CallbackReplay = OnReplay;
        View.CallbackShare = OnShare;

        View.Init();
        // Selects the arena tab by default, so opening the dialog immediately shows or requests
        // arena info.
        OnSwitchToggle(View.toggleArena.gameObject);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        View.Dispose();
    }

    private void OnHeartBeat(object param)
    {
        View.HeartBeat();
    }

    private void OnInfoUpdated(object param)
    {
        if (proxy.ArenaInfo != null)
        {
            View.SetArenaData(proxy.ArenaInfo);
        }
    }

    private void OnSimpleInfoUpdated(object param)
    {
        if (proxy.ArenaSimpleInfo != null)
        {
            View.SetSimpleInfo(proxy.ArenaSimpleInfo);
        }
    }

    private void OnRankUpdated(object param)
    {
        RpArenaRankList info = param as RpArenaRankList;
        // The payload's info string is parsed as ulong, so a non-numeric value makes ulong.Parse
        // throw.
        View.SetRankData(info.rank,ulong.Parse(info.info), info.rankList);
    }

    private void OnHistoryUpdated(object param)
    {
        var histories = param as List<ArenaHistory>;
        View.SetHistoryData(histories);
    }

    private void OnBeChallenged(object param)
    {
        if (proxy.ArenaInfo != null)
        {
            // 更新红点
            View.UpdateNotify(proxy.ArenaInfo.UpdatedAt);
        }
    }

    private void OnSwitchToggle(GameObject go)
    {
        if (go == View.toggleArena.gameObject)
        {
            View.InitArena();

            // 竞技场信息
            // 如果已经接收到竞技场信息，就直接展示已有竞技场数据
            if (proxy.ArenaInfo != null)
            {
                // Shows any cached info at once, and the request on the next line then fetches
                // fresh data.
                OnInfoUpdated(null);
            }
            proxy.RqArenaInfo(true);
        }
        else if (go == View.toggleRank.gameObject)
        {
            View.InitRank();
            proxy.RqRankList();
        }
        else
        {
            View.InitHistory();
            proxy.RqHistory();
        }
    }

    /// <summary>
    /// 对手点击挑战竞技场
    /// </summary>
    /// <param name="opponent">被点击头像</param>
    private void OnFight(ArenaOpponent opponent)
    {
        // The checks run in a fixed order: cooldown first, then remaining attempts, then squad
        // power. For example, with an active cooldown and zero attempts left, only the
        // reset-cooldown dialog opens.
        if (proxy.GetChallengeCD() > 0)
        {
            OnResetCD();
            return;
        }

        if (proxy.ArenaSimpleInfo.RemainTimes <= 0)
        {
            OnBuyTimes();
            return;
        }

        ulong power = proxy.CalcArenaPower();
        // Power is unsigned, so this branch means power is exactly 0. In that case the squad
        // dialog opens instead of starting a fight.
        if (power <= 0)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.ArenaTeam);
        }
        else
        {
            BattleSpectatorModule.BattleEndCallback callback = () =>
            {
                App.GUIMgr.OpenDialog(GUIDialogId.Arena);
            };
            // The callback is posted before the fight request, so the arena dialog reopens when
            // the battle viewer ends.
            App.EventMgr.Post(EventId.BattleSpectatorAddCallback, callback);
            proxy.RqFight(opponent.id, opponent.Rank, () => {
                Debug.LogError("fail");
            });
        }
    }

    /// <summary>
    /// 购买竞技场挑战次数
    /// </summary>
    private void OnBuyTimes()
    {
        BuyPointInfo info = new BuyPointInfo();
        info.strTitle = DI18n.T("dialog.arena.buy_times.title");
        info.strBuyTimes = DI18n.T("dialog.arena.buy_times.times_left");

        info.strNextVip = DI18n.T("dialog.arena.buy_times.vip_extra_times");
        info.strMsg = null;

        info.strBuyResult = DI18n.T("dialog.arena.buy_times.desc");
        info.strIncreaseVipDesc = DI18n.T("dialog.arena.buy_times.no_times_desc");
        info.strBuy = DI18n.T("button.buy_arena_times");
        info.maxBuyTimes = proxy.GetMaxBuyTimes();
        info.buyTimesToday = proxy.ArenaSimpleInfo.PurchaseTimes;
        info.VipField = "buy_arena_times";
        info.CallbackGetCost = (buyTime) =>
        {
            // The cost of the next purchase is looked up with the key buyTime + 1. For example,
            // after 2 purchases the table entry for key 3 is read.
            return GDSKit.arena_vip_times.GetInstance(buyTime + 1).need_gold;
        };

        info.CallbackBuyPoint = () =>
        {
            proxy.RqBuyTimes();
        };

        if (null != App.GUIMgr)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.SkillPoint, info);
        }
    }

    private void OnResetCD()
    {
        // The parameter is read once as text. It is parsed into the gold amount and also inserted
        // unparsed into the confirmation text.
        string gold = GDSKit.parameter.GetInstance("arena_change_cd_need_gold").parameter_value;
        GoldFinishInfo info = new GoldFinishInfo();
        info.gold = int.Parse(gold);
        info.buy = DI18n.T("button.instant_arena_cd");
        info.confirm = DI18n.T("dialog.arena.instant_arena_cd").Replace("%{arena_change_cd_need_gold}", gold);
        info.callbackConfirm = () => {
            // Gold and cooldown are checked again at confirm time, because the cooldown can run
            // out while the dialog is open.
            if (App.ProxyMgr.PlayerProxy.IsEnoughGold(info.gold) && (proxy.GetChallengeCD() > 0))
            {
                proxy.RqResetCD();
            }
        };

        App.GUIMgr.OpenDialog(GUIDialogId.GoldFinish, info);
    }

    private void OnSquad()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.ArenaTeam);
    }

    private void OnArenaShop()
    {
        // The shop menu opens from the close callback, so it appears only after this dialog has
        // been closed.
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, new System.Action(() =>
        {
            App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ItemShopView, ItemFilterType.ArenaShop, false });
        }));
    }

    private void OnRefreshOpponent()
    {
        proxy.RqChangeOpponents();
        // The refresh cooldown is set locally from the config parameter right after the request is
        // sent, without waiting for a reply.
        proxy.RefreshCD = int.Parse(GDSKit.parameter.GetInstance("arena_change_challengers_cd").parameter_value);
    }

    private void OnReplay(string id)
    {
        BattleSpectatorModule.BattleEndCallback callback = () =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.Arena);
        };
        // Uses the same reopen-after-battle callback as OnFight before asking the proxy for the
        // recorded battle.
        App.EventMgr.Post(EventId.BattleSpectatorAddCallback, callback);
        proxy.RqBattleInfo(id);
    }

    private void OnShare(ChatShareInfo shareInfo)
    {
        // The share info is tagged as an arena report message type for the chat share dialog.
        App.GUIMgr.OpenDialog(GUIDialogId.ChatShareDialog, new Tupple<ChatMsgType, ChatShareInfo>(ChatMsgType.SHARE_ARENAREPORT, shareInfo));
    }
}
