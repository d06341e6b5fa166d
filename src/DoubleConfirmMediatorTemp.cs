/*
 * Runs a confirm/cancel dialog. OnOpen reads the message and callbacks from a tuple and binds the
 * view's buttons to OnConfirm and OnCancel. The state field records which button was pressed, so
 * OnBeforeRemove runs the cancel callback only when the dialog goes away with neither button
 * pressed.
 */
using System;

public class DoubleConfirmMediatorTemp : Mediator<DoubleConfirmDialogTemp>
{
    const int STATE_UNDECIDED = 0;
    const int STATE_CONFIRMED = 1;
    const int STATE_CANCELLED = 2;
    int state;

    System.Action confirmCallback;
    System.Action cancelCallback;

    public override void OnOpen(object param)
    {
        // Accepted shapes are (message, confirm), (message, confirm, cancel) and (message, confirm
        // label, confirm). With any other value the callbacks and labels are not set.
        if (param is Tupple<string, Action>)
        {
            Tupple<string, Action> _param = param as Tupple<string, Action>;
            this.confirmCallback = _param.Item2;
            this.View.Init(_param.Item1);
        }
        else if (param is Tupple<string, Action, Action>)
        {
            Tupple<string, Action, Action> _param = param as Tupple<string, Action, Action>;
            this.confirmCallback = _param.Item2;
            this.cancelCallback = _param.Item3;
            this.View.Init(_param.Item1);
        }
        else if (param is Tupple<string, string, Action>)
        {
            Tupple<string, string, Action> _param = param as Tupple<string, string, Action>;
            this.confirmCallback = _param.Item3;
            this.View.Init(_param.Item1);

            // This must come after Init, which sets the confirm label to the localized text.
            this.View.lblConfirm.text = _param.Item2;
        }
        this.View.hdlBtnCancelClicked = this.OnCancel;
        this.View.hdlBtnConfirmClicked = this.OnConfirm;
    }

    public void OnCancel()
    {
        // State is set before closing so that OnBeforeRemove does not run the cancel callback
        // again.
        this.state = STATE_CANCELLED;
        if (this.cancelCallback != null)
            this.cancelCallback();

        this.View.CloseSelf(GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly, null);
    }

    public void OnConfirm()
    {
        this.state = STATE_CONFIRMED;
        if(this.View != null)
        if (this.View.btnConfirm != null)
        {
            // The button is disabled so a second click cannot close the dialog twice. The confirm
            // callback runs after the close.
            this.View.btnConfirm.isEnabled = false;
            this.View.CloseSelf(GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly, () =>
            {
                if (this.confirmCallback != null)
                    this.confirmCallback();
            });
        }
    }

    public override void OnBeforeRemove()
    {
        //If closed directly by pressing ESC, etc...treat as cancelled.
        if (this.state == STATE_UNDECIDED)
        {
            if (this.cancelCallback != null)
                this.cancelCallback();
        }

        base.OnBeforeRemove();
    }
}
