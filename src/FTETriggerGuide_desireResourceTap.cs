/*
 * Queues a guide that loads the city if needed, focuses and clicks city slot 110, turns the mask
 * on, and has the assistant NPC explain tapping resources.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_desireResourceTap : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());
        }
        _steps.Add(new FTEStepCitySlotFocus(110));
        // The slot click gets a callback that calls Interrupt on this task, the same slot number
        // as the focus step.
        _steps.Add(new FTEStepCitySlotClick(110, () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("dialog.guide_book.desire_resource_tap_resource.desc")}, true));
    }
}
