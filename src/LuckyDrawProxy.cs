/*
 * Keeps lucky-draw state. Draw definitions from GDSKit.lucky_draw are wrapped once into LuckyDraw
 * objects, and per-type records from the server are merged into record_dict. GetDrawData
 * reattaches the current record to each draw on every call, so the free, open and affordability
 * checks read up-to-date records. Draw sends a request. Results come back through the pond-list
 * listener and, like record updates, are reposted as events. DoInit adds the two socket listeners
 * and DoDestroy removes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LuckyDrawProxy : Proxy
{
	/// <summary>
	/// Multiplier for batches of ten or more draws.
	/// </summary>
	private const float TEN_STREAK_DISCOUNT = 0.9f;

	private List<LuckyDraw> drawList;

	/// <summary>
	/// Records keyed by draw type. LuckyDrawUpdater copies new server values into entries that
	/// already exist.
	/// </summary>
	private Dictionary<string, proto_structs.LuckDrawRecord> record_dict = new Dictionary<string, proto_structs.LuckDrawRecord>();

	public override void DoInit()
	{
		App.SocketMgr.AddListener(common.ResponseId.LUCKY_DRAW_RECORDS, new Action<object>(this.OnRpLuckyDrawRecords));
		App.SocketMgr.AddListener(common.ResponseId.LUCKY_DRAW_POND_LIST, new Action<object>(this.OnRpLuckyDrawPondInfoList));
	}

	public override void DoDestroy()
	{
		// Removal works with fresh delegate instances because delegate equality compares the
		// target and the method.
		App.SocketMgr.RmListener(common.ResponseId.LUCKY_DRAW_RECORDS, new Action<object>(this.OnRpLuckyDrawRecords));
		App.SocketMgr.RmListener(common.ResponseId.LUCKY_DRAW_POND_LIST, new Action<object>(this.OnRpLuckyDrawPondInfoList));
	}

	public List<LuckyDraw> GetDrawData()
	{
		// Built lazily on the first call. The predicate accepts every row, so all table rows
		// become draws.
		if (this.drawList == null)
		{
			List<GDSKit.lucky_draw> list = GDSKit.lucky_draw.Find((GDSKit.lucky_draw obj) => true);
			this.drawList = new List<LuckyDraw>();
			foreach (GDSKit.lucky_draw current in list)
			{
				LuckyDraw luckyDraw = new LuckyDraw();
				luckyDraw.drawName = current.luckydraw_type;
				luckyDraw.gds = current;
				this.drawList.Add(luckyDraw);
			}
		}
		// Runs on every call so each draw holds the record currently stored for its type.
		// GetRecord creates an empty record when one is missing.
		for (int i = 0; i < this.drawList.Count; i++)
		{
			LuckyDraw luckyDraw2 = this.drawList[i];
			luckyDraw2.record = this.GetRecord(luckyDraw2.drawName);
		}
		return this.drawList;
	}

	public bool IsCanFreeDraw()
	{
		List<LuckyDraw> drawData = this.GetDrawData();
		for (int i = 0; i < drawData.Count; i++)
		{
			LuckyDraw luckyDraw = drawData[i];
			luckyDraw.DecideIsFree();
			// The VIP draw type is excluded, compared case-insensitively, so only a free non-VIP
			// draw counts.
			if (luckyDraw.drawPriceType == proto_structs.LuckDrawPrice.PRICE_FREE && !luckyDraw.drawName.Equals(LuckyDraw.VipDrawType, StringComparison.CurrentCultureIgnoreCase))
			{
				return true;
			}
		}
		return false;
	}

	public bool CanDraw()
	{
		List<LuckyDraw> drawData = this.GetDrawData();
		for (int i = 0; i < drawData.Count; i++)
		{
			LuckyDraw luckyDraw = drawData[i];
			if (luckyDraw.IsOpen())
			{
				return true;
			}
		}
		return false;
	}

	public bool CheckDrawNeed()
	{
		List<LuckyDraw> drawData = this.GetDrawData();
		bool result = false;
		for (int i = 0; i < drawData.Count; i++)
		{
			LuckyDraw draw = drawData[i];
			if (this.CheckNeddCondition(draw))
			{
				result = true;
				break;
			}
		}
		return result;
	}

	private bool CheckNeddCondition(LuckyDraw draw)
	{
		// A gold cost is checked against the player's gold. Any other consume type is checked
		// against the count of the item named by consume_name.
		LuckyDraw.ConsumeType consumeType = (LuckyDraw.ConsumeType)draw.gds.luckydraw_consume.consume_type;
		if (consumeType == LuckyDraw.ConsumeType.GOLD)
		{
			ulong gold = App.ProxyMgr.PlayerProxy.player.gold;
			if (gold >= (ulong)((long)draw.gds.luckydraw_consume.consume_quantity))
			{
				return true;
			}
		}
		else
		{
			int itemCount = App.ProxyMgr.PlayerItemProxy.GetItemCount(draw.gds.luckydraw_consume.consume_name);
			if (itemCount >= draw.gds.luckydraw_consume.consume_quantity)
			{
				return true;
			}
		}
		return false;
	}

	public proto_structs.LuckDrawRecord GetRecord(string type)
	{
		proto_structs.LuckDrawRecord luckDrawRecord = null;
		// A missing type gets an empty record, which is stored, so repeated calls return the same
		// object.
		if (this.record_dict.TryGetValue(type, out luckDrawRecord))
		{
			return luckDrawRecord;
		}
		luckDrawRecord = new proto_structs.LuckDrawRecord();
		luckDrawRecord.type = type;
		this.record_dict.Add(type, luckDrawRecord);
		return luckDrawRecord;
	}

	public void Draw(string type, int times, proto_structs.LuckDrawPrice drawPriceType)
	{
		proto_structs.RqDrawLucky rqDrawLucky = RequestVO.Create<proto_structs.RqDrawLucky>();
		rqDrawLucky.type = type;
		rqDrawLucky.times = times;
		rqDrawLucky.ptype = drawPriceType;
		App.SocketMgr.SendProto(common.RequestId.H_DRAW_LUCKY, rqDrawLucky.rqData.seqNum, rqDrawLucky, true, null, null);
	}

	private void OnRpLuckyDrawRecords(object vo)
	{
		proto_structs.RpLuckDrawRecords rpLuckDrawRecords = vo as proto_structs.RpLuckDrawRecords;
		Dictionary<string, proto_structs.LuckDrawRecord> dictionary = new Dictionary<string, proto_structs.LuckDrawRecord>();
		// Each type may appear only once per reply, because Dictionary.Add throws on a repeated
		// key.
		foreach (proto_structs.LuckDrawRecord current in rpLuckDrawRecords.recs)
		{
			dictionary.Add(current.type, current);
		}
		GameUtils.UpdateDictionary<string, proto_structs.LuckDrawRecord>(dictionary, this.record_dict, new Action<proto_structs.LuckDrawRecord, proto_structs.LuckDrawRecord>(this.LuckyDrawUpdater));
		App.EventMgr.Post(EventId.LuckyDrawRecordUpdated, null);
	}

	private void LuckyDrawUpdater(proto_structs.LuckDrawRecord orig, proto_structs.LuckDrawRecord info)
	{
		// Only the counters, the last draw time and next are copied. The record object stays the
		// one already held, so draws that reference it see the new values.
		Utils.Assert(orig.type == info.type, string.Empty);
		orig.dayDrawTimes = info.dayDrawTimes;
		orig.drawTimes = info.drawTimes;
		orig.lastDrawAt = info.lastDrawAt;
		orig.next = info.next;
	}

	private void OnRpLuckyDrawPondInfoList(object vo)
	{
		proto_structs.RpLuckyDrawPondInfoList info = vo as proto_structs.RpLuckyDrawPondInfoList;
		App.EventMgr.Post(EventId.LuckyDrawResultArrived, info);
	}

	/// <summary>
	/// Returns the total gold for the given number of draws, rounded up after the ten-draw
	/// discount. For example, 100 gold times 10 draws is 1000, and 1000 times 0.9 is 900. With 15
	/// gold times 11 draws, 165 times 0.9 is 148.5, which rounds up to 149. Below ten draws, no
	/// discount applies.
	/// </summary>
	public int GetRealGoldCost(int goldSingle, int times)
	{
		int num = goldSingle * times;
		if (times >= 10)
		{
			num = Mathf.CeilToInt((float)num * 0.9f);
		}
		return num;
	}
}
