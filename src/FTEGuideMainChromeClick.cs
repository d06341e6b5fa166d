/*
 * Points the mask's hollow and arrow at a named trigger and waits for an FTEClick event, judged by
 * its distance from the trigger's screen position. Exec computes that position once and stores it
 * in slotScreenPos before waiting. OnEvent compares each click against it and records a hit or a
 * miss. Without a handler only a hit ends the wait; with one, any click ends it, and a miss runs
 * the handler after the arrow and hollow are hidden.
 */
using System.Collections;
using UnityEngine;

public class FTEGuideMainChromeClick : FTEStepBase
{
    Vector3 screenPos;
    System.Action Handler;
    private string define;

    /// <summary>
    /// 0 means no click yet, 1 a click within 100 pixels, -1 a click farther away. A later click
    /// overwrites an earlier result.
    /// </summary>
    int recvSlotClicked = 0;
    Vector2 slotScreenPos = Vector2.zero;
    Vector3 arrOffset = Vector3.zero;
    Vector3 holOffset = Vector3.zero;

    public FTEGuideMainChromeClick(string _define, System.Action InterruptHandler = null, Vector3 arrawOffset = default(Vector3), Vector3 hollowOffset = default(Vector3))
    {
        define = _define;
        Handler = InterruptHandler;
        arrOffset = arrawOffset;
        holOffset = hollowOffset;
    }

    public override void OnEvent(EventId eventId, object param)
    {
        base.OnEvent(eventId, param);
        if (eventId == EventId.FTEClick)
        {
            Vector2 clickPos = (Vector2)param;
            // Example: against a slot at (300, 200), a click at (350, 200) is 50 pixels away and
            // counts as a hit, while one at (450, 200) is 150 away and counts as a miss.
            if ((clickPos - slotScreenPos).magnitude < 100)
            {
                recvSlotClicked = 1;
            }
            else
            {
                recvSlotClicked = -1;
            }
        }
    }

    public override IEnumerator Exec()
    {
        FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(define);
        // Unlike the dialog steps, the trigger is fetched once here, with no polling.
        screenPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + holOffset;
        slotScreenPos = screenPos.xy();
        SingleInstanceComponent<FTEMask>.Get().SetHollowPos(screenPos, 0.2f);
        // slotScreenPos already includes holOffset, so the arrow offset is applied on top of the
        // hollow offset.
        SingleInstanceComponent<FTEMask>.Get().SetArrowScreenPosition(slotScreenPos + arrOffset.xy());
        if (Handler != null)
        {
            while (recvSlotClicked == 0)
            {
                yield return null;
            }
        }
        else
        {
            while (recvSlotClicked <= 0)
            {
                yield return null;
            }
        }
        SingleInstanceComponent<FTEMask>.Get().HideArrow();
        SingleInstanceComponent<FTEMask>.Get().HideHollow();
        if (Handler != null && recvSlotClicked < 0)
        {
            Handler();
        }
    }
}
