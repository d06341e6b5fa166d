/*
 * Keeps the client's cache of battles in step with the server and answers battle-info requests.
 * DoInit registers two socket handlers. Battle-list pushes drop the entries IsIllegalBattle
 * rejects, post self-city start and end events, and replace the cached list. Battle-info replies
 * go to data callbacks taken first-in, first-out from a queue that SendRqBattle fills, so replies
 * are matched to requests only by arrival order. A separate snapshot of general names serves
 * HasGeneral.
 */
using System.Collections.Generic;
using proto_structs;
using common;
using GDSKit;
using Newtonsoft.Json;

public class BattleProxy : Proxy
{
    /// <summary>
    /// Receives the reply for one request; a null callback is skipped by OnRpBattleInfo.
    /// </summary>
    public delegate void OnBattleDataCallback(RpBattleInfo battle);
    
    private List<Battle> _battleList = new List<Battle>();
    /// <summary>
    /// One entry per sent RqBattle; the head is consumed by the next battle-info reply or by a send
    /// failure.
    /// </summary>
    private Queue<OnBattleDataCallback> callbacks = new Queue<OnBattleDataCallback>();

    public override void DoInit()
    {
        App.SocketMgr.AddListener(ResponseId.BATTLE_LIST, OnRpBattleList);
        App.SocketMgr.AddListener(ResponseId.BATTLE_INFO, OnRpBattleInfo);
    }

    public override void DoDestroy()
    {
        App.SocketMgr.RmListener(ResponseId.BATTLE_LIST, OnRpBattleList);
        App.SocketMgr.RmListener(ResponseId.BATTLE_INFO, OnRpBattleInfo);
    }
    
    /// <summary>
    /// Anything IsIllegalBattle rejects counts as expired. Otherwise startedAt is scaled by 1000 to
    /// match the millisecond clock, and the end is that plus (total_turns + 320) * 1000 / 30. For
    /// startedAt 1000 and total_turns 280 this gives 1,000,000 + 20,000, so the battle expires once
    /// the clock passes 1,020,000 ms.
    /// </summary>
    public static bool IsBattleExpired(Battle b)
    {
        if (IsIllegalBattle(b))
        {
            return true;
        }

        ulong nowMS = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
        ulong totalTurns = (ulong)b.result.total_turns + 100 + 220;
        ulong startS = b.startedAt * 1000;
        ulong endS = startS + totalTurns * 1000 / 30;

        return nowMS > endS;
    }

    /// <summary>
    /// True only if some cached battle is both in the player's city and not expired; an empty list
    /// gives false.
    /// </summary>
    public bool IsSelfCityInBattle()
    {
        if (_battleList == null)
        {
            return false;
        }

        foreach (Battle battle in _battleList)
        {
            if (IsBattleInSelfCity(battle) && !IsBattleExpired(battle))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only city and city-mass battles count, and only on the tile CityProxy currently reports for
    /// the player's city.
    /// </summary>
    public bool IsBattleInSelfCity(Battle b)
    {
        RpCity city = App.ProxyMgr.CityProxy.city;
        return (b.type == BattleType.BATTLE_TYPE_CITY || b.type == BattleType.BATTLE_TYPE_CITY_MASS) && b.x == city.x && b.y == city.y;
    }

    /// <summary>
    /// Check whether battle exists
    /// </summary>
    /// <param name="x">x of coord</param>
    /// <param name="y">y of coord</param>
    /// <param name="failCallback">no battle callback</param>
    /// <param name="dataCallback">battle data callback</param>
    public void GetBattleRunningAtTile(int x, int y, SocketMgr.FailCallbak failCallback, OnBattleDataCallback dataCallback, bool showMask = true)
    {
        // The casts below would wrap -1 to 4294967295.
        Utils.Assert(x >= 0, string.Empty);
        Utils.Assert(y >= 0, string.Empty);

        RqBattle proto = RequestVO.Create<RqBattle>();
        proto.x = (uint)x;
        proto.y = (uint)y;
        SendRqBattle(proto, failCallback, dataCallback, showMask);
    }

    public void WatchBattle(Coord co)
    {
        // No request is sent for a tile that MarchProxy does not list as in battle.
        if (!App.ProxyMgr.MarchProxy.IsInBattle(co))
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("battle-is-expired"));
            return;
        }

        // Failure is ignored, and the scene switches only if the reply carries battle info that
        // has not expired.
        GetBattleRunningAtTile(co.x, co.y, () => { }, (RpBattleInfo bi) =>
            {
                if (bi.info != null && !IsBattleExpired(bi.info))
                {
                    GameUtils.SwitchToRealtimeBattleScene(bi.info);
                }
            });
    }

