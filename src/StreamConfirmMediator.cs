using System;

/// <summary>
/// Drives the StreamConfirm box: shows the message of a (message, callback) pair; confirm
/// destroys the box first and then runs the callback, so a callback may open a new one.
/// </summary>
public class StreamConfirmMediator : Mediator<StreamConfirmView>
{
    Action callback;

    public override void OnOpen(object param)
    {
        View.hdlBtnConfirmClicked = OnConfirm;
        RefreshInfo(param);
    }

    public void RefreshInfo(object param)
    {
        var p = param as Tupple<string, Action>;
        if (p == null)
        {
            return;
        }
        callback = p.Item2;
        View.SetData(p.Item1);
    }

    void OnConfirm()
    {
        var cb = callback;
        callback = null;
        App.GUIMgr.DestoryStreamConfirm();
        if (cb != null)
        {
            cb();
        }
    }
}
