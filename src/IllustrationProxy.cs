/*
 * Tracks which generals the player has collected and which collections or collection bonuses the
 * player has already seen. The collected set is rebuilt by Seed from each
 * GENERAL_ILLUSTRATION_LIST response. Seen flags persist in a local key-value store per player id
 * and realm, which is opened lazily on the first check. A name counts as new until AbandonNewFlag
 * writes it, and bonus effect names share that store with general names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class IllustrationProxy : Proxy
{
	private const string DB_NAME = "illustration_flags";

	private SimpleKeyValueDBWrapper dbWrapper;

	private HashSet<string> collection = new HashSet<string>();


	public IllustrationProxy()
	{

	}

	/// <summary>
	/// Replaces the whole set. Duplicate names collapse into one entry.
	/// </summary>
	public void Seed(RpGeneralIllustrationList list) {
		collection.Clear();
		foreach (var generalIllustration in list.list) {
			collection.Add(generalIllustration.name);
		}
	}

	public override void DoInit() =>
		RegisterNetworkHandlers();

	public override void DoDestroy()
	{
		// Dropping the store makes the next IsNewCollection call reopen it for whichever player is
		// current at that time.
		dbWrapper = null;
		UnRegisterNetworkHandlers();
	}

	public bool IsInCollection(string generalName) =>
		collection.Contains(generalName);

	public bool IsNewCollection(string generalName)
	{
		if (dbWrapper == null) {
			var player = App.ProxyMgr.PlayerProxy;
			dbWrapper = SimpleKeyValueDBWrapper.CreateSpecific(DB_NAME, player.player.id, player.player.realmId.ToString());
		}

		var dbValue = string.Empty;
		// Only the presence of the key matters; the stored value is never read.
		if (dbWrapper.TryGet(generalName, out dbValue)) {
			return false;
		}

		return true;
	}

	public void AbandonNewFlag(string generalName)
	{
		Utils.Assert(IsNewCollection(generalName));
		dbWrapper.Add(generalName, generalName);
	}

	public bool IsNewBonusCollection(string effectName) {
		var gds = GDSKit.general_illustrations.GetInstance(effectName);

		if (gds != null) {
			// A need_general_quality of 0 becomes -1, which GetCollectionNumberByQuality treats as
			// any quality. Example: need quality 0 and count 5, with 6 generals collected, gives 6
			// >= 5. The bonus then stays new until it is flagged.
			var quality = gds.need_general_quality == 0 ? -1 : gds.need_general_quality;
			var number = GetCollectionNumberByQuality(quality);
			return IsNewCollection(effectName) && (number >= gds.need_general_count);
		}
		else {
			return false;
		}		
	}

	/// <summary>
	/// Flags every bonus that currently qualifies. Bonuses whose count is not yet met stay
	/// unflagged and can become new later.
	/// </summary>
	public void AbandonAllBonusFlag() {		
		var gdsList = GDSKit.general_illustrations.Find((obj) => { return true;});

		foreach (var gds in gdsList) {
			if (IsNewBonusCollection(gds.general_collection_effect_name)) {
				AbandonNewFlag (gds.general_collection_effect_name);
			}
		}
	}

	public bool IsHaveNewBonusCollection() {		
		var gdsList = GDSKit.general_illustrations.Find((obj) => { return true;});

		for (int i = 0; i < gdsList.Count; i++) {
			var gds = gdsList [i];
			if (IsNewBonusCollection(gds.general_collection_effect_name)) {
				return true;
			}
		}

		return false;
	}

	public int GetCollectionNumber(Predicate<GDSKit.general_stats> predicate)
	{
		// 計算數量
		var number = 0;

		foreach (var generalName in collection) {
			var generalGDS = GDSKit.general_stats.GetInstance(generalName);
			// Every collected general is expected to have general_type "1" in general_stats.
			Utils.Assert(generalGDS.general_type == "1");

			if (predicate(generalGDS)) {
				number++;
			}
		}

		return number;
	}

	public int GetCollectionNumberByQuality(int quality) {
		return GetCollectionNumber((obj) => {
			return quality < 0? true:obj.general_quality == quality;
		});
	}

	// 網路更新
	private void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(common.ResponseId.GENERAL_ILLUSTRATION_LIST, OnRqIllustration);
	}

	private void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener(common.ResponseId.GENERAL_ILLUSTRATION_LIST, OnRqIllustration);			
	}

	private void OnRqIllustration(System.Object rp)
	{
		var genIll = rp as RpGeneralIllustrationList;
		Seed(genIll);

		App.EventMgr.Post(EventId.GeneralIllustrationUpdated);
	}
}