    /// <summary>
    /// battleId determines only one battle in all servers
    /// </summary>
    public void GetBattleInfoByBattleId(string battleId, SocketMgr.FailCallbak failCallback, OnBattleDataCallback dataCallback)
    {
        Utils.Assert(! string.IsNullOrEmpty(battleId), string.Empty);

        RqBattle proto = RequestVO.Create<RqBattle>();
        proto.battleId = battleId;
        SendRqBattle(proto, failCallback, dataCallback, true);
    }

    public void GetBattleInfoByMarchTeamId(string marchTeamId, SocketMgr.FailCallbak failCallback, OnBattleDataCallback dataCallback)
    {
        Utils.Assert(! string.IsNullOrEmpty(marchTeamId), string.Empty);

        RqBattle proto = RequestVO.Create<RqBattle>();
        proto.teamId = marchTeamId;
        SendRqBattle(proto, failCallback, dataCallback);
    }

    /// <summary>
    /// The callback is queued before sending, so it is in place when the reply arrives. On failure
    /// one queued entry is dropped before failCallback runs, keeping the queue length equal to the
    /// outstanding requests.
    /// </summary>
    private void SendRqBattle(RqBattle proto, SocketMgr.FailCallbak failCallback, OnBattleDataCallback dataCallback, bool showMask = true)
    {
        callbacks.Enqueue(dataCallback);
        SocketMgr.FailCallbak OnFail = () =>
        {
            if (callbacks.Count > 0)
            {
                callbacks.Dequeue();
            }
            failCallback();
        };
            
        App.SocketMgr.SendProto(
            RequestId.H_GET_BATTLE_INFO, 
            proto.rqData.seqNum, 
            proto,
            showMask, 
            null, 
            OnFail);
    }

    /// <summary>
    /// Removes every cached entry with b's id, then posts SelfCityBattleEnded if b lies in the
    /// player's city; a null b does nothing.
    /// </summary>
    public void DeleteBattleData(Battle b)
    {
        if (b == null)
        {
            return;
        }

        _battleList.RemoveAll((Battle obj) =>
        {
            return b.id == obj.id;
        });
        if (IsBattleInSelfCity(b))
        {
            App.EventMgr.Post(EventId.SelfCityBattleEnded);
        }
    }

    public List<Battle> BattleList
    {
        get { return _battleList; }
    }

    /// <summary>
    /// 该战斗是否己经太长时间未返回战斗结果
    /// 如果是，那么该战斗视为错误
    /// </summary>
    /// <returns><c>true</c>, if illegal battle was ised, <c>false</c> otherwise.</returns>
    private static bool IsIllegalBattle(Battle b)
    {
        // Starts true, so each empty branch below marks the battle illegal: missing attacker,
        // defender or result, not started, or past the grace period.
        bool result = true;
        if (b.attacker == null)
        {
        }
        else if (b.defender == null)
        {
        }
        else if (b.result == null)
        {
        }
        else if (b.status == BattleStatus.BATTLE_STATUS_NOT_STARTED)
        {
        }
        else
        {
            ulong nowMS = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
            ulong startMS = b.startedAt * 1000;
            // Example: total_turns 280 gives (500 * 1000) / 30 = 16,666 ms. With the 300,000 ms
            // grace, a battle started at 1000 s is illegal after 1,316,666 ms.
            ulong battleDuration = (ulong)((b.result.total_turns + 220L) * 1000L) / 30;
            const ulong oneMinute = 6 * 10 * 1000;
            const ulong fiveMinutes = 5 * oneMinute;
            if (nowMS > startMS + battleDuration + fiveMinutes)
            {
            }
            else
            {
                result = false;
            }
        }

        return result;
    }

