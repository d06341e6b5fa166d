/*
 * Queues a guide in which the assistant NPC explains resource gathering on the map and then hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_desireResourceGather : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInMapScene)
        {
            // The scene switch starts at once while loading, not as a queued step; only the 1.5
            // second wait is queued in its place.
            GameUtils.SwitchToMapScene();
            _steps.Add(new FTEStepWait(1.5f));
        }
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string> { DI18n.T("dialog.guide_book.desire_resource_gather.desc") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
