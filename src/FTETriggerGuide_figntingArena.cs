/*
 * Moves the player to the city when needed, focuses and clicks city slot 111, turns the FTE mask
 * on, and lets the assistant NPC explain the arena. FTEStepLoadCity is added only if IsInCityScene
 * is false at the moment LoadFTEGDS runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_figntingArena : FTETriggerBaseTask
{
    public FTETriggerGuide_figntingArena() { }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());                                          // quit after loaded
        }
        _steps.Add(new FTEStepCitySlotFocus(111));                                    // move camera to arena room
        _steps.Add(new FTEStepCitySlotClick(
            111,
            () =>
            {
                Interrupt();                                                           // error condition
            }));
        _steps.Add(new FTEStepAction(() =>
        {
            // The mask is switched on after the slot click and before the NPC appears. The guide
            // ends on the speak step.
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.fighting_arena.desc") }));
    }

}
