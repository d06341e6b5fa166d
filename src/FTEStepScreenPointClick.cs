/*
 * Highlights a fixed screen point with a hollow and an arrow offset by (0, 50), and waits for any
 * FTEClick event. Unlike FTEGuideMainChromeClick, it does not check where the click landed. It
 * hides both markers afterward.
 */
using System.Collections;
using UnityEngine;

public class FTEStepScreenPointClick : FTEStepBase
{
    bool recvClicked = false;
    Vector2 screenPos = Vector2.zero;
    public FTEStepScreenPointClick(Vector2 screenPos)
    {
        this.screenPos = screenPos;
    }

    public override void OnEvent(EventId eventId, object param)
    {
        base.OnEvent(eventId, param);
        if (eventId == EventId.FTEClick)
        {
            recvClicked = true;
        }
    }

    public override IEnumerator Exec()
    {
        SingleInstanceComponent<FTEMask>.Get().SetArrowScreenPosition(screenPos + new Vector2(0, 50));
        SingleInstanceComponent<FTEMask>.Get().SetHollowPos(screenPos, 0.15f);
        while (!recvClicked)
            yield return null;
        SingleInstanceComponent<FTEMask>.Get().HideArrow();
        SingleInstanceComponent<FTEMask>.Get().HideHollow();
    }
}
