/*
 * Queues a guide that loads the city if needed, focuses and clicks city slot 29, turns the mask
 * on, and has the assistant NPC explain resource collection.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_desireResourceCollection : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        // Checked once while loading, so the city-load step is added only if the city scene was
        // not active then.
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());
        }
        _steps.Add(new FTEStepCitySlotFocus(29));
        _steps.Add(new FTEStepCitySlotClick(29, () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string> { DI18n.T("dialog.guide_book.desire_resource_collection.desc") }, true));
    }
}
