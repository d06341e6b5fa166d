/*
 * Moves the map toward the nearest super PVE coordinate as soon as the steps are built. The queued
 * steps wait for that move to finish, have the assistant speak, and require a tap on that
 * coordinate. They then guide taps on two attack buttons, first in the map info view and then in
 * the info dialog, placing an arrow or highlight at a screen offset from each button.
 * mHasMoveToMapFinish is the state shared between the MoveTo callback and the first wait step.
 */
using proto_structs;
using UnityEngine;

public class FTETriggerSupperPve : FTETriggerBaseTask {
    /// <summary>
    /// Set to true only by the MoveTo completion callback and polled by the first wait step.
    /// Nothing resets it, so each instance serves a single run.
    /// </summary>
    private bool mHasMoveToMapFinish = false;
    public override void LoadFTEGDS() {
        base.LoadFTEGDS();
		App.GUIMgr.MainChrome.CloseEventMenu();
		// Computed once and used by both MoveTo and the coordinate click step, so both refer to
		// the same target.
		Coord superPveCoord = OfflineDataHooker.NearestSuperPVECoord(App.ProxyMgr.CityProxy.city.Coord(), 1);
        // The move starts during LoadFTEGDS, not as a step. It may finish before or after the
        // sequence begins, and the wait step handles both cases by checking the flag.
        App.ProxyMgr.MapProxy.MoveTo(superPveCoord, () => {
            mHasMoveToMapFinish = true;
        });
        // The ref parameter is ignored; the condition depends only on the field.
        _steps.Add(new FTEStepWaitState<bool>((ref bool param) => { return mHasMoveToMapFinish; }));
		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
		_steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, DI18n.T("trigger_fte.super_pve.step_1"), true));
		_steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, DI18n.T("trigger_fte.super_pve.step_2"), true));
		_steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepMapCoordClick(
            () => { 
                return superPveCoord; 
            }
            , true, true));
        _steps.Add(new FTEStepAction(() => {
            AppEnv.SceneGestureEnabled = false;
        }));
        _steps.Add(new FTEStepWait(1));
        _steps.Add(new FTEStepAction(() => {
            // The highlight centre is the button's world position projected by the GUI camera and
            // shifted by (35, -40) pixels, and the arrow sits 50 pixels above it. For example, a
            // button at (600, 300) gives the hollow at (635, 260) and the arrow at (635, 310).
            var targetAttackButton = SingleInstanceComponent<FTEMask>.Get().GetTrigger("MapPVESpaceInfoViewAttackButton");
            targetAttackButton.arrow_offset = new Vector3(-250,0);
            var clickTarget = (Vector2)(App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(targetAttackButton.transform.position) + new Vector3(35, -40));
            SingleInstanceComponent<FTEMask>.Get().SetArrowScreenPosition(clickTarget + new Vector2(0, 50));
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(clickTarget, 0.2f);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("MapPVESpaceInfoViewAttackButton"));
        // Runs after the attack tap. It removes the arrow and hollow and turns scene gestures back
        // on, ending the stretch begun before the one-second wait.
        _steps.Add(new FTEStepAction(() => {
            SingleInstanceComponent<FTEMask>.Get().HideArrow();
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
            AppEnv.SceneGestureEnabled = true;
        }));
		_steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
		_steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, DI18n.T("trigger_fte.super_pve.step_3"), true));
		_steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, DI18n.T("trigger_fte.super_pve.step_4"), true));
		_steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepAction(() => {
            var targetAttackButton = SingleInstanceComponent<FTEMask>.Get().GetTrigger("PveSpaceInfoDialogAttackButton");
            // Same projection as above with a (120, -20) offset and no arrow. A button at (600,
            // 300) puts the hollow at (720, 280).
            var clickTarget = (Vector2)(App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(targetAttackButton.transform.position) + new Vector3(120, -20));
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(clickTarget, 0.2f);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("PveSpaceInfoDialogAttackButton"));
        
        // Clears the highlight left by the second attack-button step.
        _steps.Add(new FTEStepAction(() => {
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
    }
}
