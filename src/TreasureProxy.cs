/*
 * Stores the player's own treasures and hijack state on the client, fed by socket responses. A
 * list response replaces the whole cache. A single-info response updates or inserts one entry when
 * it belongs to the current player. Both keep selfTreasureInfoList (newest first) and
 * treasureInfoDic (keyed by id) in step and post TreasureInfoUpdate, so list views refetch through
 * GetTreasureList. Other helpers read config parameters for the hijack and item limits and check
 * whether spying is unlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using common;
using proto_structs;
using GDSKit;

public class TreasureProxy : Proxy
{
	/// <summary>
	/// Holds player-owned treasures, newest createdAt first. treasureInfoDic indexes the same
	/// objects by id.
	/// </summary>
	private List<TreasureInfo> selfTreasureInfoList = new List<TreasureInfo>();
	private Dictionary<string, TreasureInfo> treasureInfoDic = new Dictionary<string, TreasureInfo>();
	private TreasureInfo lastUpdateTreasureInfo;

	private RpTreasureHijackInfo treasureHijackInfo;

	public TreasureProxy()
	{

	}

	public override void DoInit()
	{
		RegisterNetworkHandler();
	}

	public override void DoDestroy()
	{
		UnRegisterNetworkHandler();
	}

	private void RegisterNetworkHandler()
	{
		App.SocketMgr.AddListener(ResponseId.TREASURE_INFO, OnRecvTreasureInfo);
		App.SocketMgr.AddListener(ResponseId.TREASURE_LIST, OnRecvTreasureInfoList);
		App.SocketMgr.AddListener(ResponseId.TREASURE_HIJACK_INFO, OnRecvTreasureHijackinfo);
	}

	private void UnRegisterNetworkHandler()
	{
		App.SocketMgr.RmListener(ResponseId.TREASURE_INFO, OnRecvTreasureInfo);
		App.SocketMgr.RmListener(ResponseId.TREASURE_LIST, OnRecvTreasureInfoList);
		App.SocketMgr.RmListener(ResponseId.TREASURE_HIJACK_INFO, OnRecvTreasureHijackinfo);
	}

	public void ReqTreasureInfo(Coord c, bool showMask = true, SocketMgr.SuccessCallback scb = null, SocketMgr.FailCallbak fcb = null)
	{
		var rData = RequestVO.Create<RqTreasureInfo>();
		rData.x = (uint)c.x;
		rData.y = (uint)c.y;
		App.SocketMgr.SendProto(RequestId.H_GET_TREASURE_INFO, rData.rpData.seqNum, rData, showMask, scb, fcb);
	}

	void OnRecvTreasureInfo(object praram)
	{
		RpTreasureInfo rData = praram as RpTreasureInfo;
		if (rData == null)
		{
			return;
		}
		TreasureInfo info = rData.info;
		// Only the player's own treasures enter the cache; others are just forwarded with
		// RecvTreasureInfo.
		if (info.playerId.Equals(App.ProxyMgr.PlayerProxy.playerId))
		{
			if (selfTreasureInfoList == null)
			{
				selfTreasureInfoList = new List<TreasureInfo>();
			}
			bool found = false;
			// An existing entry with the same id is replaced in both collections and keeps its
			// list position without re-sorting.
			for (int i = 0; i < selfTreasureInfoList.Count; i++)
			{
				TreasureInfo chushankuoTx = selfTreasureInfoList[i];
				if (chushankuoTx.id.Equals(info.id))
				{
					selfTreasureInfoList[i] = info;
					treasureInfoDic[info.id] = info;
					found = true;
					break;
				}
			}
			if (!found)
			{
				selfTreasureInfoList.Add(info);
				// Dictionary.Add throws if the id is already a key, so this relies on the list and
				// the dictionary holding the same ids.
				treasureInfoDic.Add(info.id, info);
				selfTreasureInfoList.Sort(delegate(TreasureInfo x, TreasureInfo y) {
					if (x.createdAt > y.createdAt)
					{
						return -1;
					}
					else if (x.createdAt < y.createdAt)
					{
						return 1;
					}
					return 0;
				});
			}
			// TreasureInfoUpdate carries no payload, so listeners refetch the list;
			// RecvTreasureInfo carries the info itself.
			lastUpdateTreasureInfo = info;
			App.EventMgr.Post(EventId.TreasureInfoUpdate,  null);
			App.EventMgr.Post(EventId.RecvTreasureInfo, info);
		}
		else
		{
			App.EventMgr.Post(EventId.RecvTreasureInfo, info);
		}
	}

	void OnRecvTreasureInfoList(object param)
	{
		if (param == null)
		{
			return;
		}
		if (selfTreasureInfoList == null)
		{
			selfTreasureInfoList = new List<TreasureInfo>();
		}
		// Both collections are cleared before the refill, so the server list fully replaces local
		// state. A duplicate id in it would make Dictionary.Add throw.
		selfTreasureInfoList.Clear();
		treasureInfoDic.Clear();
		RpTreasureInfoList rData = param as RpTreasureInfoList;
		selfTreasureInfoList.AddRange(rData.list);
		for (int i = 0; i < selfTreasureInfoList.Count; i++)
		{
			treasureInfoDic.Add(selfTreasureInfoList[i].id, selfTreasureInfoList[i]);
		}

		selfTreasureInfoList.Sort(delegate(TreasureInfo x, TreasureInfo y) {
			if (x.createdAt > y.createdAt)
			{
				return -1;
			}
			else if (x.createdAt < y.createdAt)
			{
				return 1;
			}
			return 0;
		});
		App.EventMgr.Post(EventId.TreasureInfoUpdate, null);
	}

	void OnRecvTreasureHijackinfo(object param)
	{
		treasureHijackInfo = param as RpTreasureHijackInfo;
		App.EventMgr.Post(EventId.TreasureHijackInfo, null);
	}

	public TreasureInfo GetLastTreasureInfo()
	{
		if (lastUpdateTreasureInfo != null)
		{
			return lastUpdateTreasureInfo;
		}
		return null;
	}

	/// <summary>
	/// Gets the treasure list, to view
	/// </summary>
	/// <returns>The treasure list.</returns>
	public List<TreasureInfo> GetTreasureList()
	{
		// Returns a new list, so callers can hold it without touching the cache. Closed treasures
		// are left out, and the order stays newest first.
		List<TreasureInfo> txs = new List<TreasureInfo>();
		for (int i = 0; i < selfTreasureInfoList.Count; i++)
		{
			var ctx = selfTreasureInfoList[i];
			if (ctx.status != TreasureStatus.TREASURE_CLOSED)
			{
				txs.Add(ctx);
			}
		}
		return txs;
	}

	public TreasureInfo FindMyTreasure(uint x, uint y)
	{
		if (selfTreasureInfoList == null)
		{
			return null;
		}
		for (int i = 0; i < selfTreasureInfoList.Count; i++)
		{
			TreasureInfo info = selfTreasureInfoList[i];
			if (info.x == x && info.y == y)
			{
				return info;
			}
		}

		return null;
	}

	public bool CheckIsMyTreasure(string infoId)
	{
		return treasureInfoDic.ContainsKey(infoId);
	}

	public TreasureInfo GetMyTreasureInfo(string infoId)
	{
		if (treasureInfoDic.ContainsKey(infoId))
		{
			return treasureInfoDic[infoId];
		}
		return null;
	}


	// Hijack 
	public int GetLeftHijackTimes()
	{
		// Falls back to 3 when the treasure_attack_times_limit parameter is missing. For example,
		// a limit of 3 with 4 recorded hijacks gives -1, which is clamped to 0.
		int maxTimes = 3;
		if (parameter.HasInstance("treasure_attack_times_limit"))
		{
			maxTimes = Convert.ToInt32(parameter.GetInstance("treasure_attack_times_limit").parameter_value);
		}
		int leftTimes = maxTimes - GetHijackTimes();
		leftTimes = leftTimes < 0 ? 0 : leftTimes;
		return leftTimes;
	}

	public int GetHijackTimes()
	{
		// Until a hijack info response arrives, the count is 0.
		if (treasureHijackInfo == null)
		{
			return 0;
		}
		return (int)treasureHijackInfo.hijackTimes;
	}

	public bool AlreadyHijackThisTreasure(MapTreasure mapdata)
	{
		return mapdata.hijackPlayerIds.Contains(App.ProxyMgr.PlayerProxy.playerId);
	}

	public bool IsBeAttackMaxTimes(int beAttackedTimes, int treasureId)
	{
		var td = treasure.GetInstance(treasureId);
		var c = td.be_attacked_times;
		// Returns true once the attacked count reaches the config's be_attacked_times; for
		// example, 2 of 2 counts as maxed.
		if (beAttackedTimes >= c)
		{
			return true;
		}
		return false;
	}

	public string AbleToSpy()
	{
		var bSpy = App.ProxyMgr.CityProxy.GetBuilding(BuildingType.Sentry.ToString().ToLower());
		// A sentry at level 0 has no config row, which gives a spy level of 0.
		var conf = bSpy.level == 0 ? null : building_sentry.GetInstance((int)bSpy.level);
		int current = conf == null ? 0 : conf.spy_level;
		var lowestLevel = 100;
		// The predicate accepts every row and is used for its side effect of tracking the smallest
		// spy_level, starting from 100.
		var spyConfs = building_sentry.Find(bs => {
			if (bs.spy_level < lowestLevel)
			{
				lowestLevel = bs.spy_level;
			}
			return true;
		});
		// Returns a localized lock message with lowestLevel as building_level, or an empty string
		// when spying is allowed.
		if (current < lowestLevel)
		{
			var dt = new Dictionary<string, object>();
			dt.Add("building_level", lowestLevel);
			return DI18n.T("spy.cannot_spy_locked", dt);
		}
		return string.Empty;
	}

	// Utils

	public int GetTreasureItemLimit()
	{
		// A missing treasure_item_limit yields 0, which IsTreasureItemUseLimit treats as no limit.
		if (parameter.HasInstance("treasure_item_limit"))
		{
			int cnt = Convert.ToInt32(parameter.GetInstance("treasure_item_limit").parameter_value);
			return cnt;
		}
		return 0;
	}

	public bool IsTreasureItemUseLimit()
	{
		int maxCnt = GetTreasureItemLimit();
		if (maxCnt <= 0)
		{
			return false;
		}
		if (selfTreasureInfoList == null)
		{
			return false;
		}
		int current = 0;
		for (int i = 0; i < selfTreasureInfoList.Count; i++)
		{
			var item = selfTreasureInfoList[i];
			if (item.status != TreasureStatus.TREASURE_CLOSED)
			{
				current ++;
			}
		}
		// Counts non-closed treasures, the same set GetTreasureList returns. For example, a limit
		// of 3 with 3 open entries reports the limit as reached.
		return current >= maxCnt;
	}
}
