/*
 * Fills one row of a tournament member leaderboard with rank, player name and score, and forwards
 * clicks on it. The file also holds a mediator that requests the member ranking for a string given
 * on open and passes the reply to its dialog. SetData keeps the record for OnSelfClick, Init sets
 * the callback, and Clear drops both.
 */
using UnityEngine;
using System;
using proto_structs;

public class TournamentMemberRankListItem : MonoBehaviour
{
	public Action<TournamentPlayerRankInfo> hdlSelfClick;

	public UISprite sprRank;
	public UISprite sprRankBg;
	public UILabel lblRank;
	public UILabel lblPlayerName;
	public UILabel lblScore;

	TournamentPlayerRankInfo vo;

	public void SetData(TournamentPlayerRankInfo vo, bool isSpecial)
	{
		this.vo = vo;
		// A score of zero or below makes the row unranked, so it shows "N/A" instead of a rank.
		var isRanked = vo.score > 0;

		// Only ranked places 1 to 3 show a medal sprite and hide the number label. For example,
		// rank 3 with score 5 shows icon_3rd.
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
		lblScore.text = vo.score.ToString();

		// When highlighted, all labels use 250, 187, 47. Otherwise the name takes the rank's light
		// colour and only the score is muted.
		if (isSpecial) {
			lblRank.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
			lblPlayerName.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
			lblScore.color = new Color(1.0f / 255 * 250, 1.0f / 255 * 187, 1.0f / 255 * 47);
		} else {
			lblRank.color = new Color(1.0f / 255 * 255, 1.0f / 255 * 248, 1.0f / 255 * 202);
			lblPlayerName.color = new Color(1.0f / 255 * 255, 1.0f / 255 * 248, 1.0f / 255 * 202);
			lblScore.color = new Color(1.0f / 255 * 196, 1.0f / 255 * 181, 1.0f / 255 * 150);
		}
	}

	public void OnSelfClick()
	{
		if (null != hdlSelfClick) {
			hdlSelfClick(vo);
		}
	}

	/// <summary>
	/// Replaces any earlier callback. OnSelfClick does nothing while this is null.
	/// </summary>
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

public class TournamentMemberRankMediator : Mediator<TournamentMemberRankDialog>
{
	public override void OnOpen(object param)
	{
		// The open parameter is read as a string and passed unchanged to the member-rank request.
		var aid = param as string;
		App.ProxyMgr.TournamentProxy.RequestTournamentMemberRank(aid, (obj) => {
			var rp = obj as RpTournamentMemberRankList;
			View.SetData(rp);
		});
	}
}
