/*
 * Draws one round of a battle report. Attacker and defender panels are cloned once from a shared
 * template and then refilled on each SetData. Each round has a result banner, optional
 * city-defense block and stretch/shrink, replay and detail buttons. A negative index marks the
 * opening summary item, which is drawn short with no round controls. Any other index is the round
 * number. The clipped height is blended between a short and a full height by a percent. Button
 * clicks are passed to the owner's handlers with the stored index.
 */
using UnityEngine;
using proto_structs;

public class BattleReportListItem : MonoBehaviour
{
    public const float shortHeight = 234;
    public const float totalNoBtnHeight = 870;
    /// <summary>
    /// Full height with the button row: 870 + 62 = 932.
    /// </summary>
    public const float totalWithBtnHeight = totalNoBtnHeight + 62;
    public const float heightInterval = 22;

    public UILabel lblWinLose;
    public UISprite sprWinLoseBg;
	public UILabel lblRound;
    public UIButton btnStretch;
    public UIButton btnShrink;
	public UIPanel panel;
    public int panelDepth;
    public UILabel lblReplay;
	public UILabel lblRevenge;
    public UILabel lblBtnDetail;
    public GUIAnchor bgAnch;
    public GameObject objWin;
    public GameObject objLose;
    public GameObject objKill;
    public UIButton btnReplay;
	public UIButton btnDetail;
    public UILabel lblPveBossAttPer;
	public BattleReportCityDefense cityDefense;

    public BattleReportSideItem sideTemplate;
    private BattleReportSideItem _attackerSide;
    private BattleReportSideItem _defenderSide;

    /// <summary>
    /// Round index reported to the click handlers; clamped to 0 for the summary item.
    /// </summary>
    private int mIndex;
    public bool isShowDetail = false;
    
    public System.Action<int> hdlOnStretchBtnClicked;
    public System.Action<int> hdlOnShrinkBtnClicked;
    public System.Action<string> hdlOnPlayerClicked;
    public System.Action<int> hdlOnRevengeBtnClicked;
    public System.Action<int> hdlOnReplayBtnClicked;
    public System.Action<bool, int> hdlOnDetailBtnClicked;

    public void Init()
    {
        sideTemplate.Init();
    }

    /// <summary>
    /// An index below zero marks the summary item: it sets isFirst, stores 0 as the index and
    /// forces percent to 1, so the item is drawn at full blended height.
    /// </summary>
    public void SetData(BattleReportRoundInfo roundInfo, bool isMass, GameObject coordModel, int index, 
        bool isStretch = false, float percent = 0)
    {
        bool isFirst = false;
        mIndex = index;
        if (mIndex < 0)
        {
            isFirst = true;
            mIndex = 0;
            percent = 1f;
		}
        // Side panels are built only on the first call and reused after that. The player-click
        // handler is copied in at that point, so it must be set on this item before the first
        // SetData.
        if(_attackerSide == null)
        {
            //组装数据	
            GameObject obj = Object.Instantiate(sideTemplate.gameObject) as GameObject;
            Utils.AddChildAndReset(gameObject, obj);
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.name = "attacker";
            obj.SetActive(true);
            _attackerSide = obj.GetComponent<BattleReportSideItem>();
            _attackerSide.Init();
            _attackerSide.hdlPlayerClicked = hdlOnPlayerClicked;

            // GetComponentInParent checks the clone itself first, so an anchor on the side object
            // is used. The attacker is pinned to the left-top and the defender to the right-top.
            GUIAnchor anchor = obj.GetComponentInParent<GUIAnchor>();
            anchor.anchorType = GUIAnchor.AnchorType.LeftTop;
            anchor.SetDirty();
        }
		if(_defenderSide == null)
        {
			GameObject obj = Object.Instantiate(sideTemplate.gameObject) as GameObject;
			Utils.AddChildAndReset(gameObject, obj);
			obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.name = "defender";
			obj.SetActive(true);
			_defenderSide = obj.GetComponent<BattleReportSideItem>();
            _defenderSide.Init();
			_defenderSide.hdlPlayerClicked = hdlOnPlayerClicked;

			GUIAnchor anchor = obj.GetComponentInParent<GUIAnchor>();
			anchor.anchorType = GUIAnchor.AnchorType.RightTop;
			anchor.SetDirty();
        }
        // The detail mode is pushed to both sides before SetData, so they are filled in the
        // current mode.
        _attackerSide.isShowDetail = isShowDetail;
        _defenderSide.isShowDetail = isShowDetail;
        _attackerSide.SetData(roundInfo.attacker, coordModel, true, isFirst, isMass);
        _defenderSide.SetData(roundInfo.defender, coordModel, false, isFirst, isMass);
        lblReplay.text = DI18n.T("button.replay");

		if (roundInfo.battleType == BattleType.BATTLE_TYPE_PVE_BOSS)
		{
			if (roundInfo.isWin)
			{
				lblWinLose.text = DI18n.T("dialog.attack_pve_boss.kill");
				Utils.SetActive(objKill, true);
				Utils.SetActive(objWin, false);
				Utils.SetActive(objLose, false);
			}
			else
			{
				lblWinLose.text = DI18n.T("common.lose");
				Utils.SetActive(objWin, false);
				Utils.SetActive(objLose, true);
				Utils.SetActive(objKill, false);
			}

			Utils.SetActive(lblPveBossAttPer.gameObject, true);
			// The defender's ratio is negated and scaled to a percentage, so -0.25 is passed as
			// 25.
			lblPveBossAttPer.text = Utils.ToFloatString(-roundInfo.defender.pveBossAttackPowerPer * 100);
		}
		else
		{
			lblWinLose.text = roundInfo.isWin ? DI18n.T("common.win") : DI18n.T("common.lose");
			Utils.SetActive(objWin, roundInfo.isWin);
			Utils.SetActive(objLose, !roundInfo.isWin);
			Utils.SetActive(objKill, false);
			Utils.SetActive(lblPveBossAttPer.gameObject, false);
		}
        Color greenCol = new Color(0.054f, 0.227f, 0.447f);
        Color redCol = new Color(87.0f / 255, 1.0f / 255, 1.0f / 255, 127f / 255);
        sprWinLoseBg.color = roundInfo.isWin ? greenCol : redCol;
        
        // The summary item hides the round label and the replay and detail buttons.
        Utils.SetActive(lblRound.gameObject, !isFirst);
        Utils.SetActive(btnReplay.gameObject, !isFirst);
        Utils.SetActive(btnDetail.gameObject, !isFirst);
        lblBtnDetail.text = isShowDetail ? DI18n.T("common.common") : DI18n.T("button.detail");
        
        // With percent 0.5 the height is 234 + (932 - 234) * 0.5 = 583.
        float height = GetItemHeight(percent);
        Vector2 panelSize = new Vector2(panel.baseClipRegion.z, height);
        // Keeps the current clip width and uses the blended height, passing half the width and
        // minus half the height as the first two arguments.
        panel.SetRect(panelSize.x/2, panelSize.y/-2, panelSize.x, panelSize.y);
        base.gameObject.GetComponent<GUIAnchor>().Height = height;
        if(isFirst)
        {
            Utils.SetActive(btnStretch.gameObject, false);
            Utils.SetActive(btnShrink.gameObject, false);
            bgAnch.Height = shortHeight;
            bgAnch.SetDirty();
        }
        else
        {
        	System.Collections.Generic.Dictionary<string, object> field = new System.Collections.Generic.Dictionary<string, object>(); 
        	// The round label is one-based: index 2 reads as turn 3.
        	field.Add("reinforce_turn", (mIndex + 1).ToString());
            lblRound.text = DI18n.T("report.reinforce.battle.turn", field);
            lblRound.SetDirty();
            // Only one of stretch or shrink is shown, depending on whether the item is already
            // expanded.
            Utils.SetActive(btnStretch.gameObject, !isStretch);
            Utils.SetActive(btnShrink.gameObject, isStretch);
            bgAnch.SetDirty();
        }

        // The defense block is hidden only when all three values are negative; if any one is zero
        // or more, it is shown.
        if (roundInfo.maxDefense < 0 && roundInfo.curDefense < 0 && roundInfo.cutDefense < 0)
        {
            Utils.SetActive(cityDefense.gameObject, false);
        }
        else
        {
            Utils.SetActive(cityDefense.gameObject, true);
            cityDefense.SetData(roundInfo.curDefense, roundInfo.maxDefense, roundInfo.cutDefense);
        }
    }

