/*
 * Places the mask's arrow at a named trigger's screen position plus an offset, then waits for any
 * FTEClick event. It shows no hollow and does not check where the click landed. The arrow stays
 * visible when the step ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowFTEArraw : FTEStepBase
{
    string trigger_name;
    Vector2 slot_screen_pos;
    bool recv_clicked = false;
    Vector3 arr_offset;

    public ShowFTEArraw(string define, Vector3 offset = default(Vector3))
    {
        trigger_name = define;
        arr_offset = offset;
    }

    public override IEnumerator Exec()
    {
        FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(trigger_name);
        Vector3 screenPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + arr_offset;
        slot_screen_pos = screenPos.xy();
        SingleInstanceComponent<FTEMask>.Get().SetArrowScreenPosition(slot_screen_pos);

        while (!recv_clicked)
        {
            yield return null;
        }
    }

    public override void OnEvent(EventId eventId, object param)
    {
        base.OnEvent(eventId, param);
        if (eventId == EventId.FTEClick)
        {
            recv_clicked = true;
        }
    }
}
