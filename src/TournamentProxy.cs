/*
 * Keeps the server's tournament list keyed by id, sends summary and ranking requests, and hands
 * each reply to the callback stored for its reply type. It also keeps a per-player last-seen time
 * in PlayerPrefs so the screen can flag a new tournament. DoInit subscribes the five reply
 * handlers, and DoDestroy unsubscribes them and drops the list and any waiting callbacks. Summary
 * and player or alliance ranking requests record their tournament in currentTournamentId, and the
 * member ranking request reuses it, so a member request must follow one of those. Replies are
 * matched by type only, not by sequence number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using common;
using proto_structs;

/// <summary>
/// The tournaments the server lists (by id), their summaries and rankings, and whether one has
/// appeared since the player last looked at the tournament screen.
/// </summary>
public class TournamentProxy : Proxy
{
    /// <summary>
    /// The player id is appended to this key (see LastNewTournamentPrefKey), so each player on a
    /// device keeps a separate last-seen time.
    /// </summary>
    const string LastNewTournamentKey = "LastNewTournamentTimeStamp_";

    /// <summary>
    /// Rebuilt from scratch on every list reply; if the list holds the same id twice, the later
    /// entry wins.
    /// </summary>
    public Dictionary<string, TournamentInfo> Tournaments = new Dictionary<string, TournamentInfo>();

    /// <summary>
    /// The tournament of the last summary or ranking request; member rankings are read for it.
    /// </summary>
    private string currentTournamentId = string.Empty;

    /// <summary>
    /// One waiting callback per reply type; a newer request replaces an older one's callback.
    /// </summary>
    private Dictionary<ResponseId, Action<object>> pending = new Dictionary<ResponseId, Action<object>>();

    public override void DoInit()
    {
        App.SocketMgr.AddListener(ResponseId.TOURNAMENT_LIST, OnRpTournamentList);
        App.SocketMgr.AddListener(ResponseId.TOURNAMENT_SUMMARY, OnRpSummary);
        App.SocketMgr.AddListener(ResponseId.TOURNAMENT_PLAYER_RANK_LIST, OnRpPlayerRank);
        App.SocketMgr.AddListener(ResponseId.TOURNAMENT_ALLIANCE_RANK_LIST, OnRpAllianceRank);
        App.SocketMgr.AddListener(ResponseId.TOURNAMENT_MEMBER_RANK_LIST, OnRpMemberRank);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.TOURNAMENT_LIST, OnRpTournamentList);
        App.SocketMgr.RmListener(ResponseId.TOURNAMENT_SUMMARY, OnRpSummary);
        App.SocketMgr.RmListener(ResponseId.TOURNAMENT_PLAYER_RANK_LIST, OnRpPlayerRank);
        App.SocketMgr.RmListener(ResponseId.TOURNAMENT_ALLIANCE_RANK_LIST, OnRpAllianceRank);
        App.SocketMgr.RmListener(ResponseId.TOURNAMENT_MEMBER_RANK_LIST, OnRpMemberRank);
        Tournaments.Clear();
        pending.Clear();
    }

    #region requests
    public void RequestTournamentSummary(string tournamentId, TournamentCategory category, Action<object> cb)
    {
        // Remembered so that a later RequestTournamentMemberRank asks about this same tournament.
        currentTournamentId = tournamentId;
        var rq = RequestVO.Create<RqTournamentSummary>();
        rq.tournamentId = tournamentId;
        rq.category = category;
        // The request's seqNum goes to the socket, but the reply is routed through pending by its
        // reply type alone.
        Send(RequestId.H_GET_TOURNAMENT_SUMMARY, ResponseId.TOURNAMENT_SUMMARY, rq.rqData.seqNum, rq, cb);
    }

    public void RequestTournamentTotalRankPlayer(string tournamentId, Action<object> cb)
    {
        RequestPlayerRank(tournamentId, true, cb);
    }

    public void RequestTournamentTierRankPlayer(string tournamentId, Action<object> cb)
    {
        RequestPlayerRank(tournamentId, false, cb);
    }

    public void RequestTournamentTotalRankAlliance(string tournamentId, Action<object> cb)
    {
        RequestAllianceRank(tournamentId, true, cb);
    }

    public void RequestTournamentTierRankAlliance(string tournamentId, Action<object> cb)
    {
        RequestAllianceRank(tournamentId, false, cb);
    }

    /// <summary>
    /// The member ranking of the given alliance in the current tournament.
    /// </summary>
    public void RequestTournamentMemberRank(string allianceId, Action<object> cb)
    {
        var rq = RequestVO.Create<RqTournamentMemberRankList>();
        // Uses whichever tournament the last summary or ranking request named, not one passed in.
        rq.tournamentId = currentTournamentId;
        // The alliance id travels in the request's playerId field.
        rq.playerId = allianceId;
        Send(RequestId.H_GET_TOURNAMENT_RANK_ALLIANCE_MEMBER, ResponseId.TOURNAMENT_MEMBER_RANK_LIST, rq.rqData.seqNum, rq, cb);
    }

    void RequestPlayerRank(string tournamentId, bool isTotal, Action<object> cb)
    {
        currentTournamentId = tournamentId;
        var rq = RequestVO.Create<RqTournamentPlayerRankList>();
        rq.tournamentId = tournamentId;
        rq.isTotal = isTotal;
        // The request carries the current player's own id along with the tournament.
        rq.playerId = App.ProxyMgr.PlayerProxy.playerId;
        Send(RequestId.H_GET_TOURNAMENT_PLAYER_RANK_LIST, ResponseId.TOURNAMENT_PLAYER_RANK_LIST, rq.rqData.seqNum, rq, cb);
    }

    void RequestAllianceRank(string tournamentId, bool isTotal, Action<object> cb)
    {
        currentTournamentId = tournamentId;
        var rq = RequestVO.Create<RqTournamentAllianceRankList>();
        rq.tournamentId = tournamentId;
        rq.isTotal = isTotal;
        // The request carries the current player's alliance id along with the tournament.
        rq.allianceId = App.ProxyMgr.PlayerProxy.player.allianceId;
        Send(RequestId.H_GET_TOURNAMENT_ALLIANCE_RANK_LIST, ResponseId.TOURNAMENT_ALLIANCE_RANK_LIST, rq.rqData.seqNum, rq, cb);
    }

    void Send(RequestId id, ResponseId replyId, uint seqNum, object rq, Action<object> cb)
    {
        // Stored before sending. If two requests with the same reply type go out before an answer,
        // the second overwrites the first callback. The first reply to arrive then goes to the
        // second caller, and the next reply finds nothing waiting and is dropped.
        pending[replyId] = cb;
        App.SocketMgr.SendProto(id, seqNum, rq, true, null, null);
    }
    #endregion

    #region replies
    void OnRpTournamentList(object vo)
    {
        var rp = vo as RpTournamentList;
        // A reply of any other type is ignored, and the current list stays as it was.
        if (rp == null)
        {
            return;
        }
        // Cleared first so that tournaments missing from the new list drop out instead of
        // lingering.
        Tournaments.Clear();
        foreach (TournamentInfo info in rp.list)
        {
            Tournaments[info.id] = info;
        }
        // Posted only after the dictionary is fully rebuilt, so listeners read the new list.
        App.EventMgr.Post(EventId.TournamentListUpdated);
    }

    void OnRpSummary(object vo) { Answer(ResponseId.TOURNAMENT_SUMMARY, vo); }
    void OnRpPlayerRank(object vo) { Answer(ResponseId.TOURNAMENT_PLAYER_RANK_LIST, vo); }
    void OnRpAllianceRank(object vo) { Answer(ResponseId.TOURNAMENT_ALLIANCE_RANK_LIST, vo); }
    void OnRpMemberRank(object vo) { Answer(ResponseId.TOURNAMENT_MEMBER_RANK_LIST, vo); }

    void Answer(ResponseId id, object vo)
    {
        Action<object> cb;
        // A reply with no waiting callback is dropped, whether none was requested or it was
        // already answered.
        if (pending.TryGetValue(id, out cb))
        {
            // Removed before the callback runs, so the callback can send a new request of the same
            // type and register its own callback without it being erased afterwards.
            pending.Remove(id);
            if (cb != null)
            {
                cb(vo);
            }
        }
    }
    #endregion

    #region new tournament flag
    string LastNewTournamentPrefKey
    {
        get { return LastNewTournamentKey + App.ProxyMgr.PlayerProxy.playerId; }
    }

    /// <summary>
    /// Records now as the time the player last saw the tournaments.
    /// </summary>
    public void SetLastNewTournamentTimeStamp()
    {
        // Server time is stored as text; IsHaveNewTournament parses it back as a long.
        PlayerPrefs.SetString(LastNewTournamentPrefKey, App.ProxyMgr.ApplicationProxy.CurrentServerTime.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// True when a tournament that is visible and not closed became visible after the player last
    /// saw the tournaments; category is that tournament's.
    /// </summary>
    public bool IsHaveNewTournament(out TournamentCategory category)
    {
        category = TournamentCategory.InvalidMetal;
        long lastSeen = 0;
        // A missing or unparseable value leaves lastSeen at 0. Then any qualifying tournament with
        // visibleAt above 0 counts as new.
        long.TryParse(PlayerPrefs.GetString(LastNewTournamentPrefKey, "0"), out lastSeen);
        foreach (var kvp in Tournaments)
        {
            TournamentStage stage = kvp.Value.GetStage();
            // Only NOT_START, SIGNUPING and RUNNING count; UNKNOWN, NOT_VISIBLE and CLOSED
            // tournaments are skipped.
            if (stage != TournamentStage.NOT_START && stage != TournamentStage.SIGNUPING && stage != TournamentStage.RUNNING)
            {
                continue;
            }
            // With lastSeen 1000, a running tournament with visibleAt 1200 returns true with its
            // category. When several qualify, the category reported is that of the first one in
            // the dictionary's enumeration order.
            if (kvp.Value.visibleAt > lastSeen)
            {
                category = kvp.Value.category;
                return true;
            }
        }
        return false;
    }
    #endregion
}
