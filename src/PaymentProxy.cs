/*
 * Keeps the server's payment status for the current player and answers questions from it:
 * gold-mine (monthly card) validity, claimable rewards, first-recharge state and the
 * continuous-recharge activity. Socket handlers replace the cached status or quest data and post
 * events so the UI can refresh. BuyCommodity picks a purchase route from the platform SDK flags;
 * on lock-capable platforms it also creates a per-product PaymentStateMachine. PurchaseFinish,
 * PurchaseCancelOrFail, the recharge result and each HeartBeat later drive that machine. Product
 * names, prices and gold amounts come from the GDS payment table and DI18n keys of the form
 * "payment.<id>.name".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

//------------------------------------------------------------
// PaymentProxy is meant to store payment related info and configurations and
// also handle network callbacks.
// A payment's request-IAP-send_receipt-redeem flow will be encapsulated in
// a PaymentStateMachine.
//------------------------------------------------------------
public class PaymentProxy : Proxy, EventKit.IEventListener {
	// hour of the day at which the first pay notice refreshes.
	public const int FirstPayNoticeRefreshHour = 4;
	/// <summary>
	/// Null until the first PAYMENT_STATUS reply arrives; each reply replaces it whole, so every
	/// reader below checks for null first.
	/// </summary>
	proto_structs.RpPaymentStatus _paymentStatus;
	private const string FirstPayNoticeTimeKey = "FirstRechargePopTime";

	/// <summary>
	/// Latest continuous-recharge quest payload; it stays null until the server sends one, and
	/// GetContinuousChargeInfo reads it.
	/// </summary>
	proto_structs.RpContinuousRechargeQuest mContinuousRechargeQuestDat;
	/// <summary>
	/// Server time at which the quest payload above was last received.
	/// </summary>
	ulong mLastContinuousRechargeTime;

	public const int MonthCardDays = 30; //月卡持续 30 天
	/// <summary>
	/// Re-reads and parses the GDS parameter on each access; int.Parse throws if the stored value
	/// is not an integer.
	/// </summary>
	public static int MonthCardGetEveryDay {
		get{
			return int.Parse ( GDSKit.parameter.GetInstance ("goldmine_gold_per_day").parameter_value);
		}
	}


	public proto_structs.RpPaymentStatus PaymentStatus {
		get { return _paymentStatus; }
	}

	// Proxy startup code
	public override void DoInit() {
		// Socket listeners are added before anything else so replies that arrive during startup
		// still reach this proxy.
		RegisterNetworkHandlers();
		App.EventMgr.Register(EventId.HeartBeat, this);

		SetupProductList();
	}

	public override void DoDestroy() {
		UnRegisterNetworkHandlers();
		App.EventMgr.Remove(EventId.HeartBeat, this);
	}

	#region IEventListener implementation

	/// <summary>
	/// Each HeartBeat advances every active payment state machine and drops the ones that have
	/// become invalid.
	/// </summary>
	public void OnEvent(EventId eventId, object param)
	{
		switch (eventId) {
		case EventId.HeartBeat:
			UpdateLockState();
			break;
		}
	}

	#endregion

	public void RegisterNetworkHandlers() {
		// Each AddListener here has a matching RmListener in UnRegisterNetworkHandlers, which
		// DoDestroy calls.
		App.SocketMgr.AddListener(common.ResponseId.PAYMENT_STATUS, OnRpPaymentStatus);
		App.SocketMgr.AddListener(common.ResponseId.RECHARGE_COMPLETED, OnRpRechargeResult);

		App.SocketMgr.AddListener(common.ResponseId.CONTINUOUS_RECHARGE_QUEST, OnRpContinuousRechargeQuest);

	}

	public void UnRegisterNetworkHandlers() {
		App.SocketMgr.RmListener(common.ResponseId.PAYMENT_STATUS, OnRpPaymentStatus);
		App.SocketMgr.RmListener(common.ResponseId.RECHARGE_COMPLETED, OnRpRechargeResult);

		App.SocketMgr.RmListener(common.ResponseId.CONTINUOUS_RECHARGE_QUEST, OnRpContinuousRechargeQuest);
	}

	public void OnGDSInitFinish() {
		// The state machine parameters are set up before the payment table is scanned.
		PaymentStateMachine.InitParam ();

		StringBuilder strBu = new StringBuilder ();

		// for name
		System.Collections.Generic.Dictionary<string, string> exitsNames = new System.Collections.Generic.Dictionary<string, string> ();
		GDSKit.payment.Find(
			(GDSKit.payment obj)=>
			{
				// Only payment types 1 and 2 are checked; the lambda returns false for every entry
				// and does its work through side effects.
				if (obj.payment_type != 1 && obj.payment_type != 2) { //战令， 月卡
					return false;
				}

				string tname;
				// Each checked product needs its own DI18n name. A missing name or a name shared
				// with an earlier product adds a line to strBu, and the first id seen keeps the
				// name in exitsNames.
				if (!TryGetCommodityName (obj.internal_id, out tname)) {
					strBu.Append ("name not exist: " + obj.internal_id + "\n");
				} else {
					if (exitsNames.ContainsKey (tname)) {
						strBu.Append ("repeat name: " + obj.internal_id + " and  " + exitsNames [tname] + " -> " + tname + "\n");
					} else {
						exitsNames.Add (tname, obj.internal_id);
					}
				}

				return false;
			}
		);
	}

	#region product list
	List<ProductInfo> products = new List<ProductInfo> ();
	public List<ProductInfo> Products {
		get { return products; }
	}

	/// <summary>
	/// Clears the list and rebuilds it. With the GetProductListFromSDK flag set, the SDK list is
	/// read into a dictionary keyed by ProductId. Otherwise one ProductInfo is added for each GDS
	/// payment entry.
	/// </summary>
	public void SetupProductList() { // seems to be unnecessary, but reserved for the future
		products.Clear();

		if ((PlatformManager.Instance.PlatformSDK.GetFlag () & GamePlatform.PlatformFlag.GetProductListFromSDK) > 0 ) {
			List<GamePlatform.PlatformProductInfo> sdkList = PlatformManager.Instance.PlatformSDK.GetProductList ();
			Dictionary<string, GamePlatform.PlatformProductInfo> sdkDic = new Dictionary<string, GamePlatform.PlatformProductInfo>();
			foreach (var sdkPro in sdkList) {
				// Dictionary.Add throws if the SDK reports the same ProductId twice.
				sdkDic.Add(sdkPro.ProductId, sdkPro);
			}

		}else{
			GDSKit.payment.Find(
				(GDSKit.payment gds) => {
					ProductInfo aProduct = new ProductInfo();
					aProduct.gds = gds;
					products.Add(aProduct);
					return false;
				}
			);

		}
	}
	#endregion


	void OnRpPaymentStatus(System.Object rp) {
		proto_structs.RpPaymentStatus _rp = rp as proto_structs.RpPaymentStatus;
		// Stores the reply as the new status; a reply of another type becomes null through the
		// "as" cast.
		_paymentStatus = _rp;
		App.EventMgr.Post (EventId.PaymentStatusUpdate, null);
	}

	/// <summary>
	/// Shows a toast on success or a confirmation dialog on failure, both naming the product, then
	/// tells that product's state machine, if any, that the server has answered.
	/// </summary>
	void OnRpRechargeResult(System.Object rp) {
		proto_structs.RpRechargeCompleted rp_recharge_complete = rp as proto_structs.RpRechargeCompleted;
		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict.Add("payment_name", GetCommodityName(rp_recharge_complete.itemId));

		if(rp_recharge_complete.rechargeOK)
		{
			string tips = DI18n.T("toaster.charge_successfully", dict);
			App.GUIMgr.ShowTextToaster(tips, -1, false);
		}
		else
		{
			string ss = DI18n.T("errors.charge_fail", dict);
			App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, ss, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
		}

		PaymentStateMachine pp = GetProductState (rp_recharge_complete.itemId);
		if (pp != null) {
			pp.ServerResult ();
		}
	}

	#region network calls
	/// <summary>
	/// Sends the claim with the given gold-mine id; the reply goes to the optional success
	/// callback.
	/// </summary>
	public void ClaimGoldmine(string id, SocketMgr.SuccessCallback sc = null) {
		proto_structs.RqClaimeGoldMine req = RequestVO.Create<proto_structs.RqClaimeGoldMine>();
		req.id = id;
		App.SocketMgr.SendProto(common.RequestId.H_PUT_CLAIME_GOLDMINE, req.rqData.seqNum, req, true, sc, null);
	}

	public void ClaimFirstRechargeGift(string id, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fail = null) {
		proto_structs.RqData req = RequestVO.CreateEmpty ();
		App.SocketMgr.SendProto(common.RequestId.H_PUT_CLAIME_FIRST_RECHARGE_GIFT, req.seqNum, req, true, sc, fail);
	}

	/// <summary>
	/// Asks the server for a fake payment of the product id; BuyCommodity uses this when no known
	/// SDK route applies.
	/// </summary>
	public void DebugBuyProduct(string id, int amount) {
		proto_structs.RqFakePayment req = RequestVO.Create<proto_structs.RqFakePayment>();
		req.id = id;
		App.SocketMgr.SendProto(common.RequestId.H_PUT_FAKE_PAYMENT, req.rqData.seqNum, req, true, null, null);
	}
	/// <summary>
	/// With no record the mine can be bought. Otherwise it can be bought only when 30 or fewer
	/// claim days remain, so 31 remaining days gives false.
	/// </summary>
	public bool CanBuyGoldmine(string id) {
		var info = GetGoldmine (id);
		if (info == null) {
			return true;
		} else {
			return GetGoldmineRemainTimes (info) <= (ulong)MonthCardDays;
		}
	}

	/// <summary>
	/// The mine lasts lastDays whole days from buyAt. Example: lastDays 30 gives an end of buyAt +
	/// 2,592,000 s, and the mine counts as expired once that end is at or before the day-boundary
	/// time from GetNewDayTime.
	/// </summary>
	private static bool HasGoldmineExpired(proto_structs.PaymentGoldMineRec goldmineInfo) {
		ulong nt = App.ProxyMgr.ApplicationProxy.GetNewDayTime (FirstPayNoticeRefreshHour);
		ulong endTime = (ulong)goldmineInfo.buyAt + (ulong)goldmineInfo.lastDays * 24 * 60 * 60;
		if (endTime <= nt) { //过期
			return true;
		}

		return false;
	}

	/// <summary>
	/// Counts how many claims are still left. Example with D = 86400 s and end = nt + 2.5D: the end
	/// is cut to nt + 2D, now is nt − D, and (3D)/D = 3. If claimAt is after now, meaning already
	/// claimed this cycle, the result is 2.
	/// </summary>
	public static ulong GetGoldmineRemainTimes(proto_structs.PaymentGoldMineRec goldmineInfo) {
		if (HasGoldmineExpired (goldmineInfo)) {
			return 0;
		}

		ulong nt = App.ProxyMgr.ApplicationProxy.GetNewDayTime (FirstPayNoticeRefreshHour);
		ulong endTime = (ulong)goldmineInfo.buyAt + (ulong)goldmineInfo.lastDays * 24 * 60 * 60;
		Utils.Assert (endTime > nt, "Goldmine expired");
		// Drops the part day from the time left, so only whole days after nt count.
		endTime = (endTime - nt) / (24 * 60 * 60) * (24 * 60 * 60) + nt; // 取出整天

		ulong now = App.ProxyMgr.ApplicationProxy.GetNewDayTime (FirstPayNoticeRefreshHour) - 24 * 60 * 60; //刷新时间为 0.00 - 4:00 分. 换成 -4:00 - 0:00

		ulong remainder = (endTime - now) / (24 * 60 * 60);
		// An expired mine returns 0 earlier, so remainder is at least 1 here and the subtraction
		// cannot wrap the ulong.
		return ((ulong)goldmineInfo.claimAt <= now) ? remainder : remainder - 1;
	}

	/// <summary>
	/// Claimable when the mine is still valid and the day-boundary time is more than 24 hours past
	/// the last claim.
	/// </summary>
	public static bool CanClaimGoldmine(proto_structs.PaymentGoldMineRec goldmineInfo) {
		if (HasGoldmineExpired (goldmineInfo)) {
			return false;
		}

		return App.ProxyMgr.ApplicationProxy.GetNewDayTime (FirstPayNoticeRefreshHour) > (ulong)goldmineInfo.claimAt + (ulong)(24*60*60);
	}
	#endregion

	/// <summary>
	/// Linear search by id through the cached gold-mine list; null when there is no status yet or
	/// no match.
	/// </summary>
	public proto_structs.PaymentGoldMineRec GetGoldmine(string id) {
		if (_paymentStatus == null) {
			return null;
		}
		for (int i = 0; i < _paymentStatus.goldMineList.Count; ++i) {
			if (_paymentStatus.goldMineList[i].id == id) {
				return _paymentStatus.goldMineList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// True only when a status exists, its list is not empty and at least one mine has not expired.
	/// </summary>
	public bool HavePayMent() {
		bool allExpire = true;
		if (this.PaymentStatus != null) {
			for (int i = 0; i < this.PaymentStatus.goldMineList.Count; ++i) {
				var goldmineInfo = this.PaymentStatus.goldMineList[i];
				if (!HasGoldmineExpired (goldmineInfo)) {
					allExpire = false;
					break;
				}
			}
		}
		return this.PaymentStatus != null && this.PaymentStatus.goldMineList.Count > 0 && !allExpire;
	}

	/// <summary>
	/// Checks only ids that have a GDS payment entry (see GetAllPaymnetIds) and stops at the first
	/// mine that can be claimed.
	/// </summary>
	public bool CanGetPayMentReward() {
		bool can = false;
		List<string> paymentIds = App.ProxyMgr.PaymentProxy.GetAllPaymnetIds();
		for (int i = 0; i < paymentIds.Count; ++i) {
			string id = paymentIds[i];
			var goldmineRec = App.ProxyMgr.PaymentProxy.GetGoldmine(id);
			if (goldmineRec != null && CanClaimGoldmine(goldmineRec)) {
				can = true;
				break;
			}
		}
		return can;
	}
	/// <summary>
	/// Closed payments and a missing status both report CLAIMED, which keeps the first-pay notice
	/// from popping up.
	/// </summary>
	public proto_structs.FirstRechargeStatusType GetFirstChargeState() {
		if (AppEnv.ClosePayment == true) {
			return proto_structs.FirstRechargeStatusType.CLAIMED;
		}

		if (_paymentStatus != null) {
			return _paymentStatus.frStatus;
		}
		return proto_structs.FirstRechargeStatusType.CLAIMED;
	}

	// first pay notice
	public bool NeedPopupFirstPayNotice() {
		// The notice never shows while AppEnv.IsFTE is set.
		if (AppEnv.IsFTE) {
			return false;
		}

		proto_structs.FirstRechargeStatusType firstRechargeStatusType = GetFirstChargeState ();
		if (firstRechargeStatusType != proto_structs.FirstRechargeStatusType.CLAIMED) {
			//若过了刷新时间（4.00）则刷新
			string timeKey = GetFirstPayPrefKey();

			string valueStr = PlayerPrefs.GetString(timeKey);
			ulong cycleTime = 0;
			// No stored time leaves cycleTime at 0, so the notice shows.
			if (valueStr != string.Empty) {
				cycleTime = ulong.Parse (valueStr);
			}

			System.DateTime cdt = TimeFormatter.TimeToDateTime (App.ProxyMgr.ApplicationProxy.CurrentServerTime);
			// t is the seconds since midnight in the converted server time, so the next line gives
			// that day's 04:00.
			int t = cdt.Hour * 60 * 60 + cdt.Minute * 60 + cdt.Second;

			double newDayTime = (double)App.ProxyMgr.ApplicationProxy.CurrentServerTime  - t + FirstPayNoticeRefreshHour * 60 *60;
			double lastNewDayTime = newDayTime - 24 * 60 * 60;

			// Example: at 02:00 that 04:00 is still ahead, so the boundary moves to the previous
			// day's 04:00, 22 hours earlier. The notice shows when the last saved pop time is
			// before this boundary.
			if(App.ProxyMgr.ApplicationProxy.CurrentServerTime < newDayTime)
			{
				newDayTime = lastNewDayTime;
			}
			return cycleTime < newDayTime ;
		}

		return false;
	}

	// 每个角色每天只会弹出一次。
	string GetFirstPayPrefKey() {
		uint realmId = App.ProxyMgr.ApplicationProxy.user.currentRealmId;
		string mobileId = App.ProxyMgr.ApplicationProxy.mobileId;
		string playerId = App.ProxyMgr.PlayerProxy.playerId;
		// Joins the constant, realm id, mobile id and player id with ';', so each player on each
		// device and realm keeps a separate timestamp.
		string timeKey = FirstPayNoticeTimeKey + ";" + realmId + ";" + mobileId + ";" + playerId ;
		return timeKey;
	}

	public void SaveFirstPayPopTime(){
		string timeKey = GetFirstPayPrefKey ();

		// Stores the current server time; NeedPopupFirstPayNotice compares it with the latest
		// 04:00 boundary.
		PlayerPrefs.SetString (timeKey, App.ProxyMgr.ApplicationProxy.CurrentServerTime.ToString ());
	}

	private void OnRpContinuousRechargeQuest(object data) {
		// A direct cast, so a payload of another type throws here.
		mContinuousRechargeQuestDat = (proto_structs.RpContinuousRechargeQuest)data;
		mLastContinuousRechargeTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		App.EventMgr.Post (EventId.ActivityContinuousChargeUpdate, null);
	}

	/// <summary>
	/// Returns the first quest whose day matches, or null.
	/// </summary>
	proto_structs.ContinuousRechargeQuest FindContinuousRechargeDatByDay(proto_structs.RpContinuousRechargeQuest quest_dat, int day) {
		var listCount = quest_dat.quests.Count;
		for (int i = 0; i < listCount; i++) {
			proto_structs.ContinuousRechargeQuest dat = quest_dat.quests[i];
			if (dat.day == day) {
				return dat;
			}
		}
		return null;
	}

	/// <summary>
	/// Sends the day to claim; the reply goes to the optional success callback.
	/// </summary>
	public void AskClaimContinuousReward(int day, SocketMgr.SuccessCallback sc = null ) {
		var req = RequestVO.Create<proto_structs.RqClaimContinuousQuest>();
		req.day = day;
		App.SocketMgr.SendProto(common.RequestId.H_POST_CLAIM_CONTINUOUS_RECHARGE_QUEST, req.rqData.seqNum, req, true, sc, null);
	}




	/// <summary>
	/// A string-keyed query that returns boxed values the caller must cast: bool, int, string, an
	/// array or null. Unknown keys, and claim states not matched below, end at the final null.
	/// </summary>
	public object GetContinuousChargeInfo(string data_type, object param = null) {
		if (data_type == "IsValid") {
			if (mContinuousRechargeQuestDat == null) {
				return false;
			}

			// Valid only while the server time lies from startAt to closeAt, both ends included.
			if ((double)App.ProxyMgr.ApplicationProxy.CurrentServerTime < (double)mContinuousRechargeQuestDat.startAt) {
				return false;
			}

			if ((double)App.ProxyMgr.ApplicationProxy.CurrentServerTime > (double)mContinuousRechargeQuestDat.closeAt) {
				return false;
			}

			return true;
		} else if (data_type == "StartAt") {
			return (mContinuousRechargeQuestDat != null) ? mContinuousRechargeQuestDat.startAt : 0;
		} else if (data_type == "ActivityTotalDay") {
			// The quest list holds one entry more than the activity's day count.
			return mContinuousRechargeQuestDat.quests.Count - 1; //活动有效期内的天数
		} else if (data_type == "ActivityToday") {
			return mContinuousRechargeQuestDat.date; //第几天
		} else if (data_type == "NeedChargeCoinByDay") {
			var day = (int)param;
			var quest = FindContinuousRechargeDatByDay(mContinuousRechargeQuestDat, day);
			return quest.needGold;
		} else if (data_type == "ChargedCoinToday") {
			return mContinuousRechargeQuestDat.todayRecharge;
		} else if (data_type == "GetRewardListByDay_DropVO") {
			var day = (int)param;
			var quest = FindContinuousRechargeDatByDay(mContinuousRechargeQuestDat, day);
			var dropList = new List<DropItemVO>();
			for(int i = 0; i < quest.rewards.Count; i++)
			{
				DropItemVO dropVo = DropItemVO.CreatDropItemVO(quest.rewards[i], DropItemVO.DropStyle.CountBelowIcon);
				dropList.Add(dropVo);
			}
			return dropList.ToArray();

		} else if (data_type == "GetRewardListByDay") {
			var day = (int)param;
			var quest = FindContinuousRechargeDatByDay(mContinuousRechargeQuestDat, day);
			var rewardArr = quest.rewards.ToArray();
			return rewardArr;
		} else if (data_type == "GetClaimStateByDay") {
			var day = (int)param;
			// The current activity day, compared below with the requested day.
			var todayServerTime = (int)GetContinuousChargeInfo("ActivityToday");//第几天
			var quest = FindContinuousRechargeDatByDay(mContinuousRechargeQuestDat, day);
			if (quest == null) {
				return "Closed";
			}
			var status = quest.status;
			if (status == proto_structs.ContinuousRechargeQuestStatus.CONTINUOUS_RECHARGE_STATUS_CLAIMED) {
				return "Claimed";
			} else if (status == proto_structs.ContinuousRechargeQuestStatus.CONTINUOUS_RECHARGE_STATUS_COMPLTED) {
				return "CanClaim";
			} else if (status == proto_structs.ContinuousRechargeQuestStatus.CONTINUOUS_RECHARGE_STATUS_UNFINISHED) {
				// For an unfinished quest, today's day needs a recharge, earlier days are closed
				// and later days are waiting.
				if (day == todayServerTime) {
					return "NeedCharge";
				} else if (todayServerTime > day) {
					return "Closed";
				} else {
					return "Wait";
				}
			}
		} else if (data_type == "CanClaimRewardNow") {
			// The day-0 entry is checked together with today's entry; either one being claimable
			// is enough.
			var state1 = (string)GetContinuousChargeInfo("GetClaimStateByDay", 0);
			var todayServerTime = (int)GetContinuousChargeInfo("ActivityToday");
			var state2 = (string)GetContinuousChargeInfo("GetClaimStateByDay", todayServerTime);
			return ((state1 == "CanClaim") || (state2 == "CanClaim"));
		} else if (data_type == "CountDownText") {
			double current_time = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
			double close_time = mContinuousRechargeQuestDat.closeAt;
			// Time left is clamped at 0 once closeAt has passed.
			int remain_seconds = Mathf.Max((int)(close_time - current_time), 0);
			// Formats the remaining seconds using TimeFormatter.FormatH2M2S2Trim with the argument
			// 2.
			var result = TimeFormatter.FormatH2M2S2Trim(remain_seconds, 2);
			return result;
		} else if (data_type == "RemainingTime") {
			double current_time = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
			double close_time = mContinuousRechargeQuestDat.closeAt;
			int remain_seconds = Mathf.Max((int)(close_time - current_time), 0);
			return remain_seconds;
		} else if (data_type == "ContinuousChargedDays") {
			int continueDay = mContinuousRechargeQuestDat.continueDay;
			int additionNeedDay = mContinuousRechargeQuestDat.additionNeedDay;

			// Capped at additionNeedDay. Example: continueDay 5 and additionNeedDay 3 gives 3.
			return (continueDay > additionNeedDay) ? additionNeedDay : continueDay;
		} else if (data_type == "ContinuousChargeTotalDayForSpecialReward") {
			return mContinuousRechargeQuestDat.additionNeedDay; //-1表示不能领取加成
		} else if (data_type == "SpecialRewardClaimState") {
			// The special reward's state comes from the quest entry whose day is 0.
			var quest = FindContinuousRechargeDatByDay(mContinuousRechargeQuestDat, 0);
			var state = quest.status;

			if (state == proto_structs.ContinuousRechargeQuestStatus.CONTINUOUS_RECHARGE_STATUS_CLAIMED) {
				return "Claimed";
			} else if (state == proto_structs.ContinuousRechargeQuestStatus.CONTINUOUS_RECHARGE_STATUS_COMPLTED) {
				return "CanClaim";
			} else if (state == proto_structs.ContinuousRechargeQuestStatus.CONTINUOUS_RECHARGE_STATUS_UNFINISHED) {
				return "CantClaim";
			}
		}
		return null;
	}

	/// <summary>
	/// Gold-mine ids from the cached status that also have a GDS payment entry, in list order.
	/// </summary>
	public List<string> GetAllPaymnetIds () {
		List<string> ids = new List<string> ();
		if (_paymentStatus != null) {
			for (int i = 0; i < _paymentStatus.goldMineList.Count; ++i) {
				string paymentId = _paymentStatus.goldMineList [i].id;
				if (GDSKit.payment.HasInstance (paymentId)) {
					ids.Add (paymentId);
				}
			}
		}
		return ids;
	}

	/// <summary>
	/// Linear search of rechargeList by id; a null result means no recharge record for that
	/// product.
	/// </summary>
	public proto_structs.PaymentRechargeRec GetRecharge(string id) {
		if (_paymentStatus == null) {
			return null;
		}
		for (int i = 0; i < _paymentStatus.rechargeList.Count; ++i) {
			if (_paymentStatus.rechargeList[i].id == id) {
				return _paymentStatus.rechargeList[i];
			}
		}
		return null;
	}

	#region payment lock

	/// <summary>
	/// A product with no state machine is never locked.
	/// </summary>
	public bool HasLocked(string productId){
		PaymentStateMachine aLock = GetProductState (productId);

		if (aLock == null) {
			return false;
		} else {
			return aLock.IsLocked ();
		}
	}

	PaymentStateMachine GetProductState(string productId){
		PaymentStateMachine aLock = null;

		productStateDic.TryGetValue (productId, out aLock);

		return aLock;
	}

	/// <summary>
	/// Reuses an existing machine after Reset and asserts it is not locked; otherwise creates one
	/// and adds it, so each product has at most one entry.
	/// </summary>
	PaymentStateMachine CreateProductState(string productId){
		PaymentStateMachine aLock = GetProductState (productId);

		if (aLock != null) {
			Utils.Assert (!aLock.IsLocked (), ("Buy new " + productId + " when locked"));
			aLock.Reset ();
		} else {
			aLock = new PaymentStateMachine (productId);
			productStateDic.Add (productId, aLock);
		}

		return aLock;
	}

	// Payment

	Dictionary<string, PaymentStateMachine> productStateDic = new Dictionary<string, PaymentStateMachine> ();

	/// <summary>
	/// True when the SDK flags include HasPurchaseLock; all lock handling below is skipped
	/// otherwise.
	/// </summary>
	bool HasPurchaseLock() {
		return (PlatformManager.Instance.PlatformSDK.GetFlag () & GamePlatform.PlatformFlag.HasPurchaseLock) > 0 ? true : false;
	}

	/// <summary>
	/// The SDK reports its own product id, so the product is matched on productItem.ProductId when
	/// set and on the GDS id otherwise. The state machine is then found by the GDS internal id.
	/// </summary>
	public void PurchaseFinish(string productId){
		if (!HasPurchaseLock ()) {
			return;
		}

		ProductInfo prod = products.Find ((p) => {
			if(p.productItem != null) {
				return p.productItem.ProductId == productId;
			}else{
				return p.gds.internal_id == productId;
			}
		});
		Utils.AssertNotNull(prod);
		PaymentStateMachine aLock = GetProductState (prod.gds.internal_id);
		if (aLock != null) {
			aLock.PayFinish ();
		}
	}

	/// <summary>
	/// Same lookup as PurchaseFinish, but it moves the machine to its cancelled-or-failed path.
	/// </summary>
	public void PurchaseCancelOrFail(string productId){
		if (!HasPurchaseLock ()) {
			return;
		}
		ProductInfo prod = products.Find ((p) => {
			if(p.productItem != null) {
				return p.productItem.ProductId == productId;
			}else{
				return p.gds.internal_id == productId;
			}
		});
		Utils.AssertNotNull(prod);
		PaymentStateMachine aLock = GetProductState (prod.gds.internal_id);
		if (aLock != null) {
			aLock.PayCancelOrFail ();
		}
	}

	/// <summary>
	/// Removals wait until enumeration ends, because changing a Dictionary while enumerating it
	/// throws InvalidOperationException.
	/// </summary>
	public void UpdateLockState () {
		HashSet<string> nullKeyList = new HashSet<string> ();

		var itor = productStateDic.GetEnumerator ();
		while ( itor.MoveNext () ) {
			var kv = itor.Current;
			PaymentStateMachine aLock = kv.Value;

			aLock.Update ();

			if (aLock.IsInvalid ()) {
				nullKeyList.Add (kv.Key);
			}
		}

		HashSet<string>.Enumerator keyItor = nullKeyList.GetEnumerator ();
		while (keyItor.MoveNext ()) {
			productStateDic.Remove (keyItor.Current);
		}
	}

	#endregion

	#region static methods
	public static string GetCommodityName(string productId) {
		string name;
		// On a failed lookup the name is whatever DI18n.Lookup leaves in the out value.
		TryGetCommodityName(productId, out name);
		return name;
	}

	public static bool TryGetCommodityName(string productId, out string name) {
		return DI18n.Lookup("payment." + productId + ".name", out name);
	}

	/// <summary>
	/// Price is in hundredths: 1234 becomes "12.34".
	/// </summary>
	public static string GetCommodityPrice(int price) {
		return (price / 100.0f).ToString("F2");

	}

	/// <summary>
	/// Base gold plus extra gold, plus the first-buy bonus when there is no recharge record, plus
	/// for a month card 30 times the daily gold. Example: 600 + 60 + 600 on a first buy gives 1260.
	/// </summary>
	public int GetCommondityTotalGold(string productId) {
		GDSKit.payment gds = GDSKit.payment.GetInstance(productId);
		int totalGold = gds.gold + gds.extra_gold;
		proto_structs.PaymentRechargeRec recIF = GetRecharge(productId);
		if (recIF == null) {
			totalGold += gds.firstbuy_extra_gold;
		}
		if (gds.payment_type == 2) { // month card
			totalGold += MonthCardDays * MonthCardGetEveryDay;
		}
		return totalGold;
	}
	/// <summary>
	/// Empty for products other than month cards; for a month card it joins two localized lines,
	/// one with its gold and one with its daily gold.
	/// </summary>
	public static string GetCommondityDesc(string productId) {
		GDSKit.payment gds = GDSKit.payment.GetInstance(productId);
		string desc = string.Empty;
		if (gds.payment_type == 2) { // month card

			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("month_card_gold", gds.gold);
			desc = DI18n.T("monthly_card.bonus_description", dict);

			dict = new Dictionary<string, object>();
			dict.Add("month_card_daily_gold", MonthCardGetEveryDay);
			desc += DI18n.T("monthly_card.bonus_desp_extra", dict);
		}

		return desc;
	}
	#endregion
	public void BuyCommodity(string commodityId) {
		#region payment lock
		// The state machine is created and put into the requesting state before the SDK is called,
		// so later callbacks can find it.
		if (HasPurchaseLock()) {
			PaymentStateMachine aLock = CreateProductState(commodityId);
			aLock.RequestPay();
		}
		#endregion

		proto_structs.RpPlayer player = App.ProxyMgr.PlayerProxy.player;
		// SDK-listed products are bought with the SDK's product id. The other SDK branches pass
		// GDS data such as name, price and total gold. Without a known SDK, a fake payment request
		// is sent.
		if ((PlatformManager.Instance.PlatformSDK.GetFlag () & GamePlatform.PlatformFlag.GetProductListFromSDK) > 0 ) {
			ProductInfo prod = products.Find ((p) => {
				return p.gds.internal_id == commodityId;
			});
			Utils.AssertNotNull(prod);
			PlatformManager.Instance.PlatformSDK.Purchase ((int)player.realmId, player.id, prod.productItem.ProductId);
		} else if (PlatformManager.Instance.IsHjSdk) {
			GDSKit.payment paymentIF = GDSKit.payment.GetInstance(commodityId);
			PlatformManager.Instance.PlatformSDK.Purchase ((int)player.realmId, player.id, player.level, player.name,
				                                         paymentIF.internal_id, GetCommodityName(paymentIF.internal_id), (float)paymentIF.price_rmb);
		} else if (PlatformManager.Instance.IsGALDEVIOIosSdk || PlatformManager.Instance.IsGALDEVIOAndoridSDK) {
			string playerToken = string.Empty;
			GDSKit.payment paymentIF = GDSKit.payment.GetInstance(commodityId);
			PlatformManager.Instance.PlatformSDK.Purchase (playerToken,
				GetCommondityTotalGold(paymentIF.internal_id), 
				paymentIF.internal_id, GetCommodityName(paymentIF.internal_id),
				GetCommondityDesc(paymentIF.internal_id),
				(int)player.realmId, 
				AppEnv.realmNameDict[player.realmId],
				player.id, player.name, player.level,
				GetCommodityPrice(paymentIF.price_rmb), string.Empty); 
		} else {
			DebugBuyProduct(commodityId, 1);
		}
	}
}
