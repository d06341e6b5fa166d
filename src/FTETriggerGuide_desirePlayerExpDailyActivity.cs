/*
 * Queues a guide that opens the daily-quest menu, posts the "dailyActivity" Lua event, and has the
 * assistant NPC explain player experience from daily activity before hiding it; unlike the glory
 * variant, no tab is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_desirePlayerExpDailyActivity : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEGuideMainChromeClick("TopLeftMenuDailyQuest", () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() => App.EventMgr.PostLuaEvent("dailyActivity", new object[] { "active" })));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, string.Empty));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.RightBottom, new List<string> { DI18n.T("dialog.guide_book.desire_player_exp_daily_activity.desc") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
