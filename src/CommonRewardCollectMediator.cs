/*
 * On open, each reward in the parameter becomes an icon entry with its count below, and the view
 * gets the entries with the claim state. A null parameter shows an empty list as "CantClaim". The
 * view's collect click is routed back to OnCollect.
 */
using System.Collections.Generic;

/// <summary>
/// Shows a CommonRewardOpenParam: its rewards and claim state; collect runs its callback and
/// closes the dialog.
/// </summary>
public class CommonRewardCollectMediator : Mediator<CommonRewardCollectDialog>
{
    CommonRewardOpenParam _param;

    public override void OnOpen(object param)
    {
        _param = param as CommonRewardOpenParam;
        View.hdlCollectClicked = OnCollect;

        var items = new List<DropItemVO>();
        if (_param != null && _param.mRewardList != null)
        {
            foreach (var reward in _param.mRewardList)
            {
                items.Add(DropItemVO.CreatDropItemVO(reward, DropItemVO.DropStyle.CountBelowIcon));
            }
        }
        View.SetData(items, _param == null ? "CantClaim" : _param.ClaimState);
    }

    void OnCollect()
    {
        if (_param == null || _param.ClaimState != "CanClaim")
        {
            return;
        }
        // The button is disabled before the callback runs, so it cannot be pressed again while the
        // callback runs and the dialog closes.
        View.btnCollect.isEnabled = false;
        if (_param.OnCollectFunc != null)
        {
            _param.OnCollectFunc();
        }
        View.CloseSelf();
    }
}
