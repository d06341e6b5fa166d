/*
 * Lets the dialog hand out boss drop items to players on a boss summon rank. On open it takes a
 * rank id and requests both the rank and the drop list. The drop reply splits items into
 * undistributed ones and distribution records, and counts the items each recipient has received.
 * ApplyRankPlayerData then drops players whose count reached the limit. The two replies can arrive
 * in either order, and each one rebuilds whatever it can from the data held so far. Selection
 * indices live here and are pushed to the view, and OnClickDistribute sends the chosen item and
 * player.
 */
using System.Collections.Generic;
using proto_structs;

public class AllianceDropItemMediator : Mediator<AllianceDropItemDialog>
{
    /// <summary>
    /// A player is removed from the selectable list once they have received this many items. For
    /// example, a count of 1 keeps them and a count of 2 hides them.
    /// </summary>
    private const int maxDistributeTimes = 2;
    private RpBossDropItems rpDropItems;
    private RpBossSummonRank rpBossRank;
    private string rankId = string.Empty;
    private List<BossDropItem> dropItems = new List<BossDropItem>();
    private List<BossSummonRank> rankList = new List<BossSummonRank>();
    /// <summary>
    /// Maps a recipient name to the number of items they have received. It is rebuilt on every drop
    /// reply and matched against rank entries by name, not by id.
    /// </summary>
    private Dictionary<string, int> distributePlayerDic = new Dictionary<string, int>();
    /// <summary>
    /// A value of -1 means nothing is selected. Both indices are reset whenever the list they index
    /// is rebuilt, because an old index could point at a different entry.
    /// </summary>
    private int itemSelectIndex = -1;
    private int playerSelectIndex = -1;

