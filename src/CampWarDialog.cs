/*
 * Dialog with two tabs, a war view and a score view, where the selected toggle decides which view
 * is visible. InitBase sets the tab captions, selects the war tab and fills the score view.
 * OnToggleChange runs the optional callback for the selected tab, then syncs view visibility. The
 * two Set...Data methods pass server data straight to the child views.
 */
using System;
using proto_structs;

public class CampWarDialog : GUIDialog
{
    #region Inspector

    public CampWarBattleView battleView;
    public CampWardScoreView scoreInfoView;

    public UILabel lbTitle;

    public UIToggle tglWar;
    public UIToggle tglScore;

    public UpgradeHintFlag scoreFlag;
    public UpgradeHintFlag warFlag;

    #endregion

    /// <summary>
    /// Optional callbacks that OnToggleChange runs when their tab is selected; either may be null.
    /// </summary>
    public Action tglWarHandle;
    public Action tglScoreHandle;

    public void SetScoreViewData(RpFrontierFortressScoreInfo scoreInfo)
    {
        scoreInfoView.SetDetailInfo(scoreInfo);
    }

    public void SetBattleViewData(RpFrontierFortressWarfareInfo warInfo)
    {
        battleView.SetData(warInfo);
    }

    private void InitToggle()
    {
        UILabel[] warLabels = tglWar.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < warLabels.Length; i++)
        {
            warLabels[i].text = DI18n.T("border_fortress.warfare.tab");
        }

        UILabel[] scoreLabels = tglScore.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < scoreLabels.Length; i++)
        {
            scoreLabels[i].text = DI18n.T("border_fortress.quest.tab");
        }

        // The war tab starts selected, so the score view starts hidden.
        tglWar.value = true;
        tglScore.value = false;
        battleView.gameObject.SetActive(tglWar.value);
        scoreInfoView.gameObject.SetActive(tglScore.value);
    }

    public void InitBase()
    {
        InitToggle();

        scoreInfoView.SetData();
    }

    public void OnToggleChange()
    {
        if (tglWar.value)
        {
            if (tglWarHandle != null)
                tglWarHandle();
        }
        else if (tglScore.value)
        {
            if (tglScoreHandle != null)
                tglScoreHandle();
        }

        battleView.gameObject.SetActive(tglWar.value);
        scoreInfoView.gameObject.SetActive(tglScore.value);
    }
}
