/*
 * Switches to the map scene if needed, waits, and then lets the assistant NPC explain PvE attacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_figntingPve : FTETriggerBaseTask
{
    public FTETriggerGuide_figntingPve() { }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInMapScene)
        {
            GameUtils.SwitchToMapScene();
            _steps.Add(new FTEStepWait(1.5f));
        }
        // This wait is queued in every case. After a scene switch the NPC shows only after 1.5 +
        // 2.0 = 3.5 seconds of wait steps; otherwise it shows after 2.0 seconds.
        _steps.Add(new FTEStepWait(2.0f));
        _steps.Add(new FTEStepNPCShow(
                FTEMask.Position.LeftBottom,
                FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.fighting_attack_pve.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
