/*
 * Fills one row of the tournament player leaderboard: rank or medal, player name, camp icon,
 * alliance name with its banner, and score. The file also holds the mediator that, on open,
 * requests either the total or the tier player ranking and hands the reply to its dialog. The
 * banner is built once per row and then shown or hidden depending on whether the player has an
 * alliance. Init sets the click callback, SetData stores the record that OnSelfClick passes to it,
 * and Clear drops both.
 */
using UnityEngine;
using System;
using proto_structs;

public class TournamentPlayerRankListItem : MonoBehaviour
{
	public Action<TournamentPlayerRankInfo> hdlSelfClick;

	public UISprite sprRank;
	public UISprite sprRankBg;
	public UILabel lblRank;
	public UILabel lblPlayerName;
	public UISprite sprCamp;
	public Transform trBannerRoot;
	public UILabel lblAllianceName;
	public UILabel lblScore;
	public AllianceBanner pfbBanner;

	AllianceBanner banner;
	TournamentPlayerRankInfo vo;

	/// <summary>
	/// isSpecial defaults to false, so callers that omit it get the normal colours.
	/// </summary>
	public void SetData(TournamentPlayerRankInfo vo, bool isSpecial = false)
	{
		this.vo = vo;
		// A score of zero or below counts as unranked and shows "N/A" as the rank.
		var isRanked = vo.score > 0;

		// The banner is instantiated on the first call only and kept for later calls, so it exists
		// before the alliance branch below shows or hides it.
		if (null == banner) {
			banner = GameObject.Instantiate(pfbBanner);
			Utils.AddChildAndReset(trBannerRoot.gameObject, banner.gameObject, true, true);
		}

		// Ranked places 1 to 3 show a medal sprite in place of the number. For example, rank 1
		// with score 40 shows icon_1st.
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
		lblPlayerName.text = vo.name;
		// Unlike the alliance row, the camp comes from the player's own campType, cast to int as
		// an index into CampIcon.
		sprCamp.spriteName = RankListProxy.CampIcon[(int)vo.campType];


		// A null or empty alliance name means the player has no alliance, so the row shows "N/A"
		// and hides the banner. The flag is only updated when the banner is visible.
		if (string.IsNullOrEmpty(vo.allianceName)) {
			lblAllianceName.text = "N/A";
			Utils.SetActive(banner.gameObject, false);
		} else {
			lblAllianceName.text = "[" + vo.allianceTag + "]" + vo.allianceName;
			Utils.SetActive(banner.gameObject, true);
			banner.SetFlagStr(vo.allianceFlag);
		}
		lblScore.text = vo.score.ToString();

		// Highlighted rows colour all four labels 250, 187, 47. Otherwise rank and name are light,
		// and alliance and score are muted.
		if (isSpecial) {
			lblRank.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
			lblPlayerName.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
			lblAllianceName.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
			lblScore.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
		} else {
			lblRank.color = new Color(1.0f / 255 * 255, 1.0f / 255 * 248, 1.0f / 255 * 202);
			lblPlayerName.color = new Color(1.0f / 255 * 255, 1.0f / 255 * 248, 1.0f / 255 * 202);
			lblAllianceName.color = new Color(1.0f / 255 * 196, 1.0f / 255 * 181, 1.0f / 255 * 150);
			lblScore.color = new Color(1.0f / 255 * 196, 1.0f / 255 * 181, 1.0f / 255 * 150);
		}
	}

	public void OnSelfClick()
	{
		if (null != hdlSelfClick) {
			hdlSelfClick(vo);
		}
	}

	public void Init(System.Action<TournamentPlayerRankInfo> callback)
	{
		hdlSelfClick = callback;
	}

	public void Clear()
	{
		vo = null;
		hdlSelfClick = null;
	}
}

public class TournamentPlayerRankMediator : Mediator<TournamentPlayerRankDialog>
{
	public override void OnOpen(object param)
	{
		// Item1 is the string passed to the request. Item2 true asks for the total ranking and
		// false asks for the tier ranking.
		var ptp = param as Tupple<string, bool>;
		if (ptp.Item2) {
			App.ProxyMgr.TournamentProxy.RequestTournamentTotalRankPlayer(ptp.Item1, (obj) => {
				var rp = obj as RpTournamentPlayerRankList;	
				View.SetData(rp);
			});
		} else {
			App.ProxyMgr.TournamentProxy.RequestTournamentTierRankPlayer(ptp.Item1, (obj) => {
				var rp = obj as RpTournamentPlayerRankList;	
				View.SetData(rp);
			});
		}
	}
}
