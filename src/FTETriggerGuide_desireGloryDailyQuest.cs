/*
 * Queues a guide that opens the daily-quest menu from the main chrome, switches the daily activity
 * view to its quest tab, and has the assistant NPC explain the glory daily quest before hiding it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_desireGloryDailyQuest : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEGuideMainChromeClick("TopLeftMenuDailyQuest", () => { Interrupt(); }));
        // Posts the Lua event with the single argument "active" between the menu click and the tab
        // click.
        _steps.Add(new FTEStepAction(() => App.EventMgr.PostLuaEvent("dailyActivity", new object[] { "active" })));
        _steps.Add(new FTEGuideDialogClick("DailyActivityLayoutBtnTglQuest", () => { Interrupt(); }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string>{ DI18n.T("dialog.guide_book.desire_glory_daily_quest.desc")}, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
