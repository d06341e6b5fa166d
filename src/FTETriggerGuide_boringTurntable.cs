/*
 * Brings the player into the city if needed, focuses and clicks city slot 103, turns the FTE mask
 * on, and lets the assistant NPC speak about the turntable. The city scene check runs once, while
 * the steps are built. So FTEStepLoadCity is queued only when the player is outside the city at
 * that moment.
 */
using System.Collections.Generic;

public class FTETriggerGuide_boringTurntable : FTETriggerBaseTask
{
    public FTETriggerGuide_boringTurntable()
    {
    }
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();

        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());                                          // quit after loaded
        }
        _steps.Add(new FTEStepCitySlotFocus(103));
        _steps.Add(new FTEStepCitySlotClick(
            103,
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
            new List<string>() { DI18n.T("dialog.guide_book.boring_turntable.desc") }));
    }
}
