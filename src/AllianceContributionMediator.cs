using System.Collections.Generic;
using proto_structs;

/// <summary>
/// Alliance donation page: the player's stock of the donatable resources and item, the donation
/// points (total, today, alliance fund), today's or the all-time donation ranking, donating, and
/// the way to the alliance shop.
/// </summary>
public class AllianceContributionMediator : ShowHideMediator<AllianceContributionView>
{
    /// <summary>
    /// What the player can donate from.
    /// </summary>
    public class ResourceVO
    {
        public ulong curSilver;
        public ulong curFood;
        public ulong curWood;
        public int curWhateverItemNumber;
    }

    /// <summary>
    /// One donation ranking and the player's place in it (myRank 0 when not ranked).
    /// </summary>
    public class RankVO
    {
        public List<AllianceDonateScore> scoreInfos = new List<AllianceDonateScore>();
        public int myRank;
        public ulong myScore;
    }

    DonateListType _listType = DonateListType.DONATE_TODAY;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.PlayerItemsUpdated, OnStockChanged);
        AddListener(EventId.PlayerUpdate, OnStockChanged);
    }

    public override void OnOpen(object param)
    {
        View.InitStatic();
        View.Reset();
        View.donateHandler = OnDonate;
        View.jumpToStoreHandler = OnJumpToStore;
        View.switchToggleHandler = OnSwitchList;

        RefreshResource();
        RequestDonatePoints();
        RequestRankList(_listType);
    }

    void OnStockChanged(object param)
    {
        RefreshResource();
    }

    void RefreshResource()
    {
        var city = App.ProxyMgr.CityProxy;
        var vo = new ResourceVO();
        vo.curSilver = city.GetResource(CityProxy.ResType.SILVER);
        vo.curFood = city.GetResource(CityProxy.ResType.FOOD);
        vo.curWood = city.GetResource(CityProxy.ResType.WOOD);
        vo.curWhateverItemNumber = App.ProxyMgr.PlayerItemProxy.GetItemCount(ContributionHardcoded.ItemGDS().contribute_content.contribute_name);
        View.SetResourceData(vo);
    }

    void RequestDonatePoints()
    {
        App.ProxyMgr.AllianceProxy.GetDonationPoint(delegate(object rp)
        {
            var data = rp as RpAlliancePlayerDonatePoints;
            if (data != null && View != null)
            {
                View.SetDonateData(data);
            }
        });
    }

    void RequestRankList(DonateListType type)
    {
        App.ProxyMgr.AllianceProxy.GetDonationRankList(delegate(object rp)
        {
            var data = rp as RpAllianceDonateList;
            // A reply for the other list, when the tab changed meanwhile, is not shown.
            if (data == null || View == null || type != _listType)
            {
                return;
            }
            var vo = new RankVO();
            vo.scoreInfos.AddRange(data.allianceDonateScoreList);
            string myId = App.ProxyMgr.PlayerProxy.playerId;
            for (int i = 0; i < vo.scoreInfos.Count; i++)
            {
                if (vo.scoreInfos[i].playerId == myId)
                {
                    vo.myRank = i + 1;
                    vo.myScore = (ulong)vo.scoreInfos[i].donateScore;
                    break;
                }
            }
            View.SetRankData(vo);
        }, type);
    }

    void OnSwitchList(DonateListType type)
    {
        _listType = type;
        RequestRankList(type);
    }

    void OnDonate(List<AllianceProxy.DonateWhat> what)
    {
        View.btnDonate.isEnabled = false;
        App.ProxyMgr.AllianceProxy.AllianceDonate(what, delegate()
        {
            if (View == null)
            {
                return;
            }
            View.btnDonate.isEnabled = true;
            View.ResetInput();
            RefreshResource();
            RequestDonatePoints();
            RequestRankList(_listType);
        }, delegate()
        {
            if (View != null)
            {
                View.btnDonate.isEnabled = true;
            }
        });
    }

    /// <summary>
    /// The alliance shop is a tab of the item shop channel of the event menu.
    /// </summary>
    void OnJumpToStore()
    {
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ItemShopView, ItemFilterType.AllianceShop, false });
    }
}
