/*
 * Sends the player to the city when the scene check fails at build time, then focuses and clicks
 * city slot 104, turns the FTE mask on, and lets the assistant NPC explain secondary buildings.
 * The sequence matches the other city-slot guides here; only the slot id and the text key differ.
 */
using System.Collections.Generic;

public class FTETriggerGuide_developSecondary : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());                                          // quit after loaded
        }
        _steps.Add(new FTEStepCitySlotFocus(104));
        _steps.Add(new FTEStepCitySlotClick(
            104,
            () =>
            {
                Interrupt();                                                           // error condition
            }));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom, 
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom, 
            new List<string>() { DI18n.T("dialog.guide_book.develop_build_secondary.desc") }));
    }

}
