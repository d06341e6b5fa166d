/*
 * Runs the general experience guide. The branch is chosen while the steps are built, from whether
 * UpgradeGeneralButton is enabled. Enabled adds a click on it between two speeches, and disabled
 * adds one other speech. Exec runs it only when the player owns a general.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FTETriggerGeneralManagement : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("Trigger_FTE.general_exp.step_1") },true));

        // The trigger must already be registered with the mask when LoadFTEGDS runs, because its
        // button state is read at once.
        FTETrigger upgradeExpButtonTrigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("UpgradeGeneralButton");

        if (upgradeExpButtonTrigger.GetComponent<UIButton>().isEnabled)
        {
            _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("Trigger_FTE.general_exp.step_3") }, true));
            _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
            _steps.Add(new FTEStepUIClick_Trigger("UpgradeGeneralButton"));
            _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
            _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("Trigger_FTE.general_exp.step_4") }, true));
        }
        else
        {
            _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("Trigger_FTE.general_exp.step_2") }, true));
        }

        // Hides the assistant for both branches.
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        
    }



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
