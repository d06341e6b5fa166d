/*
 * Queues a guide in which the assistant NPC explains robbing resources on the map and then hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_desireResourceRob : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInMapScene)
        {
            // The switch happens immediately during loading rather than as a step; the queued 1.5
            // second wait stands in for it.
            GameUtils.SwitchToMapScene();
            _steps.Add(new FTEStepWait(1.5f));
        }
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string> { DI18n.T("dialog.guide_book.desire_resource_rob.desc") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
