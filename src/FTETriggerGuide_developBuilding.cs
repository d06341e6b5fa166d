/*
 * Takes the player to the city if needed, focuses and clicks city slot 1, turns the FTE mask on,
 * and lets the assistant NPC explain building upgrades. The list ends on the speak step, with no
 * NPC hide step.
 */
using System.Collections.Generic;

public class FTETriggerGuide_developBuilding : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();

        // This is checked only once, when the steps are built. If the player is already in the
        // city, no load step is queued and the focus step comes first.
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());                                          // quit after loaded
        }
        _steps.Add(new FTEStepCitySlotFocus(1));                                      // move camera to wall
        _steps.Add(new FTEStepCitySlotClick(
            1,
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
            new List<string>() { DI18n.T("dialog.guide_book.develop_upgrade_building.desc") }));
    }
}
