using System;
using UnityEngine;

/// <summary>
/// Nobility (glory) screen: the player's rank with its icon and leadership bonus, the next rank
/// and the glory it needs, the glory held and gained today against the daily limit, and the
/// buttons to rank up, claim the daily rank reward and buy glory. The mediator assigns the
/// handlers.
/// </summary>
public class PlayerGloryDialog : GUIDialog
{
    public UISprite sprRankIcon;
    public UILabel lblRankName;
    public UILabel lblLeaderShip;
    public UISprite sprNextRankIcon;
    public UILabel lblNextRankName;
    public UILabel lblNextLeaderShip;
    public UILabel lblGlory;
    public UIProgressBar pbGlory;
    public UILabel lblTodayGlory;
    public UIButton btnUpgrade;
    public UIButton btnReward;
    public UILabel lblBtnReward;
    public UIButton btnBuy;

    public Action hdlUpgradeClicked;
    public Action hdlRewardClicked;
    public Action hdlBuyClicked;

    void Awake()
    {
        UIEventListener.Get(btnUpgrade.gameObject).onClick = go => { if (hdlUpgradeClicked != null) hdlUpgradeClicked(); };
        UIEventListener.Get(btnReward.gameObject).onClick = go => { if (hdlRewardClicked != null) hdlRewardClicked(); };
        UIEventListener.Get(btnBuy.gameObject).onClick = go => { if (hdlBuyClicked != null) hdlBuyClicked(); };
    }

    /// <summary>
    /// nextNeedGlory 0 means the top rank, which has no next rank.
    /// </summary>
    public void SetData(int rank, int glory, int nextNeedGlory, int todayGlory, int todayMax, bool canUpgrade, bool rewardGot)
    {
        var proxy = App.ProxyMgr.PlayerProxy;
        sprRankIcon.spriteName = (string)proxy.GetGloryDat("RankIconS", rank);
        lblRankName.text = (string)proxy.GetGloryDat("RankName", rank);
        lblLeaderShip.text = proxy.GetGloryDat("LeaderShip", rank).ToString();

        bool hasNext = nextNeedGlory > 0;
        Utils.SetActive(sprNextRankIcon.gameObject, hasNext);
        Utils.SetActive(lblNextRankName.gameObject, hasNext);
        Utils.SetActive(lblNextLeaderShip.gameObject, hasNext);
        if (hasNext)
        {
            sprNextRankIcon.spriteName = (string)proxy.GetGloryDat("RankIconS", rank + 1);
            lblNextRankName.text = (string)proxy.GetGloryDat("RankName", rank + 1);
            lblNextLeaderShip.text = proxy.GetGloryDat("LeaderShip", rank + 1).ToString();
            lblGlory.text = glory + "/" + nextNeedGlory;
            pbGlory.value = Mathf.Clamp01(glory / (float)nextNeedGlory);
        }
        else
        {
            lblGlory.text = glory.ToString();
            pbGlory.value = 1f;
        }
        lblTodayGlory.text = todayGlory + "/" + todayMax;

        btnUpgrade.isEnabled = canUpgrade;
        // Rank 0 has no daily reward.
        btnReward.isEnabled = rank > 0 && !rewardGot;
        lblBtnReward.text = DI18n.T(rewardGot ? "button.claimed" : "button.claim");
    }
}
