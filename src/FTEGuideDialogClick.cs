/*
 * Guides one click on a named trigger inside a dialog. Exec blocks all input and polls the mask
 * each frame until the trigger exists. It then opens a hollow over the trigger and waits, while
 * OnEvent, fed NGUI click events, sets the flag that ends the wait. Without an interrupt handler
 * only a click on the matching trigger counts; with one, any click ends the step, and a click
 * elsewhere also runs the handler. If the mask reports an interrupted UI event while the trigger
 * is still missing, the step clears that flag, restores the mask and ends early.
 */
using System.Collections;
using UnityEngine;

//弹框中的点击
public class FTEGuideDialogClick : FTEStepBase
{
    string triggerName;
    System.Action Handler;
    Vector3 hollowOffset;

    /// <summary>
    /// Set only by OnEvent and read by Exec's second loop. It is never reset, so an instance guides
    /// one click.
    /// </summary>
    bool recvClicked = false;

    public FTEGuideDialogClick(string triggerStr, System.Action interruptHandler = null, Vector3 holOffset = default(Vector3))
    {
        triggerName = triggerStr;
        Handler = interruptHandler;
        hollowOffset = holOffset;
    }

    public override IEnumerator Exec()
    {
        SingleInstanceComponent<FTEMask>.Get().BlockAll();
        FTETrigger trigger = null;
        while (trigger == null)
        {
            trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(triggerName);
            if (SingleInstanceComponent<FTEMask>.Get() && SingleInstanceComponent<FTEMask>.Get().interruptUIEvent)
            {
                SingleInstanceComponent<FTEMask>.Get().interruptUIEvent = false;
                SingleInstanceComponent<FTEMask>.Get().SetMask(true);
                yield break;
            }
            yield return null;
        }
        // hollowOffset is added in screen pixels after the world-to-screen conversion, so it moves
        // the hollow without moving the trigger.
        Vector3 screenPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + hollowOffset;
        SingleInstanceComponent<FTEMask>.Get().SetHollowPos(screenPos, 0.2f);
        SingleInstanceComponent<FTEMask>.Get().SetMask(false);
        while (!recvClicked)
        {
            // Repeated every frame so the focus keeps tracking the trigger. Blocking is passed as
            // true only when no handler is set, the role FTEStepUIClick_Trigger gives its isBlock
            // flag.
            SingleInstanceComponent<FTEMask>.Get().FocusTrigger(trigger, Handler == null);
            yield return null;
        }
        // Clears the focus and turns the mask back on, so input stays blocked after the step.
        SingleInstanceComponent<FTEMask>.Get().FocusTrigger(null, true);
        SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        SingleInstanceComponent<FTEMask>.Get().HideHollow();
    }

    public override void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.NGUIEvent)
        {
            GUIMgr.NGUIEvent nguiEvent = param as GUIMgr.NGUIEvent;
            if (nguiEvent.go != null && nguiEvent.funcName == "OnClick")
            {
                FTETrigger clickedTrigger = nguiEvent.go.GetComponent<FTETrigger>();
                if (Handler != null)
                {
                    // With a handler, any OnClick ends the step. The handler runs only when the
                    // clicked object has no FTETrigger or carries a different name.
                    recvClicked = true;
                    if (clickedTrigger == null || clickedTrigger.triggerName != triggerName)
                    {
                        Handler();
                    }
                }
                else if (clickedTrigger != null && clickedTrigger.triggerName == triggerName)
                {
                    recvClicked = true;
                }
            }
        }
    }
}
