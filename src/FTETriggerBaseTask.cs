/*
 * Runs a scripted tutorial as a Task. DoExec registers the task with the GUI manager, subscribes
 * OnEvent to posted events and creates the tutorial layer. It then lets subclasses fill _steps
 * through LoadFTEGDS, runs the steps one by one and tears everything down. Posted events are
 * forwarded to whichever step is current. Stop marks the task interrupted and asks the current
 * step to stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerBaseTask : Task
{
    protected FTEStepBase _curStep;
    protected List<FTEStepBase> _steps = new List<FTEStepBase>();
    bool interrupted = false;

    protected void Interrupt()
    {
        interrupted = true;
    }

    public override IEnumerator Exec()
    {
        yield return DoExec();
    }

    public virtual void LoadFTEGDS()
    {
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideAll();
            SingleInstanceComponent<FTEMask>.Get().FocusTrigger(null, true);
        }));
    }

    protected IEnumerator DoExec()
    {
        App.GUIMgr.SetNowFte(this);
        InitFTE();
        LoadFTEGDS();
        yield return ExecFTESteps();
        DestroyFTE();
        App.GUIMgr.ClearNowFte();
    }

    public void OnEvent(EventId eventId, object param)
    {
        if (_curStep != null)
        {
            _curStep.OnEvent(eventId, param);
        }
    }

    protected void InitFTE()
    {
        // Mouse input is switched off while the tutorial layer is created and switched back on
        // afterward.
        App.GUIMgr.MouseEnabled = false;
        App.EventMgr.PostHandler += OnEvent;
        App.GUIMgr.CreateFTE(true);
        App.GUIMgr.MouseEnabled = true;
        AppEnv.IsTriggerFTE = true;
    }

    protected void DestroyFTE()
    {
        // Undoes InitFTE: removes the layer, detaches the event handler and clears the AppEnv
        // flag.
        App.GUIMgr.DestroyFTE();
        App.EventMgr.PostHandler -= OnEvent;
        SingleInstanceComponent<FTEMask>.Get().ClearUIResponsbleCheck();
        AppEnv.IsTriggerFTE = false;
    }

    protected IEnumerator ExecFTESteps()
    {
        App.EventMgr.Post(EventId.TriggerFTEStartExec, null);
        foreach (FTEStepBase step in _steps)
        {
            // Checked only between steps, so the flag alone does not cut a running step short;
            // Stop relies on StopSelf for that.
            if (interrupted)
                break;

            _curStep = step;
            yield return _curStep.Exec();
        }
    }

    public void Stop()
    {
        Interrupt();
        _curStep.StopSelf();
    }
}