    /// <summary>
    /// Sets both sorting order and depth of this item's panel to panelDepth, then passes the reset
    /// on to any side panels already built.
    /// </summary>
    public void ResetPanelSortOrder()
	{
		gameObject.GetComponent<UIPanel>().sortingOrder = panelDepth;
		gameObject.GetComponent<UIPanel>().depth = panelDepth;
        if(_attackerSide != null)
        {
            _attackerSide.ResetPanelSortOrder();
        }
        if(_defenderSide != null)
        {
            _defenderSide.ResetPanelSortOrder();
        }
    }

    /// <summary>
    /// Linear blend from the short to the full height: percent 0 gives 234 and 1 gives 932; values
    /// outside 0 to 1 go beyond that range.
    /// </summary>
    public static float GetItemHeight(float percent)
    {
        return shortHeight + (totalWithBtnHeight - shortHeight) * percent;
    }

    public void onStretchBtnClicked()
    {
        if(hdlOnStretchBtnClicked != null)
        {
            hdlOnStretchBtnClicked(mIndex);
        }
    }

    public void onShrinkBtnClicked()
    {
        if(hdlOnShrinkBtnClicked != null)
        {
            hdlOnShrinkBtnClicked(mIndex);
        }
    }

    public void OnReplayBtnClicked()
    {
        if(hdlOnReplayBtnClicked != null)
        {
            hdlOnReplayBtnClicked(mIndex);
        }
    }
    
    public void OnRevengeBtnClicked()
    {
        if(hdlOnRevengeBtnClicked != null)
        {
            hdlOnRevengeBtnClicked(mIndex);
        }
    }

    /// <summary>
    /// Toggles detail mode, refreshes both sides if they exist and then tells the owner the new
    /// mode and this round's index.
    /// </summary>
    public void OnDetailClicked()
    {
        isShowDetail = !isShowDetail;
        lblBtnDetail.text = isShowDetail ? DI18n.T("common.common") : DI18n.T("button.detail");
        
        if(_attackerSide != null && _defenderSide != null)
        {
            _attackerSide.isShowDetail = isShowDetail;
            _attackerSide.RefreshDetailInfo();
            _defenderSide.isShowDetail = isShowDetail;
            _defenderSide.RefreshDetailInfo();
        }

        if(hdlOnDetailBtnClicked != null)
        {
			hdlOnDetailBtnClicked(isShowDetail, mIndex);
        }
    }
}
