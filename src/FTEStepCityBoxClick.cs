/*
 * Runs a fixed sub-sequence that guides the player to tap the zombie gift box in the city view.
 * Exec rebuilds the step list on each call, then runs the steps in order. It keeps the running
 * step in _curStep so that OnEvent can forward events to it. The action steps place the arrow and
 * hollow on the box, enable and later disable pickup, hide a toaster, and send event logs 18, 19
 * and 20 around the click step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FTEStepCityBoxClick : FTEStepBase
{
    FTEStepBase _curStep;
    List<FTEStepBase> _steps = new List<FTEStepBase>();

    public FTEStepCityBoxClick()
    {
       
    }

    public override IEnumerator Exec()
    {
        // Cleared first so a second Exec does not append a duplicate set of steps.
        _steps.Clear();
        _steps.Add(new FTEStepAction(() =>
        {
            FTEModule.SendFteEventLog(18, 0, true);
        }));

        _steps.Add(new FTEStepAction(() =>
        {
            CityView view = CityView.Current;
            // The box position is projected through the city view's own camera, not the GUI camera
            // used by the UI steps.
            Vector2 pos = view.CityCamera.WorldToScreenPoint(view.GetZombieGiftBox().transform.position).xy();
            SingleInstanceComponent<FTEMask>.Get().SetArrowScreenPosition(pos + new Vector2(0,50));
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(pos,0.15f);
            // Pickup is enabled only while the arrow points at the box, and the cleanup step after
            // the click turns it off again.
            view.SetZombieManagerCanPickUpGiftBox(true);
        }));
        _steps.Add(new FTEStepZombieClicked());

        _steps.Add(new FTEStepAction(() =>
        {
            FTEModule.SendFteEventLog(19, 0, true);
        }));

        _steps.Add(new FTEStepAction(() =>
        {
            CityView view = CityView.Current;
            view.SetZombieManagerCanPickUpGiftBox(false);
            SingleInstanceComponent<FTEMask>.Get().HideArrow();
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));

        _steps.Add(new FTEStepAction(() =>
        {
            App.EventMgr.Post(EventId.HideToaster, Toaster.ToasterType.MailAttachment);
        }));

        _steps.Add(new FTEStepAction(() =>
        {
            FTEModule.SendFteEventLog(20, 0, true);
        }));

        foreach (FTEStepBase step in _steps)
        {
            _curStep = step;
            // _curStep is assigned before yielding so that events reach the step while it runs.
            yield return _curStep.Exec();
        }
    }

    public override void OnEvent(EventId eventId, object param)
    {
        // Null until Exec starts, so events arriving before then are dropped.
        if (_curStep != null)
        {
            _curStep.OnEvent(eventId, param);
        }
    }
}