    public AllianceDropItemMediator()
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.AllianceBossDropItemRecv, OnRecvDropItems);
        AddListener(EventId.AllianceBossRankRecv, OnRecvBossRank);
        AddListener(EventId.AllianceInfoReceived, OnAllianceInfoUpdate);
        AddListener(EventId.PlayerUpdate, OnPlayerUpdate);
        View.distributeHandler = OnClickDistribute;
        View.selectItemHandler = SelectDropItemHandler;
        View.selectPlayerHandler = SelectPlayerHandler;
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.selectItemHandler = SelectDropItemHandler;
        View.selectPlayerHandler = SelectPlayerHandler;
        View.InitBaseUI();
        // The rank id comes in as the open parameter. Any non-string parameter gives null, and
        // ReqData then sends nothing.
        rankId = param as string;
        ReqData();
    }

    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnBeforeRemove()
    {
        base.OnBeforeRemove();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    private void ReqData()
    {
        if (string.IsNullOrEmpty(rankId))
        {
            return;
        }
        App.ProxyMgr.AllianceBossProxy.ReqAllianceBossRank(rankId);
        App.ProxyMgr.AllianceBossProxy.ReqDropItem(rankId);
    }

    private void OnRecvDropItems(object param)
    {
        RpBossDropItems items = param as RpBossDropItems;
        if (items != null)
        {
            rpDropItems = items;
            dropItems.Clear();
            distributePlayerDic.Clear();
            List<AllianceBossDistributeRecordVO> recordList = new List<AllianceBossDistributeRecordVO>();
            for (int i = 0; i < items.dropItems.Count; ++i)
            {
                BossDropItem item = items.dropItems[i];
                // An item counts as undistributed only when both the recipient and distributor
                // names are empty. Otherwise it is counted for its recipient and turned into a
                // record.
                if (string.IsNullOrEmpty(item.toPlayerName) && string.IsNullOrEmpty(item.distributorName))
                {
                    dropItems.Add(item);
                }
                else
                {
                    //分配过的就往记录加
                    if (distributePlayerDic.ContainsKey(item.toPlayerName))
                    {
                        int val = distributePlayerDic[item.toPlayerName];
                        distributePlayerDic[item.toPlayerName] = val + 1;
                    }
                    else
                    {
                        distributePlayerDic[item.toPlayerName] = 1;
                    }

                    AllianceBossDistributeRecordVO record = new AllianceBossDistributeRecordVO();
                    record.operatePlayer = item.distributorName;
                    record.toPlayer = item.toPlayerName;
                    DropItemVO vo = App.ProxyMgr.AllianceBossProxy.GetDropVo(item);
                    // The recipient is counted whether or not a drop config is found. The record
                    // is listed only when one is found.
                    if (vo != null)
                    {
                        record.itemName = vo.name + " x" + item.qty;
                        record.quality = vo.quality;
                        recordList.Add(record);
                    }
                }
            }
            // Rank filtering is redone because the counts changed. It does nothing until a rank
            // reply has arrived.
            ApplyRankPlayerData();
            View.SetData(dropItems);
            View.SetData(rankList);
            View.SetRecordList(recordList);
            // The grid receives every drop, including ones already handed out, while the
            // selectable list holds only undistributed ones.
            View.SetGrideViewList(items.dropItems);
            View.RefreshGridItems();
            itemSelectIndex = -1;
            playerSelectIndex = -1;
            View.ApplyItemSelectIndex(itemSelectIndex);
            View.ApplyPlayerSelectIndex(playerSelectIndex);
        }
    }

    private void OnRecvBossRank(object param)
    {
        RpBossSummonRank rank = param as RpBossSummonRank;
        if(rank != null)
        {
            rpBossRank = rank;
            // Filtering uses the counts from the latest drop reply. If no drop reply has arrived
            // yet, the map is empty and every ranked player is listed.
            ApplyRankPlayerData();
            View.SetData(rankList);
            playerSelectIndex = -1;
            View.ApplyPlayerSelectIndex(playerSelectIndex);
        }
    }

    private void OnPlayerUpdate(object param)
    {
    }

    private void OnAllianceInfoUpdate(object param)
    {
    }

    private void SelectDropItemHandler(int index)
    {
        // An out-of-range index or the already selected index keeps the current selection. The
        // view is still told the current index either way.
        if(index >= 0 && index < dropItems.Count && index != itemSelectIndex)
        {
            itemSelectIndex = index;
        }
        View.ApplyItemSelectIndex(itemSelectIndex);
    }

    private void SelectPlayerHandler(int index)
    {
        if(index >= 0 && index < rankList.Count && index != playerSelectIndex)
        {
            playerSelectIndex = index;
        }
        View.ApplyPlayerSelectIndex(playerSelectIndex);
    }

    private void OnClickDistribute()
    {
        // Both an item and a player must be selected. The indices match the current lists because
        // they are reset on every rebuild.
        if(itemSelectIndex >= 0 && playerSelectIndex >= 0)
        {
            BossDropItem item = dropItems[itemSelectIndex];
            BossSummonRank player = rankList[playerSelectIndex];
            // The item is sent by its pos field, not its list index. The local lists are not
            // changed here and update only when a new drop or rank reply arrives.
            App.ProxyMgr.AllianceBossProxy.ReqDistributeItems(item.pos, player.playerId, rankId);
        }
    }

    /// <summary>
    /// Rebuilds rankList in rank order, skipping capped players. For example, ranks A, B, C with
    /// counts {A:2, B:1} give B, C.
    /// </summary>
    private void ApplyRankPlayerData()
    {
        if(rpBossRank == null)
        {
            return;
        }
        rankList.Clear();
        for(int i = 0; i < rpBossRank.rankList.Count; ++i)
        {
            BossSummonRank player = rpBossRank.rankList[i];
            if(!distributePlayerDic.ContainsKey(player.name))
            {
                rankList.Add(player);
            }
            else
            {
                int cnt = distributePlayerDic[player.name];
                if(cnt < maxDistributeTimes)
                {
                    rankList.Add(player);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the player is in an alliance and holds the leader or vice-leader
    /// title.
    /// </summary>
    private bool CheckPlayerCanDistribute()
    {
        if(App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            AllianceTitle title = App.ProxyMgr.PlayerProxy.player.allianceTitle;
            if(title == AllianceTitle.ALLIANCE_TITLE_LEADER || title == AllianceTitle.ALLIANCE_TITLE_VICE_LEADER)
            {
                return true;
            }
        }
        return false;
    }
}
