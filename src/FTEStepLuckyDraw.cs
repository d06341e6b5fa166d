/*
 * Guides the tutorial through the lucky draw. Exec builds an ordered list of sub-steps and runs
 * them one after another. The sub-steps focus and click a city slot, open the draw through Lua
 * events, show NPC lines and guide a free draw, then guide the back button. When step_logId is
 * above zero, log entries are sent at fixed offsets from it as each stage completes. _curStep
 * holds the running sub-step so that OnEvent can forward events to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FTEStepLuckyDraw : FTEStepBase
{
    public int slotId;
    public string generalName;
    /// <summary>
    /// With the default -1, no log actions are added; with 100, the six entries use ids 100 through
    /// 105.
    /// </summary>
    public int step_logId = -1;
    private FTEStepBase _curStep;
    private List<FTEStepBase> _steps = new List<FTEStepBase>();
    public override IEnumerator Exec()
    {
        _steps.Add(new FTEStepCitySlotFocus(slotId));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>
            {
                FTEModule.SendFteEventLog((int)step_logId, 0, true);
            }));
        }
        _steps.Add(new FTEStepCitySlotClick(slotId));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>
            {
                FTEModule.SendFteEventLog(step_logId + 1, 0, true);
            }));
        }
        _steps.Add(new FTEStepWait(1.2f));
        _steps.Add(new FTEStepAction(() =>
        {
            // The mask is turned on and the UI response check is cleared before the draw view is
            // handed to Lua.
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
            SingleInstanceComponent<FTEMask>.Get().ClearUIResponsbleCheck();
        }));
        _steps.Add(new FTEStepAction(() =>
        {
            // The trigger's game object is passed as the root for the luckyDrawFTE Lua event.
            GameObject root = SingleInstanceComponent<FTEMask>.Get().GetTrigger("LuckyDraw_OpenSuperDraw").gameObject;
            App.EventMgr.PostLuaEvent("luckyDrawFTE", root);
        }));
        _steps.Add(new FTEStepWait(1.2f));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Right, DI18n.T("fte.dialog.event22"), true));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>
            {
                FTEModule.SendFteEventLog(step_logId + 2, 0, true);
            }));
        }
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.RightBottom));
        _steps.Add(new FTEStepAction(() =>
        {
            FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("LuckyDraw_DrawFree");
            // The hole sits 120 pixels right of the free-draw trigger's screen point.
            Vector2 triggerPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + new Vector3(120f, 0f);
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(triggerPos);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("LuckyDraw_DrawFree"));
        if (step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>
            {
                FTEModule.SendFteEventLog(step_logId + 3, 0, true);
            }));
        }
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));

        // The draw is started in Lua and FakeReceivedAllRCs is called; the 3 second wait after
        // this covers the draw before the NPC event.
        _steps.Add(new FTEStepAction(() =>
        {
            App.EventMgr.PostLuaEvent("luckyDrawFTEDraw", null);
            // 生成假数据
            App.SocketMgr.FakeReceivedAllRCs();
        }));
        _steps.Add(new FTEStepWait(3));
        _steps.Add(new FTEStepAction(() =>
        {
            App.EventMgr.PostLuaEvent("luckyDrawFTENPC", null);
        }));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Right, DI18n.T("fte.dialog.event23"), true));
        if(step_logId > 0)
        {
            _steps.Add(new FTEStepAction(() =>
            {
                FTEModule.SendFteEventLog(step_logId + 4, 0, true);
            }));
        }
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.RightBottom));
        _steps.Add(new FTEStepAction(() =>
        {
            FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("LuckyDraw_Back");
            // The hole is offset 10 pixels right and 40 down from the back trigger's screen point.
            Vector2 triggerPos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + new Vector3(10f, -40f);
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(triggerPos);
        }));
        // On click, the lucky draw view is closed and the last log entry, at offset 5, is sent.
        _steps.Add(new FTEStepUIClick_Trigger("LuckyDraw_Back", true, null, (obj) =>
        {
            GameUtils.ShowLuckDraw(false);
            if(step_logId > 0)
            {
                FTEModule.SendFteEventLog(step_logId + 5, 0, true);
            }
        }));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
        // Each sub-step becomes current before it is yielded, so OnEvent forwards to the step that
        // is waiting.
        foreach (var step in _steps)
        {
            _curStep = step;
            yield return _curStep.Exec();
        }
    }

    public override void OnEvent(EventId eventId, object param)
    {
        if (_curStep != null)
        {
            _curStep.OnEvent(eventId, param);
        }
    }
}
