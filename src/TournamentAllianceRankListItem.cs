/*
 * Fills one row of the tournament alliance leaderboard from a rank record and reports clicks on
 * it. The file also holds the mediator that, on open, requests either the total or the tier
 * alliance ranking and hands the reply to its dialog. Init stores the click callback. SetData
 * stores the record that OnSelfClick later passes to that callback. Clear drops both, so a click
 * after Clear does nothing.
 */
using UnityEngine;
using System;
using proto_structs;

public class TournamentAllianceRankListItem : MonoBehaviour
{
	public Action<TournamentAllianceRankInfo> hdlSelfClick;

	public UISprite sprRank;
	public UISprite sprRankBg;
	public UILabel lblRank;
	public UISprite sprCamp;
	public Transform trBannerRoot;
	public UILabel lblAllianceName;
	public UILabel lblScore;
	public AllianceBanner pfbBanner;

	AllianceBanner banner;
	TournamentAllianceRankInfo vo;

	public void SetData(TournamentAllianceRankInfo vo, bool isSpecial)
	{
		this.vo = vo;
		// A score of zero or below counts as unranked, so the row shows "N/A" and no medal
		// whatever its rank field holds.
		var isRanked = vo.score > 0;

		// The banner is created on the first SetData only and reused on later calls, so reusing a
		// row does not pile up banners under trBannerRoot.
		if (null == banner) {
			banner = GameObject.Instantiate(pfbBanner);
			Utils.AddChildAndReset(trBannerRoot.gameObject, banner.gameObject, true, true);
		}
		banner.SetFlagStr(vo.allianceFlag);

		// A ranked row at places 1 to 3 swaps the number label for a medal sprite. For example,
		// rank 2 with score 10 shows icon_2nd.
		if (isRanked && vo.rank <= 3) {
			Utils.SetActive(sprRank.gameObject, true);
			Utils.SetActive(sprRankBg.gameObject, true);
			Utils.SetActive(lblRank.gameObject, false);

			switch (vo.rank) {
			case 1:
				sprRank.spriteName = "icon_1st";
				break;
			case 2:
				sprRank.spriteName = "icon_2nd";
				break;
			case 3:
				sprRank.spriteName = "icon_3rd";
				break;
			}
		} else {
			Utils.SetActive(sprRank.gameObject, false);
			Utils.SetActive(sprRankBg.gameObject, false);
			Utils.SetActive(lblRank.gameObject, true);

			lblRank.text = isRanked ? vo.rank.ToString() : "N/A";
		}
		// The camp enum is cast to int and used as an index into CampIcon.
		sprCamp.spriteName = RankListProxy.CampIcon[(int)vo.allianceCamp];
		lblAllianceName.text = "[" + vo.allianceTag + "]" + vo.allianceName;
		lblScore.text = vo.score.ToString();

		// A highlighted row gives all three labels the same colour (250, 187, 47 out of 255).
		// Otherwise the rank is lighter and the name and score share a muted tone.
		if (isSpecial) {
			lblRank.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
			lblAllianceName.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
			lblScore.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
		} else {
			lblRank.color = new Color(1.0f / 255 * 255, 1.0f / 255 * 248, 1.0f / 255 * 202);
			lblAllianceName.color = new Color(1.0f / 255 * 196, 1.0f / 255 * 181, 1.0f / 255 * 150);
			lblScore.color = new Color(1.0f / 255 * 196, 1.0f / 255 * 181, 1.0f / 255 * 150);
		}
	}

	public void OnSelfClick()
	{
		if (null != hdlSelfClick) {
			// Passes the record from the most recent SetData.
			hdlSelfClick(vo);
		}
	}

	public void Init(System.Action<TournamentAllianceRankInfo> callback)
	{
		hdlSelfClick = callback;
	}

	public void Clear()
	{
		vo = null;
		hdlSelfClick = null;
	}
}

public class TournamentAllianceRankMediator : Mediator<TournamentAllianceRankDialog>
{
	public override void OnOpen(object param)
	{
		// The open parameter is a Tupple of a string id and a flag. When Item2 is true the total
		// ranking is requested, otherwise the tier ranking, and either reply goes to View.SetData.
		var ptp = param as Tupple<string, bool>;
		if (ptp.Item2) {
			App.ProxyMgr.TournamentProxy.RequestTournamentTotalRankAlliance(ptp.Item1, (obj) => {
				var rp = obj as RpTournamentAllianceRankList;	
				View.SetData(rp);
			});
		} else {
			App.ProxyMgr.TournamentProxy.RequestTournamentTierRankAlliance(ptp.Item1, (obj) => {
				var rp = obj as RpTournamentAllianceRankList;	
				View.SetData(rp);
			});
		}
	}
}
