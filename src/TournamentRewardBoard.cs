/*
 * Shows a tournament's rewards as icons in a grid of up to five per row. The dark background and
 * the anchor grow by one row height for each extra row, and the two buttons under the board move
 * to match. Awake records the starting heights that Resize adds to, so it must run before
 * SetRewards. The two button clicks forward to optional handlers.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using proto_structs;

public class TournamentRewardBoard : MonoBehaviour
{
	private const int MAX_SCRAPS_PER_LINE = 5;
	/// <summary>
	/// Spacing in local units between icons, both across and down, and also the height added per
	/// extra row.
	/// </summary>
	private const float INTERVAL = 138;
	private const string I18N_REWARD_LIST = "button.tournament_reward";
	private const string I18N_RANK = "button.tournament_leaderboard";

	public UIButton btnAllRewardList;
	public UIButton btnRank;
	public UILabel lblTitle;
	public UILabel lblRank;

	public UILabel lblRewardListBtn;
	public UILabel lblRankBtn;

	public UISprite sprBlackBg;
	public GameObject trScrapRoot;

	public GUIAnchor anchor;

	public GameObject itemTmp;

	public Action hdlBtnAllRewardList;
	public Action hdlBtnRank;

	/// <summary>
	/// Baseline heights captured in Awake. Resize always builds on these rather than on the current
	/// size, so repeated SetRewards calls do not keep growing the board.
	/// </summary>
	float initialBgHeight;
	float initialAnchorHeight;

	void Awake()
	{
		initialBgHeight = sprBlackBg.height;
		initialAnchorHeight = anchor.Size.y;

		lblRewardListBtn.text = DI18n.T(I18N_REWARD_LIST);
		lblRankBtn.text = DI18n.T(I18N_RANK);
	}

	public void SetRewards(List<Reward> rewards)
	{
		// 清掉之前的所有dropItem
		var oldItems = new List<GameObject>();
		// Children are collected first and destroyed afterwards, so the transform hierarchy is not
		// changed while it is being enumerated.
		foreach (Transform item in trScrapRoot.transform) {
			oldItems.Add(item.gameObject);
		}
		foreach (var go in oldItems) {
			go.transform.localScale = Vector3.one;
			Destroy(go);
		}

		// 改变UI尺寸
		Resize(rewards.Count);
		// Index i maps to row i / 5 and column i % 5. For example, i = 7 lands at row 1, column 2,
		// at position (276, -138).
		for (int i = 0; i < rewards.Count; ++i) {
			var rowNum = i / MAX_SCRAPS_PER_LINE;
			var colNum = i % MAX_SCRAPS_PER_LINE;
			var vo = DropItemVO.CreatDropItemVO(rewards[i], DropItemVO.DropStyle.CountBelowIcon, true, false);
			var item = Instantiate(itemTmp) as GameObject;
			item.GetComponent<DropItem>().SetData(vo);
			Utils.AddChild(trScrapRoot, item, true, true);
			// Icons are drawn at 0.65 scale but still spaced a full INTERVAL apart.
			item.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
			item.transform.localPosition = new Vector3(INTERVAL * colNum, -INTERVAL * rowNum, 0);
		}
	}

	void Resize(int count)
	{
		// Up to five rewards fit in the first row, so the anchor and background return to their
		// starting heights.
		if (count <= MAX_SCRAPS_PER_LINE) {
			anchor.Size = new Vector2(anchor.Size.x, initialAnchorHeight);
			anchor.SetDirty();
			sprBlackBg.height = (int)initialBgHeight;
			Pretty();
		} else {
			// The number of extra rows is (count - 1) / 5. For example, 6 to 10 rewards add 138,
			// and 11 adds 276.
			var heightToAdd = INTERVAL * ((count - 1) / MAX_SCRAPS_PER_LINE);
			anchor.Size = new Vector2(anchor.Size.x, initialAnchorHeight + heightToAdd);
			anchor.SetDirty();
			var h = initialBgHeight + heightToAdd;
			sprBlackBg.height = (int)h;
			Pretty();
		}
	}

	void Pretty()
	{
		int imageHeight = sprBlackBg.height;
		// Labels sit 65 below the background's half height and buttons 15 above it, using integer
		// division. For a height of 200, labels go to -165 and buttons to -85.
		lblRankBtn.transform.SetLocalY(-imageHeight / 2 -65);
		btnRank.transform.SetLocalY((-imageHeight / 2) +15);

		lblRewardListBtn.transform.SetLocalY(-imageHeight / 2 -65);
		btnAllRewardList.transform.SetLocalY((-imageHeight / 2) +15);
		
	}

	public void OnBtnAllRewardListClick()
	{
		if (null != hdlBtnAllRewardList) {
			hdlBtnAllRewardList();
		}
	}

	public void OnBtnRankClick()
	{
		if (null != hdlBtnRank) {
			hdlBtnRank();
		}
	}
}
