/*
 * Queues a long guided tour of the lucky draw: the assistant NPC introduces it, city slot 100 is
 * opened, a super draw and a ten-times draw are played through Lua events, the player is led back
 * out, and then to the ConsoleNavigationMenu0 trigger. Highlight holes for clicks are placed from
 * a named FTETrigger's screen position plus a fixed pixel offset. Scene gestures are switched off
 * for the final menu click and turned back on after it.
 */
using UnityEngine;

public class FTETriggerLuckydraw : FTETriggerBaseTask
{
    bool mHasMoveToMapFinish = false;
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, DI18n.T("trigger_fte.luckydraw.step_1"), true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepCitySlotFocus(100));
        _steps.Add(new FTEStepCitySlotClick(100));
        _steps.Add(new FTEStepWait(1.2f));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
            // The mask goes on and the UI-responsible check is cleared before Lua is asked to open
            // the super draw.
            SingleInstanceComponent<FTEMask>.Get().ClearUIResponsbleCheck();
        }));
        _steps.Add(new FTEStepAction(() =>
        {
            // The trigger is looked up when this action runs, not at load, and its GameObject is
            // handed to Lua as the event's only argument.
            GameObject clickObj = SingleInstanceComponent<FTEMask>.Get().GetTrigger("LuckyDraw_OpenSuperDraw").gameObject;
            App.EventMgr.PostLuaEvent("luckyDrawFTE", new object[] { clickObj });
        }));
        _steps.Add(new FTEStepWait(1.2f));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Right, DI18n.T("trigger_fte.luckydraw.step_3"), true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.RightBottom));
        _steps.Add(new FTEStepAction(() =>
        {
            FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("LuckyDraw_DrawTenTimes");
            // Example: a trigger at screen (400, 300) puts the hollow at (520, 300); the z from
            // WorldToScreenPoint is kept since the offset's z is 0.
            Vector3 pos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + new Vector3(120, 0); ;
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(pos);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("LuckyDraw_DrawTenTimes"));
        _steps.Add(new FTEStepAction(() =>
        {
            // The hollow is hidden right after the ten-times click so it does not stay over the
            // draw view.
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
        _steps.Add(new FTEStepAction(() =>
        {
            // Posted with null arguments; the next step waits a fixed 13 seconds rather than for
            // any signal from Lua.
            App.EventMgr.PostLuaEvent("luckyDrawFTEDrawTen", null);
        }));
        _steps.Add(new FTEStepWait(13));
        _steps.Add(new FTEStepAction(() =>
        {
            App.EventMgr.PostLuaEvent("luckyDrawFTENPC", null);
        }));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.Right, DI18n.T("trigger_fte.luckydraw.step_5"), true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.RightBottom));
        _steps.Add(new FTEStepAction(() =>
        {
            FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("LuckyDraw_Back");
            // The offset (10, -40) moves the hollow 10 pixels right and 40 pixels down in screen
            // space, where y grows upward.
            Vector3 pos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + new Vector3(10, -40);
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(pos);
        }));
        // The click's callback ignores the object it receives and closes the lucky draw view
        // through ShowLuckDraw(false).
        _steps.Add(new FTEStepUIClick_Trigger("LuckyDraw_Back", true, null, obj =>
        {
            GameUtils.ShowLuckDraw(false);
        }));
        _steps.Add(new FTEStepAction(() =>
        {
            SingleInstanceComponent<FTEMask>.Get().HideHollow();
        }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, DI18n.T("trigger_fte.luckydraw.step_7"), true));

        _steps.Add(new FTEStepAction(() =>
        {
            // Gestures stay off from here until the action after the ConsoleNavigationMenu0 click
            // turns them back on.
            AppEnv.SceneGestureEnabled = false;
        }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepAction(() =>
        {
            App.EventMgr.Post(EventId.FTEAddTriggerMarchTeamMenu, null);
            FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("ConsoleNavigationMenu0");
            // Same placement rule as the other hollows, with offset (70, -50), looked up after the
            // march-team event is posted in this action.
            Vector3 pos = App.GUIMgr.currentCamera.cachedCamera.WorldToScreenPoint(trigger.transform.position) + new Vector3(70, -50);
            SingleInstanceComponent<FTEMask>.Get().SetHollowPos(pos);
        }));
        _steps.Add(new FTEStepUIClick_Trigger("ConsoleNavigationMenu0"));
        _steps.Add(new FTEStepAction(() =>
        {
            AppEnv.SceneGestureEnabled = true;
        }));
    }
}
