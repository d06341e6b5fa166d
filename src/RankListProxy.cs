/*
 * Keeps the latest player and alliance leaderboards received from the server and derives the local
 * player's own entry from them. DoInit registers the two response handlers and DoDestroy removes
 * them. GetRankList sends the request, and each matching response replaces the stored list and
 * posts RankListReceived so views can read the properties again. MyRank and MyAllianceRankInfo
 * prefer the listed entry at the reported rank, and otherwise build one from the player and
 * alliance proxies.
 */
using System.Linq;
using proto_structs;
using UnityEngine;

public class RankListProxy : Proxy
{
    public const int MaxRankCount = 100;
    public const int MaxSortCount = 2000;

    public static string[] CampText = {"common.camp0", "common.camp1", "common.camp2", "common.camp3"};

    /// <summary>
    /// Holds one more entry than CampText, and the last entry is an empty string.
    /// </summary>
    public static string[] CampIcon =
    {
        "logo_nortera1",
        "logo_lannister1",
        "logo_targaryon1",
        "logo_baratheon1",
        string.Empty
    };

    public const string RankPlayerType = "player";
    public const string RankAllianceType = "alliance";

    private RpPlayerRankList mPlayerRankList = new RpPlayerRankList();
    private RpAllianceRankList mAllianceRankList = new RpAllianceRankList();

    public RpPlayerRankList PlayerRankList
    {
        get { return mPlayerRankList; }
    }

    public RpAllianceRankList AllianceRankList
    {
        get { return mAllianceRankList; }
    }

    /// <summary>
    /// The list's rank is 1-based: with rank 3 and 100 entries it returns rankList[2]. A rank of 0,
    /// or one past the end such as 150, gives an entry built from the current alliance, or null
    /// when the player has no alliance. A missing or empty list gives null before rank is looked
    /// at.
    /// </summary>
    public AllianceRankInfo MyAllianceRankInfo
    {
        get
        {
            if (mAllianceRankList == null ||
                mAllianceRankList.rankList.Count == 0)
            {
                return null;
            }

            if (mAllianceRankList.rank > 0 &&
                mAllianceRankList.rank <= (int) mAllianceRankList.rankList.Count)
            {
                return mAllianceRankList.rankList[mAllianceRankList.rank - 1];
            }

            var rankInfo = new AllianceRankInfo();

            if (App.ProxyMgr.AllianceProxy.HasAlliance())
            {
                var allianceInfo = App.ProxyMgr.AllianceProxy.allianceInfo;
                rankInfo.rank = mAllianceRankList.rank;
                rankInfo.camp = (int) App.ProxyMgr.PlayerProxy.player.campType;
                rankInfo.name = allianceInfo.name;
                rankInfo.tag = allianceInfo.tag;
                rankInfo.info = allianceInfo.power.ToString();
                rankInfo.flag = allianceInfo.flag;
            }
            else
            {
                return null;
            }

            return rankInfo;
        }
    }

    /// <summary>
    /// Unlike the alliance version, an empty list is not rejected. Any rank outside 1..Count,
    /// including 0, produces a new entry filled from the player and alliance proxies plus the
    /// list's own info value.
    /// </summary>
    public RpPlayerRankInfo MyRank
    {
        get
        {
            if (mPlayerRankList == null)
            {
                return null;
            }

            if (mPlayerRankList.rank > 0 &&
                mPlayerRankList.rank <= (int) mPlayerRankList.rankList.Count)
            {
                return mPlayerRankList.rankList[mPlayerRankList.rank - 1];
            }

            return new RpPlayerRankInfo
            {
                rank = mPlayerRankList.rank,
                camp = (int) App.ProxyMgr.PlayerProxy.player.campType,
                name = App.ProxyMgr.PlayerProxy.player.name,
                info = mPlayerRankList.info,
                allianceName = App.ProxyMgr.AllianceProxy.allianceInfo.name,
                allianceTag = App.ProxyMgr.AllianceProxy.allianceInfo.tag,
                allianceFlag = App.ProxyMgr.AllianceProxy.allianceInfo.flag,
            };
        }
    }

    public override void DoInit()
    {
        RegisterNetworkHandlers();
    }

    public override void DoDestroy()
    {
        UnRegisterNetworkHandlers();
    }

    #region Register

    public void RegisterNetworkHandlers()
    {
        App.SocketMgr.AddListener(common.ResponseId.RANK_LIST, OnRpPlayerRankList);
        App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_RANK_LIST, OnRpAllianceRankList);
    }

    public void UnRegisterNetworkHandlers()
    {
        App.SocketMgr.RmListener(common.ResponseId.RANK_LIST, OnRpPlayerRankList);
        App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_RANK_LIST, OnRpAllianceRankList);
    }

    #endregion

    public void GetRankList(string type, string subtype, string filter = "all")
    {
        var rq = RequestVO.Create<RqRankList>();
        rq.typ = type;
        rq.subtyp = subtype;
        rq.playerId = App.ProxyMgr.PlayerProxy.player.id;
        rq.filter = filter;
        // The reply does not come back from this call; it arrives later through the listeners
        // added in RegisterNetworkHandlers.
        App.SocketMgr.SendProto(common.RequestId.H_GET_RANK_LIST, rq.rqData.seqNum, rq);
    }

    private void OnRpPlayerRankList(object vo)
    {
        // The as-cast stores null if the payload is of another type, and both My* properties test
        // their list for null.
        mPlayerRankList = vo as RpPlayerRankList;
        App.EventMgr.Post(EventId.RankListReceived, null);
    }

    private void OnRpAllianceRankList(object vo)
    {
        mAllianceRankList = vo as RpAllianceRankList;
        App.EventMgr.Post(EventId.RankListReceived, null);
    }

    #region util

    /// <summary>
    /// A null or empty tag gives "--" and ignores name; tag "ABC" with name "Wolves" gives
    /// "[ABC]Wolves".
    /// </summary>
    public string GetAllianceText(string tag, string name)
    {
        return string.IsNullOrEmpty(tag) ? "--" : string.Format("[{0}]{1}", tag, name);
    }

    #endregion
}
