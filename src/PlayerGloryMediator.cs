/// <summary>
/// Nobility screen from PlayerProxy's glory data: ranks up when the glory for the next rank is
/// there, claims the daily reward of the rank, and opens the glory purchase.
/// </summary>
public class PlayerGloryMediator : Mediator<PlayerGloryDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.PlayerUpdate, OnPlayerUpdate);
    }

    public override void OnOpen(object param)
    {
        View.hdlUpgradeClicked = OnUpgrade;
        View.hdlRewardClicked = OnReward;
        View.hdlBuyClicked = OnBuy;
        Refresh();
    }

    void OnPlayerUpdate(object param)
    {
        Refresh();
    }

    void Refresh()
    {
        var proxy = App.ProxyMgr.PlayerProxy;
        int rank = (int)proxy.GetGloryDat("MyRank");
        int glory = (int)proxy.GetGloryDat("MyGlory");
        int nextNeed = 0;
        if (rank < GDSKit.player_nobility.GetCount())
        {
            nextNeed = (int)GDSKit.player_nobility.GetInstance(rank + 1).need_glory;
        }
        View.SetData(rank, glory, nextNeed,
            (int)proxy.GetGloryDat("TodayGainGlory"),
            (int)proxy.GetGloryDat("TodayMaxGainGlory"),
            (bool)proxy.GetGloryDat("CanUnlock"),
            (bool)proxy.GetGloryDat("TodayRewardIsGot"));
    }

    void OnUpgrade()
    {
        View.btnUpgrade.isEnabled = false;
        App.ProxyMgr.PlayerProxy.UpgradeGloryRank(() =>
        {
            if (View != null)
            {
                App.SoundMgr.Play("se_other_reward");
                Refresh();
            }
        }, () =>
        {
            if (View != null)
            {
                Refresh();
            }
        });
    }

    void OnReward()
    {
        View.btnReward.isEnabled = false;
        App.ProxyMgr.PlayerProxy.GetGloryReward(() =>
        {
            if (View != null)
            {
                App.SoundMgr.Play("se_other_reward");
                Refresh();
            }
        }, () =>
        {
            if (View != null)
            {
                Refresh();
            }
        });
    }

    /// <summary>
    /// This dialog makes way for the purchase dialog, which reopens it when it closes.
    /// </summary>
    void OnBuy()
    {
        View.CloseSelf();
        App.GUIMgr.OpenDialog(GUIDialogId.GloryBuyDialog, (int)GUIDialogId.PlayerGloryDialog, null, null, GUIMgr.GUIDialogWaitOption.WaitUntilAllClosed);
    }
}
