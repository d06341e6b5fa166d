/*
 * Sends the player to the city scene when they are not there at build time, focuses and clicks
 * city slot 113, turns the FTE mask on, and lets the assistant NPC explain game levels. The focus
 * step and the click step get the same slot id. The click step's callback only calls the inherited
 * Interrupt().
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_developGameLevel : FTETriggerBaseTask
{
    public FTETriggerGuide_developGameLevel()
    {
    }
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity());                                          // quit after loaded
        }
        _steps.Add(new FTEStepCitySlotFocus(113));                                    // move camera to army room
        _steps.Add(new FTEStepCitySlotClick(
            113,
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
            new List<string>() { DI18n.T("dialog.guide_book.develop_game_level.desc") }));
    }
}
