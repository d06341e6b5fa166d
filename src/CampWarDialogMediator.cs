using proto_structs;

/// <summary>
/// Camp war dialog: shows the war info (fortresses and holders) and the score info as
/// BorderFortressProxy receives them. The param (bool) marks the score tab with the notice flag.
/// </summary>
public class CampWarDialogMediator : Mediator<CampWarDialog>
{
    bool _flagShow;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.FortressWarInfoRecv, OnWarfareInfoReceived);
        AddListener(EventId.FortressScoreInfoRecv, OnScoreInfoReceived);
    }

    public override void OnOpen(object param)
    {
        _flagShow = param is bool && (bool)param;
        View.InitBase();
        if (View.scoreFlag != null)
        {
            View.scoreFlag.hdlActive = () => _flagShow;
        }
        if (View.warFlag != null)
        {
            View.warFlag.hdlActive = () => false;
        }
        // The score notice goes once the score tab has been looked at.
        View.tglScoreHandle = () => { _flagShow = false; };
        View.tglWarHandle = null;
        View.SetBattleViewData(null);
    }

    void OnWarfareInfoReceived(object param)
    {
        var info = param as RpFrontierFortressWarfareInfo;
        if (info != null)
        {
            View.SetBattleViewData(info);
        }
    }

    void OnScoreInfoReceived(object param)
    {
        var info = param as RpFrontierFortressScoreInfo;
        if (info != null)
        {
            View.SetScoreViewData(info);
        }
    }
}
