/*
 * Builds the arena tutorial script on top of the base task's opening step. An NPC speaks at the
 * bottom left between guided actions: focusing and clicking city slot 111, clicking the squad
 * button, then clicking the dialog close button. Each speech holds one localized line and is
 * wrapped in show and hide steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerArena : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        // Called first so the base step, which hides the mask and clears the focus, runs before
        // any arena step.
        base.LoadFTEGDS();

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("trigger_fte.arena.step_1") }));

        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepCitySlotFocus(111));
        _steps.Add(new FTEStepCitySlotClick(111, null));
        _steps.Add(new FTEStepAction(() =>
        {
            // Restores the full mask after the slot click, before the next NPC speech.
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("trigger_fte.arena.step_2") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        // The literal names equal the values of FTETriggerDefine.ArenaSquadButton and
        // DialogTemplateCloseButton.
        _steps.Add(new FTEStepUIClick_Trigger("buttonSquad", true));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("trigger_fte.arena.step_3") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepUIClick_Trigger("DialogTemplateCloseButton", true));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("trigger_fte.arena.step_4") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