    private void OnRpBattleList(object vo)
    {
        RpBattleList proto = vo as RpBattleList;

        // A list headed by a challenge mission is played back instead of cached. Share state is
        // reset, a return-to-city callback is posted, and the method returns without touching
        // _battleList.
        if (proto.battleList != null && proto.battleList.Count > 0 && proto.battleList[0].type == BattleType.BATTLE_TYPE_CHALLENGE_MISSION)
        {
            App.ProxyMgr.BattleShareProxy.Reset();
            BattleSpectatorModule.BattleEndCallback onBattleFinished = () =>
            {
                App.ProxyMgr.GameLevelProxy.OnEnterCityFromBattle();
            };
            App.EventMgr.Post(EventId.BattleSpectatorAddCallback, onBattleFinished);
            // The flag passed to playback is true when the mission level reaches this unlock
            // level, plus one when winner_faction_id is 1. For example, unlock level 5 with winner
            // 1 needs level 6.
            int maxSkipLevel = function_unlock.GetInstance("unlock_skip_battle_view").game_level;
            if (proto.battleList[0].result.winner_faction_id == 1)
            {
                maxSkipLevel ++;
            }
            if (App.ProxyMgr.GameLevelProxy.GetCurrectMissionLevel() >= maxSkipLevel)
            {
                GameUtils.SwitchToPlaybackBattleScene(proto.battleList, true);
            }
            else
            {
                GameUtils.SwitchToPlaybackBattleScene(proto.battleList, false);
            }
            return;
        }
        if (AppEnv.BattleVerbose)
        {
            UnityEngine.Debug.LogError("OnRpBattleList");
            UnityEngine.Debug.LogError(JsonConvert.SerializeObject(vo, Formatting.Indented));
        }
        // 测试发现,偶发性会出现无效战斗数据
        // 该函数用以把无效战斗数据筛选出，并进行后续处理
        proto.battleList.RemoveAll((Battle obj) =>
            {
                return IsIllegalBattle(obj);
            });

        List<Battle> added = Utils.ComplementList<Battle>(proto.battleList, _battleList, (Battle lhr, Battle rhr) =>
            {
                if (lhr == null || rhr == null)
                {
                    return false;
                }
                return lhr.id == rhr.id;
            });

        List<Battle> removed = Utils.ComplementList<Battle>(_battleList, proto.battleList, (Battle lhr, Battle rhr) =>
            {
                if (lhr == null || rhr == null)
                {
                    return false;
                }
                return lhr.id == rhr.id;
            });

        // Each loop posts its event at most once, so a list with both an open and a closed
        // self-city battle posts both events.
        for (int i = 0; i < proto.battleList.Count; i++)
        {
            Battle battle = proto.battleList [i];
            if (IsBattleInSelfCity(battle) && battle.status != BattleStatus.BATTLE_STATUS_CLOSED)
            {
                App.EventMgr.Post(EventId.SelfCityBattleStarted);
                break;
            }
        }

        for (int i = 0; i < proto.battleList.Count; i++)
        {
            Battle battle = proto.battleList[i];
            if (IsBattleInSelfCity(battle) && battle.status == BattleStatus.BATTLE_STATUS_CLOSED)
            {
                App.EventMgr.Post(EventId.SelfCityBattleEnded);
                break;
            }
        }

        // The cache becomes the filtered server list itself.
        _battleList = proto.battleList;
        App.EventMgr.Post(EventId.BattleDataUpdated, null);
    }

    /// <summary>
    /// A reply with nothing queued is dropped.
    /// </summary>
    private void OnRpBattleInfo(object vo)
    {
        RpBattleInfo battleInfo = vo as RpBattleInfo;
        if (callbacks.Count > 0)
        {
            OnBattleDataCallback callback = callbacks.Dequeue();
            if (callback != null)
            {
                callback(battleInfo);
            }
        }
    }

    /// <summary>
    /// Filled only by InitGeneralTempList; until then HasGeneral returns false.
    /// </summary>
    List<General> generalTempList = new List<General>();
	public void InitGeneralTempList ()
	{
		generalTempList.Clear ();
        generalTempList.AddRange(App.ProxyMgr.GeneralProxy.GeneralList.generalList);
	}
	public bool HasGeneral(string name)
	{
        // Matches exact names in the snapshot, so generals added later go unseen until
        // InitGeneralTempList runs again.
        return generalTempList.Exists(g => g.name == name);
	}
}
