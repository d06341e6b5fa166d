/*
 * Queues a guide that moves to city slot 113 and has the assistant NPC say one line, whose
 * translation key comes from the constructor, after the base steps load.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_desireGameLevel : FTETriggerBaseTask
{
    /// <summary>
    /// Translation key passed to DI18n.T when the speak step is built.
    /// </summary>
    private string speak_string = string.Empty;
    public FTETriggerGuide_desireGameLevel(string str)
    {
        speak_string = str;
    }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        // Checked once while loading, so the city-load step is queued only if the city scene was
        // not active then.
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());
        }
        _steps.Add(new FTEStepCitySlotFocus(113));
        _steps.Add(new FTEStepCitySlotClick(113, () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string> { DI18n.T(speak_string) }, true));
    }
}
