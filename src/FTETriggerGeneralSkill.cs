/*
 * Runs the general skill guide: the assistant speaks three lines, the player clicks the skill
 * upgrade button, and the assistant speaks once more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FTETriggerGeneralSkill : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom,new List<string>() { DI18n.T("Trigger_FTE.general_skill.step_1"), DI18n.T("Trigger_FTE.general_skill.step_2"), DI18n.T("Trigger_FTE.general_skill.step_3") },true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepUIClick_Trigger(
                                            "UpgradeSkillButton",
                                            false)
                );
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("Trigger_FTE.general_skill.step_4") },true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }




    /// <summary>
    /// Steps run only when the player owns at least one general; otherwise the coroutine ends at
    /// once.
    /// </summary>
    public override IEnumerator Exec()
    {
        if (App.ProxyMgr.GeneralProxy.GetGeneralCount() > 0)
        {
            yield return DoExec();
        }
        else
        {

        }
    }
}
