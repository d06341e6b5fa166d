/*
 * Guides the player through training infantry at a city slot, built like the building step: it
 * fills a list of child steps, runs them in order, and forwards events only to the running one.
 * The player opens the slot, presses the custom button, waits for the event menu and presses the
 * first infantry train button. Fake responses then start a three-second job and FTEStepTrainFinish
 * runs. More fake responses charge gold, complete the job and add troops before the event menu
 * closes.
 */
using System.Collections;
using System.Collections.Generic;
using common;
using Newtonsoft.Json;
using proto_structs;
using UnityEngine;

public class FTEStepTraining : FTEStepBase {
    public int slotId;

    FTEStepBase _curStep;
    private List<FTEStepBase> _steps = new List<FTEStepBase>();
    public int step_logId = -1;

    public FTEStepTraining() :
        base() { }

    public override IEnumerator Exec () {
        // The action closures below capture these locals, so the fake job, its completion and the
        // fake city data share one id and one troop type.
        string troopName = "infantry";
        var fakeTrainJobId = "fakeTrainJob001";
        int trainDuration = 3;

        _steps.Add(new FTEStepCitySlotFocus(slotId));
        _steps.Add(new FTEStepCitySlotClick(slotId));
        // Logs go out at step_logId, +1 and +2 only when it is above zero.
        if (step_logId > 0) {
            _steps.Add(new FTEStepAction(() => {
                FTEModule.SendFteEventLog(step_logId);
            }));
        }

        _steps.Add(new FTEStepWait(1));
        _steps.Add(new FTEStepAction(()=>{
            var btn = SingleInstanceComponent<FTEMask>.Get().GetTrigger("CityInfoViewCustomButton");
            // The arrow is drawn 250 to the left of the button, and the hollow is shifted 90 right
            // and 40 down from the button's screen point.
            btn.arrow_offset = new Vector3(-250f, 0f);
            var pos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(btn.transform.position) + new Vector3(+90, -40, 0);

            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(pos, .2f);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("CityInfoViewCustomButton"));
        if (step_logId > 0) {
            _steps.Add(new FTEStepAction(() => {
                FTEModule.SendFteEventLog(step_logId + 1);
            }));
        }

        _steps.Add(new FTEStepAction(()=>{
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
        // The train button is looked up only after the event menu reports that it is open.
        _steps.Add(new FTEStepWaitAnyEvent(new EventId[] { EventId.EventMenuOpened }));
        _steps.Add(new FTEStepAction(()=>{
            var btn = SingleInstanceComponent<FTEMask>.Get().GetTrigger("TroopTrainingViewTrainButton_infantry_1");
            var screenPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(btn.transform.position);

            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(screenPos, .2f);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("TroopTrainingViewTrainButton_infantry_1"));
        if (step_logId > 0) {
            _steps.Add(new FTEStepAction(() => {
                FTEModule.SendFteEventLog(step_logId + 2);
            }));
        }

        _steps.Add(new FTEStepAction(()=>{
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));

        _steps.Add(new FTEStepAction(()=>{
            var fakeJob = new RpJobInfo();
            fakeJob.id = fakeTrainJobId;
            var args = new JobVO.TrainingJobArgs();
            args.level = 1;
            // Quantity 6 matches the 6 passed to FakeCityWithTraining below.
            args.quantity = 6;
            args.type = troopName;
            fakeJob.args = JsonConvert.SerializeObject(args);
            fakeJob.type = 4;
            fakeJob.duration = (uint)trainDuration;
            // With a duration of 3, runAt is the current server time plus 3.
            fakeJob.runAt = App.ProxyMgr.ApplicationProxy.CurrentServerTime + fakeJob.duration;
            App.SocketMgr.FakeDispatch(ResponseId.JOB_INFO, fakeJob);
            App.SocketMgr.FakeDispatch(ResponseId.CITY, OfflineDataHooker.FakeCityWithTraining(troopName, 6));
            App.SocketMgr.FakeReceivedAllRCs();
        }));

        _steps.Add(new FTEStepWait(.5f));
        _steps.Add(new FTEStepTrainFinish());

        _steps.Add(new FTEStepAction(()=>{
            // The gold cost is faked with the same job id before the completion is dispatched.
            App.SocketMgr.FakeDispatch(ResponseId.PLAYER, OfflineDataHooker.FakePlayerWithGoldCost(fakeTrainJobId));
            var fakeJob = new RpJobComplete();
            fakeJob.completedJobId = fakeTrainJobId;
            App.SocketMgr.FakeDispatch(ResponseId.JOB_COMPLETE, fakeJob);
            OfflineDataHooker.FakeTroops(FTEStepSavePoint.TRAINSOLDIER);

            App.SocketMgr.FakeReceivedAllRCs();
            // The mask comes back and the UI response check is cleared once the fake data has been
            // dispatched.
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
            SingleInstanceComponent<FTEMask>.Get().ClearUIResponsbleCheck();

        }));
        _steps.Add(new FTEStepWait(1));

        _steps.Add(new FTEStepAction(()=>{
            App.GUIMgr.MainChrome.CloseEventMenu();
        }));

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
