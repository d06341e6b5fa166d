/*
 * Keeps the client's copy of the border fortress war. DoInit reads the timing and streak
 * parameters and subscribes to five server replies; DoDestroy unsubscribes and empties every
 * cache. Request methods only send. The matching reply handlers store what arrives, keyed by
 * fortress coordinate or tile id, and post an event so screens reread through the getters. Reward
 * claims update the score info locally on success.
 */
using System;
using System.Collections.Generic;
using common;
using GDSKit;
using proto_structs;

/// <summary>
/// The border fortresses fought over by the camps: their status (simple info), the war state of
/// the fortresses in the blocks the map shows, each fortress's details and battle log, and the
/// player's fortress score rewards.
/// The timings come from the parameter table (seconds): border_fortress_occupy_time,
/// border_fortress_match_interval; the streak thresholds from border_fortress_streak_count and
/// border_fortress_streak_eliminate_count.
/// </summary>
public class BorderFortressProxy : Proxy
{
    private RpFrontierFortressSimpleInfo simpleInfo;
    private RpFrontierFortressScoreInfo scoreInfo;
    /// <summary>
    /// Warfare entries by fortress coordinate; a reply overwrites entries at the same coordinate
    /// and none is removed until DoDestroy.
    /// </summary>
    private Dictionary<Coord, FrontierFortress> warInfoCache = new Dictionary<Coord, FrontierFortress>();
    private Dictionary<string, RpFrontierFortressDetails> details = new Dictionary<string, RpFrontierFortressDetails>();
    /// <summary>
    /// Log entries per tile id in the order replies delivered them; RqFortressLogs reads the last
    /// one as its paging point.
    /// </summary>
    private Dictionary<string, List<FFortressLog>> logs = new Dictionary<string, List<FFortressLog>>();

    public long OccupyTime { get; private set; }
    public long MatchInterval { get; private set; }
    public int StreakCount { get; private set; }
    public int StreakEliminateCount { get; private set; }

