/*
 * Switches to the map scene if needed, then lets the assistant NPC explain attacking other
 * players.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_figntingPlayer : FTETriggerBaseTask
{
    public FTETriggerGuide_figntingPlayer() { }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInMapScene)
        {
            // The scene switch starts right here, while the steps are being built, and is not
            // itself a step. Only the 1.5 second wait is queued, so it comes before the NPC
            // appears.
            GameUtils.SwitchToMapScene();
            _steps.Add(new FTEStepWait(1.5f));
        }
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.fighting_attack_player.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
