/*
 * Walks the player through building one building by queuing child steps and running them in order.
 * The player focuses and clicks the city slot, then presses the build button under a hollow
 * highlight. Fake server responses then make the client show a running job, the player finishes
 * it, and more fake responses complete it. OnEvent passes events only to the step that is
 * currently running. The public fields must be set before Exec.
 */
using common;
using GDSKit;
using Newtonsoft.Json;
using proto_structs;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FTEStepBuilding : FTEStepBase {
    FTEStepBase _curStep;
    public string buildingName;
    public int buildingLv;
    public int slotId;
    public Dictionary<uint, uint> buildingLevels;
    private List<FTEStepBase> _steps = new List<FTEStepBase>();

    public int step_logId = -1;

    public FTEStepBuilding() :
        base() { }

    public override IEnumerator Exec () {
		// The fake job and its completion use this same id, so the completion refers to the job
		// dispatched earlier.
		var fakeJobId = "fakeJobId_building_" + slotId;

        _steps.Add(new FTEStepCitySlotFocus(slotId));
        _steps.Add(new FTEStepCitySlotClick(slotId));
        // Logs go out at step_logId, +1 and +2, and are skipped when it is zero or negative,
        // including the default -1.
        if (step_logId > 0) {
            _steps.Add(new FTEStepAction(() => {
                FTEModule.SendFteEventLog(step_logId);
            }));
        }

        _steps.Add(new FTEStepWait(.5f));
        _steps.Add(new FTEStepAction(()=>{
            var btnBuildDialog = SingleInstanceComponent<FTEMask>.Get().GetTrigger("BuildingDialogBuildButton");

			// The hollow sits 90 pixels left of the build button's screen position.
			var pos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(btnBuildDialog.transform.position) + new Vector3(-90, 0);

            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(pos, .2f);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("BuildingDialogBuildButton"));
        _steps.Add(new FTEStepAction(()=>{
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));

        if (step_logId > 0) {
            _steps.Add(new FTEStepAction(() => {
                FTEModule.SendFteEventLog(step_logId + 1);
            }));
        }

        _steps.Add(new FTEStepAction(()=>{
            var fakeJob = new RpJobInfo();
            fakeJob.id = fakeJobId;
            fakeJob.args = slotId.ToString();
            fakeJob.type = 2;
            var buildingInfo = city_building.GetInstance(buildingName, buildingLv);
            // need_time is divided by 1000 and rounded up, so 4500 becomes 5; runAt adds that to
            // the current server time.
            fakeJob.duration = (uint)Math.Ceiling( buildingInfo.need_time  / 1000.0f );
            fakeJob.runAt = App.ProxyMgr.ApplicationProxy.CurrentServerTime + fakeJob.duration;
            App.SocketMgr.FakeDispatch(ResponseId.JOB_INFO, fakeJob);
            App.SocketMgr.FakeDispatch(ResponseId.CITY, OfflineDataHooker.FakeCityWithBuilding(buildingName, buildingLv));
            App.SocketMgr.FakeReceivedAllRCs();
        }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Left, DI18n.T("fte.dialog.event12"), false, 1));

        _steps.Add(new FTEStepBuildingFinish());

        if (step_logId > 0) {
            _steps.Add(new FTEStepAction(() => {
                FTEModule.SendFteEventLog(step_logId + 2);
            }));
        }

        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepAction(()=>{
            var fakeJob = new RpJobComplete();
            fakeJob.completedJobId = fakeJobId;
            App.SocketMgr.FakeDispatch(ResponseId.JOB_COMPLETE, fakeJob);
            App.SocketMgr.FakeDispatch(ResponseId.BUILDING_LIST, OfflineDataHooker.FakeBuildingListWith(buildingLevels));

            App.SocketMgr.FakeReceivedAllRCs();
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
            SingleInstanceComponent<FTEMask>.Get().ClearUIResponsbleCheck();
        }));


        // Each child Exec is yielded as a nested enumerator, so the next step starts only after
        // the previous one ends, and _curStep marks the step that receives events.
        foreach (var step in _steps) {
            _curStep = step;
            yield return _curStep.Exec();
        }

    }

    public override void OnEvent (EventId eventId, object param) {
        if (_curStep != null) {
            _curStep.OnEvent(eventId, param);
        }
    }
}
