/*
 * Connects the daily activity dialog to app events: quest updates refresh its sub-views,
 * heartbeats go to the view, and both toggles share one change handler.
 */
using UnityEngine;

public class DailyActivityMediator : Mediator<DailyActivityDialog>
{
    public DailyActivityMediator()
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.DailyActivityQuestUpdate, OnUpdateActivityInfo);
        AddListener(EventId.HeartBeat, (a) => {
            View.HeartBeatUpdate();
        });

        View.RegisterEvent();
        EventDelegate.Add(View.tglactive.onChange, OnToggleChange);
        EventDelegate.Add(View.tglquest.onChange, OnToggleChange);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // `as` yields null when the parameter is not a string, and that null is passed on to the
        // view.
        string type = param as string;
        View.InitAllSubView(type);
    }

    public void OnUpdateActivityInfo(object obj)
    {
        View.UpdateSubView();
    }

    public void OnToggleChange()
    {
        View.OnToggleChange();
    }
}
