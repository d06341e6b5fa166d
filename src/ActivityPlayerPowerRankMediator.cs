/*
 * Drives the player power ranking activity view. On open it builds the view, clears the proxy's
 * notify flag and requests rank data. Each ActivityPlayerPowerRankUpdate event shows the player's
 * own rank and fills reward tiers with the ranked players. The tiers are built once from
 * new_realm_tournament rows of type 2. A heartbeat event refreshes the view, and the view's rank
 * button closes the activity dialog and opens the power filter of the ranking list.
 */
using GDSKit;
using proto_structs;
using System;
using System.Collections.Generic;

public class ActivityPlayerPowerRankMediator : Mediator<ActivityPlayerPowerRankView>
{
    /// <summary>
    /// Reward tiers, built on the first update and reused after it; later updates only replace each
    /// entry's playerInfo.
    /// </summary>
    private List<ActivityPlayerPowerRankItemData> mListData;

    public ActivityPlayerPowerRankMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        base.AddListener(EventId.ActivityPlayerPowerRankUpdate, new EventKit.EventHandler(this.OnPlayerPowerRankUpdate));
        base.AddListener(EventId.HeartBeat, new EventKit.EventHandler(this.HeartBeat));
        base.View.hdlOpenRankView = delegate {
            App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog, null, GUIMgr.GUIDialogWaitOption.IfFailIgnore);
            Tupple<RankListView.FilterTitleType, RankListView.PlayerFilterType> filter = new Tupple<RankListView.FilterTitleType, RankListView.PlayerFilterType> {
                Item1 = RankListView.FilterTitleType.Player,
                Item2 = RankListView.PlayerFilterType.Power
            };
            // The arguments are the view to open, the player/power filter pair and false.
            App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.RankListView, filter, false });
        };
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        base.View.InitStatic();
        base.View.InitView();
        // Cleared on open, so the marker goes away as soon as the page is viewed.
        App.ProxyMgr.ActivityPlayerPowerRankProxy.CancelNotify();
        App.ProxyMgr.ActivityPlayerPowerRankProxy.RequestData();
    }

    public override void OnBeforeRemove()
    {
        // The view is disposed before the base removal runs.
        base.View.Dispose();
        base.OnBeforeRemove();
    }

    private void OnPlayerPowerRankUpdate(object param)
    {
        List<PlayerPowerRkAc> rankList = App.ProxyMgr.ActivityPlayerPowerRankProxy.RankInfo.rankList;
        base.View.lblCurRank.text = App.ProxyMgr.ActivityPlayerPowerRankProxy.RankInfo.rank.ToString();
        if (this.mListData == null)
        {
            this.mListData = new List<ActivityPlayerPowerRankItemData>();
            List<new_realm_tournament> list2 = new_realm_tournament.Find(delegate (new_realm_tournament gds) {
                return gds.tournament_type == 2;
            });
            // Tiers are ordered by start_rank, so list position follows rank order.
            list2.Sort((x, y) => x.start_rank.CompareTo(y.start_rank));
            for (int j = 0; j < list2.Count; j++)
            {
                new_realm_tournament tournament = list2[j];
                ActivityPlayerPowerRankItemData item = new ActivityPlayerPowerRankItemData {
                    rewardItems = new DropItemVO[tournament.rewards.Length]
                };
                for (int k = 0; k < tournament.rewards.Length; k++)
                {
                    new_realm_tournament.composed_rewards rewards = tournament.rewards[k];
                    // Each reward row becomes a drop item drawn with its count below the icon.
                    DropItemVO vo = DropItemVO.CreatDropItemVO((ItemType) rewards.type, rewards.id, rewards.number, DropItemVO.DropStyle.CountBelowIcon, true, false);
                    item.rewardItems[k] = vo;
                }
                item.rankStart = tournament.start_rank;
                item.rankEnd = tournament.end_rank;
                this.mListData.Add(item);
            }
        }
        // Players are sorted by rank and matched to tiers by position. The i-th ranked player goes
        // into the i-th tier, so the lowest rank value lands in the tier with the lowest
        // start_rank.
        rankList.Sort((x, y) => x.rank.CompareTo(y.rank));
        for (int i = 0; i < rankList.Count; i++)
        {
            this.mListData[i].playerInfo = rankList[i];
        }
        base.View.SetData(this.mListData);
    }

    private void HeartBeat(object param)
    {
        base.View.RefreshView();
    }
}
