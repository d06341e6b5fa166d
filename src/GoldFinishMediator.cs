/*
 * Opens the dialog by wiring its buy handler and filling it from the open parameter, and unhooks
 * that handler on removal.
 */
using UnityEngine;

public class GoldFinishMediator : Mediator<GoldFinishDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        View.Init();
        View.SetData(param as GoldFinishInfo);
    }

    public override void OnRemove()
    {
        base.OnRemove();
        View.Dispose();
    }
}