    public override void DoInit()
    {
        // Read once at init; a parameter missing from the table gives 0.
        OccupyTime = ReadParameter("border_fortress_occupy_time");
        MatchInterval = ReadParameter("border_fortress_match_interval");
        StreakCount = (int)ReadParameter("border_fortress_streak_count");
        StreakEliminateCount = (int)ReadParameter("border_fortress_streak_eliminate_count");
        App.SocketMgr.AddListener(ResponseId.FFORTRESS_SIMPLE_STATUS, OnRpSimpleInfo);
        App.SocketMgr.AddListener(ResponseId.FFORTRESS_WARFARE_INFO, OnRpWarfareInfo);
        App.SocketMgr.AddListener(ResponseId.FFORTRESS_DETAILS, OnRpDetails);
        App.SocketMgr.AddListener(ResponseId.FFORTRESS_LOG_LIST, OnRpLogs);
        App.SocketMgr.AddListener(ResponseId.FFORTRESS_SCORE_INFO, OnRpScoreInfo);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.FFORTRESS_SIMPLE_STATUS, OnRpSimpleInfo);
        App.SocketMgr.RmListener(ResponseId.FFORTRESS_WARFARE_INFO, OnRpWarfareInfo);
        App.SocketMgr.RmListener(ResponseId.FFORTRESS_DETAILS, OnRpDetails);
        App.SocketMgr.RmListener(ResponseId.FFORTRESS_LOG_LIST, OnRpLogs);
        App.SocketMgr.RmListener(ResponseId.FFORTRESS_SCORE_INFO, OnRpScoreInfo);
        // Clearing the caches means a later DoInit starts with no stale fortress data.
        simpleInfo = null;
        scoreInfo = null;
        warInfoCache.Clear();
        details.Clear();
        logs.Clear();
    }

    static long ReadParameter(string name)
    {
        return parameter.HasInstance(name) ? Convert.ToInt64(parameter.GetInstance(name).parameter_value) : 0;
    }

    /// <summary>
    /// True when the fortress's rule lists the player's camp among the camps it belongs to.
    /// </summary>
    public static bool IsMyCampFortress(string tileId)
    {
        // Null, empty or unknown tile ids count as not the player's.
        if (string.IsNullOrEmpty(tileId) || !border_fortress_rule.HasInstance(tileId))
        {
            return false;
        }
        CampType myCamp = App.ProxyMgr.PlayerProxy.player.campType;
        // Each camp name is converted and compared; an empty belongs_to list gives false.
        foreach (string camp in border_fortress_rule.GetInstance(tileId).belongs_to)
        {
            if (MapTileVO.String2Camp(camp) == myCamp)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Whether the fortress war round has begun, for the camp war dialog.
    /// </summary>
    public bool ifFlagShow
    {
        get
        {
            // False until the first simple status reply has arrived.
            if (simpleInfo == null)
            {
                return false;
            }
            foreach (FrontierFortressSimple s in simpleInfo.simpleInfo)
            {
                if (s.roundBegin)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public RpFrontierFortressSimpleInfo GetSimpleFortressInfo()
    {
        return simpleInfo;
    }

    #region war info by block
    public void ReqWarInfo(List<uint> blockIds, bool showMask, SocketMgr.SuccessCallback cb, SocketMgr.FailCallbak failCb)
    {
        var rq = RequestVO.Create<RqFrontierFortressWarfareInfo>();
        rq.blockid.AddRange(blockIds);
        // The cache is only filled when OnRpWarfareInfo handles a warfare reply, so
        // GetFortressDataFromCache returns null for coordinates not yet reported.
        App.SocketMgr.SendProto(RequestId.H_GET_FRONTIER_FORTRESS_WARFARE_INFO, rq.rqData.seqNum, rq, showMask, cb, failCb);
    }

    public FrontierFortress GetFortressDataFromCache(int x, int y)
    {
        FrontierFortress ff;
        // TryGetValue leaves ff null for a coordinate never reported.
        warInfoCache.TryGetValue(new Coord(x, y), out ff);
        return ff;
    }
    #endregion

    #region details and logs
    public void RqFortressDetails(string tileId, bool showMask, SocketMgr.SuccessCallback cb, SocketMgr.FailCallbak failCb)
    {
        var rq = RequestVO.Create<RqFFortressDetails>();
        rq.tileId = tileId;
        App.SocketMgr.SendProto(RequestId.H_GET_FFORTRESS_DETAILS, rq.rqData.seqNum, rq, showMask, cb, failCb);
    }

    /// <summary>
    /// Asks for the log entries newer than the last one held.
    /// </summary>
    public void RqFortressLogs(string tileId, bool showMask)
    {
        var rq = RequestVO.Create<RqFFortressLogList>();
        rq.tileId = tileId;
        List<FFortressLog> held;
        // lastId is the id of the last entry appended for this tile, or an empty string when none
        // is held.
        rq.lastId = logs.TryGetValue(tileId, out held) && held.Count > 0 ? held[held.Count - 1].id : string.Empty;
        // No callbacks are passed; the entries arrive through OnRpLogs, which posts
        // FortressLogsReceived.
        App.SocketMgr.SendProto(RequestId.H_GET_FFORTRESS_LOG_LIST, rq.rqData.seqNum, rq, showMask, null, null);
    }

    public RpFrontierFortressDetails GetFortressDetail(string tileId)
    {
        RpFrontierFortressDetails d;
        details.TryGetValue(tileId, out d);
        return d;
    }

    public List<FFortressLog> GetFortressLogs(string tileId)
    {
        List<FFortressLog> l;
        if (!logs.TryGetValue(tileId, out l))
        {
            // An unknown tile gets a fresh empty list that is not stored; a known tile returns the
            // held list itself, so changing it changes the cache.
            l = new List<FFortressLog>();
        }
        return l;
    }

    /// <summary>
    /// The two sides' shares of the fight over the fortress as the client can tell them: the
    /// attacker's power (Item1) against the defender's (Item2), both 0 when the details are
    /// unknown.
    /// </summary>
    public Tupple<long, long> SimulateFortressWarProgress(string tileId, long nowMillisec)
    {
        RpFrontierFortressDetails d = GetFortressDetail(tileId);
        // Either side missing also counts as unknown.
        if (d == null || d.attacker == null || d.defender == null)
        {
            return new Tupple<long, long>(0, 0);
        }
        // Negative powers are clamped to 0. Example: attacker power -5 and defender power 300 give
        // (0, 300).
        return new Tupple<long, long>(Math.Max(0, d.attacker.power), Math.Max(0, d.defender.power));
    }
    #endregion

    #region score rewards
    public DailyActivityData.RewardState GetRewardState(string rewardId)
    {
        // A claimed reward reports COLLECTED before the score is checked, so it stays collected
        // even if the score would reach it.
        if (scoreInfo != null && scoreInfo.claimedReward.Contains(rewardId))
        {
            return DailyActivityData.RewardState.COLLECTED;
        }
        border_fortress_reward reward = border_fortress_reward.HasInstance(rewardId) ? border_fortress_reward.GetInstance(rewardId) : null;
        // A negative score_needed counts as 0. Example: score 120 against score_needed 100 gives
        // FINISH; without score info or a reward row the result is UNFINISH.
        if (scoreInfo != null && reward != null && scoreInfo.score >= (ulong)Math.Max(0, reward.score_needed))
        {
            return DailyActivityData.RewardState.FINISH;
        }
        return DailyActivityData.RewardState.UNFINISH;
    }

    public void ReqClaimAward(string rewardId, bool showMask, SocketMgr.SuccessCallback cb)
    {
        var rq = RequestVO.Create<RqClaimFrontierFortressReward>();
        rq.rewardId = rewardId;
        // No failure callback is passed, so a failed claim changes nothing here.
        App.SocketMgr.SendProto(RequestId.H_POST_CLAIM_FRONTIER_FORTRESS_SCORE_REWARD, rq.rqData.seqNum, rq, showMask, () =>
        {
            // On success the reward is marked claimed locally, once, so GetRewardState shows
            // COLLECTED without a fresh score reply; if no score info is held yet, only the event
            // and callback run.
            if (scoreInfo != null && !scoreInfo.claimedReward.Contains(rewardId))
            {
                scoreInfo.claimedReward.Add(rewardId);
            }
            App.EventMgr.Post(EventId.FortressAwardInfoRecv, rewardId);
            if (cb != null)
            {
                cb();
            }
        }, null);
    }
    #endregion

    #region replies
    void OnRpSimpleInfo(object vo)
    {
        var rp = vo as RpFrontierFortressSimpleInfo;
        // Replies of another type are ignored; the simple info is replaced whole.
        if (rp == null)
        {
            return;
        }
        simpleInfo = rp;
        App.EventMgr.Post(EventId.FortressSimpleInfoRecv, rp);
    }

    void OnRpWarfareInfo(object vo)
    {
        var rp = vo as RpFrontierFortressWarfareInfo;
        if (rp == null)
        {
            return;
        }
        foreach (FrontierFortress ff in rp.frontierFortress)
        {
            // Keyed by the fortress's own position, so entries from different blocks share one
            // cache.
            warInfoCache[new Coord(ff.ffPos.x, ff.ffPos.y)] = ff;
        }
        App.EventMgr.Post(EventId.FortressWarInfoRecv, rp);
    }

    void OnRpDetails(object vo)
    {
        var rp = vo as RpFrontierFortressDetails;
        if (rp == null)
        {
            return;
        }
        // The newest details for a tile replace the old ones.
        details[rp.tileId] = rp;
        App.EventMgr.Post(EventId.FortressDetailReceived, rp.tileId);
    }

    /// <summary>
    /// The entries are appended to those held for that fortress.
    /// </summary>
    void OnRpLogs(object vo)
    {
        var rp = vo as RpFrontierFortressLogList;
        // A reply without a tile id is dropped, since it can't key the cache.
        if (rp == null || rp.tileId == null)
        {
            return;
        }
        List<FFortressLog> held;
        if (!logs.TryGetValue(rp.tileId, out held))
        {
            // The first reply for a tile creates and stores its list.
            held = new List<FFortressLog>();
            logs[rp.tileId] = held;
        }
        // Entries are appended as delivered; the last one becomes the lastId of the next
        // RqFortressLogs.
        held.AddRange(rp.list);
        App.EventMgr.Post(EventId.FortressLogsReceived, rp.tileId);
    }

    void OnRpScoreInfo(object vo)
    {
        var rp = vo as RpFrontierFortressScoreInfo;
        if (rp == null)
        {
            return;
        }
        // Replaced whole, including the claimed list that ReqClaimAward adds to.
        scoreInfo = rp;
        App.EventMgr.Post(EventId.FortressScoreInfoRecv, rp);
    }
    #endregion
}
