/*
 * Queues three assistant NPC lines about the daily kingdom quest and gates the whole run on that
 * quest being unlocked.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class FTETriggerKingdomQuest : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        // All three keys are translated now and go into one speak step, shown in list order.
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string> {
                                                DI18n.T("trigger_fte.daily_quest.step_1"),
                                                DI18n.T("trigger_fte.daily_quest.step_2"),
                                                DI18n.T("trigger_fte.daily_quest.step_3")
                                          }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
    public override IEnumerator Exec()
    {
        // Only when the unlock check passes does the coroutine yield DoExec; otherwise it ends at
        // once without calling DoExec.
        if (App.ProxyMgr.DailyKingdomQuestProxy.IsKingdomQuestUnlock())
        {
            yield return DoExec();
        }
        else
            yield break;
    }
}
