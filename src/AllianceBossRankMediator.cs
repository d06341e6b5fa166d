/*
 * Drives the alliance boss rank dialog. When the dialog opens, it reads a rank id, a boss id and a
 * starting tab from the ArrayList parameter, then sends the rank request. It also selects the tab
 * and fills the award list with table rows for that boss. The rank data itself arrives later
 * through the AllianceBossRankRecv listener added in OnRegister, which passes the response
 * straight to the view.
 */
using System;
using System.Collections.Generic;
using EventKit;

public class AllianceBossRankMediator : Mediator<AllianceBossRankDialog> {
	private string bossId = string.Empty;
	private string rankId = string.Empty;

	public override void OnRegister() {
		base.OnRegister ();
		AddListener (EventId.AllianceBossRankRecv, new EventKit.EventHandler (OnRecvRank));
	}

	public override void OnOpen(object param) {
		base.OnOpen (param);
		View.Init ();
		// The parameter must be an ArrayList of [rank id string, boss id string, toggle as int];
		// nothing checks it, so any other shape throws here.
		var paramsArray = param as System.Collections.ArrayList;
		rankId = (string)paramsArray [0];
		bossId = (string)paramsArray [1];
		var tgty = (AllianceBossRankDialog.ToggleType)(int)paramsArray [2];

		ReqRanData ();
		// Toggle values other than Rank or RankReward leave the view's tab unchanged.
		SwithTab (tgty);
		var awards = GetRankRewards (bossId); 
		View.SetAwardData (awards);
	}

	public override void OnOpened() {
		base.OnOpened ();
	}

	public override void OnBeforeRemove() {
		base.OnBeforeRemove ();
	}

	public override void OnRemove() {
		base.OnRemove ();
	}

	void ReqRanData() {
		// No callback is passed; the reply is handled by OnRecvRank through the event.
		App.ProxyMgr.AllianceBossProxy.ReqAllianceBossRank (rankId, null);
	}

	void OnRecvRank(object param) {
		var rankPm = param as proto_structs.RpBossSummonRank;
		View.SetRankData (rankPm);
	}

	void SwithTab(AllianceBossRankDialog.ToggleType tgty) {
		if (tgty == AllianceBossRankDialog.ToggleType.Rank) {
			View.tglRank.value = true;
			View.currTgl = AllianceBossRankDialog.ToggleType.Rank;
		}
		else if (tgty == AllianceBossRankDialog.ToggleType.RankReward) {
			View.tglRankAward.value = true;
			View.currTgl = AllianceBossRankDialog.ToggleType.RankReward;
		}
	}

	List<GDSKit.alliance_boss_rank_reward> GetRankRewards(string bossId) {
		// Keeps only rows whose reward_for_boss equals bossId.
		var data = GDSKit.alliance_boss_rank_reward.Find (
			g=>{
				if (g.reward_for_boss.Equals(bossId))
					return true;
				return false;
			}
		);

		// Sorts ascending by start_rank, so rows starting at 11, 1 and 4 end up ordered 1, 4, 11.
		data.Sort((x,y)=>{
			if(x.start_rank>y.start_rank)
				return 1;
			else if(x.start_rank==y.start_rank)
				return 0;
			else
				return -1;
			
		});

		return data;
	}
}
