/*
 * Queues a guided tap on city slot 110. The assistant speaks, the city scene is loaded if it is
 * not already active, and the slot is focused and clicked. The mask is then enabled and a second
 * line is shown.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class FTETriggerTradeStation : FTETriggerBaseTask {
    public override void LoadFTEGDS() {
        base.LoadFTEGDS();

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.tap_resource.step_1") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        // Checked when the steps are built, so the decision does not change if the scene changes
        // before the step runs.
        if (!App.SceneMgr.IsInCityScene) {
            _steps.Add(new FTEStepLoadCity());
		}

		// Focus and click use the same slot number and must be changed together.
		_steps.Add(new FTEStepCitySlotFocus(110));
        _steps.Add(new FTEStepCitySlotClick(110));
        _steps.Add(new FTEStepAction(() => {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.tap_resource.step_2") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
