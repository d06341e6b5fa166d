/*
 * Queues a guided sequence for creating a secondary city. The assistant speaks, city slot 104 is
 * focused and clicked, and the player must tap the military option. Then come another line, the
 * economy option and two more lines. Localized lines play in queued order: step_1, step_3, step_2,
 * step_4.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class FTETriggerOuterCity : FTETriggerBaseTask {
    public override void LoadFTEGDS() {
        base.LoadFTEGDS();

		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.secondary_city.step_1") }));

		_steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
		// The focus step and the click step take the same slot number. Changing one without the
		// other points them at different slots.
		_steps.Add(new FTEStepCitySlotFocus(104));
        _steps.Add(new FTEStepCitySlotClick(104));
        _steps.Add(new FTEStepUIClick_Trigger("OuterCityCreateSelectMilitary"));

		// The assistant stays shown from here until the hide after step_4, including during the
		// economy tap.
		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.secondary_city.step_3") }));
        _steps.Add(new FTEStepUIClick_Trigger("OuterCityCreateSelectEconomy"));
		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.secondary_city.step_2") }));
		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.secondary_city.step_4") }));
		_steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
	}
}
