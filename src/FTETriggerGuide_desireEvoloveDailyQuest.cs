/// <summary>
/// Points to the main chrome daily quest button and posts a dailyActivity "active" Lua event. It
/// then points to the quest tab of the daily activity layout, and the assistant NPC explains evolve
/// rune daily quests.
/// </summary>
public class FTETriggerGuide_desireEvoloveDailyQuest : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEGuideMainChromeClick("TopLeftMenuDailyQuest", () => { Interrupt(); }));
        // The event is posted between the two click steps, after the menu button and before the
        // quest tab.
        _steps.Add(new FTEStepAction(() => { App.EventMgr.PostLuaEvent("dailyActivity", "active"); }));
        _steps.Add(new FTEGuideDialogClick("DailyActivityLayoutBtnTglQuest", () => { Interrupt(); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_evolverune_daily_quest.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
