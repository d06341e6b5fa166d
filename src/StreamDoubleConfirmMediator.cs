using System;

/// <summary>
/// Drives the StreamDoubleConfirm box, the queue-free form of the double confirm dialog. It takes
/// the same params: (desc, confirm), (desc, confirm, cancel) and (desc, confirm label, confirm).
/// Either button destroys the box before its callback runs.
/// </summary>
public class StreamDoubleConfirmMediator : Mediator<DoubleConfirmDialogTemp>
{
    Action confirmCallback;
    Action cancelCallback;

    public override void OnOpen(object param)
    {
        View.hdlBtnCancelClicked = OnCancel;
        View.hdlBtnConfirmClicked = OnConfirm;
        RefreshInfo(param);
    }

    public void RefreshInfo(object param)
    {
        if (param is Tupple<string, Action>)
        {
            var p = param as Tupple<string, Action>;
            confirmCallback = p.Item2;
            cancelCallback = null;
            View.Init(p.Item1);
        }
        else if (param is Tupple<string, Action, Action>)
        {
            var p = param as Tupple<string, Action, Action>;
            confirmCallback = p.Item2;
            cancelCallback = p.Item3;
            View.Init(p.Item1);
        }
        else if (param is Tupple<string, string, Action>)
        {
            var p = param as Tupple<string, string, Action>;
            confirmCallback = p.Item3;
            cancelCallback = null;
            View.Init(p.Item1);
            View.lblConfirm.text = p.Item2;
        }
    }

    void OnCancel()
    {
        var cb = cancelCallback;
        App.GUIMgr.DestoryStreamDoubleConfirm();
        if (cb != null)
            cb();
    }

    void OnConfirm()
    {
        var cb = confirmCallback;
        App.GUIMgr.DestoryStreamDoubleConfirm();
        if (cb != null)
            cb();
    }
}
