/*
 * Posts FTENobilityStart at once, then queues a guided sequence. Scene gestures are turned off,
 * the assistant introduces the topic, and the player must tap the player head and then the
 * nobility button. Two more lines follow, and gestures are turned back on at the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerNobility : FTETriggerBaseTask {
    public override void LoadFTEGDS() {
        base.LoadFTEGDS();

        // This event is posted during LoadFTEGDS, before any queued step has run.
        App.EventMgr.Post(EventId.FTENobilityStart);
        // Gestures are disabled as a step, so the change happens only when the sequence reaches
        // it. The step at the end of the list turns them back on.
        _steps.Add(new FTEStepAction(() => {
            AppEnv.SceneGestureEnabled = false;
        }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.player_nobility.step_1") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        // Both taps are waited for in list order. Each one names the trigger it expects.
        _steps.Add(new FTEStepUIClick_Trigger("NobilityClickPlayerHead"));
        _steps.Add(new FTEStepUIClick_Trigger("NobilityClickNobilityButton"));
		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));

		_steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.player_nobility.step_2") }));
        _steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_fte.player_nobility.step_3") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepAction(() => {
            AppEnv.SceneGestureEnabled = true;
        }));
    }
}
