/// <summary>
/// Points to the main chrome daily quest button and posts a dailyActivity "active" Lua event. It
/// then points to the quest tab before the assistant NPC explains general experience from daily
/// quests.
/// </summary>
public class FTETriggerGuide_desireExpDailyQuest : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEGuideMainChromeClick("TopLeftMenuDailyQuest", () => { Interrupt(); }));
        // The Lua event is posted after the button click step and before the quest tab click step.
        _steps.Add(new FTEStepAction(() => { App.EventMgr.PostLuaEvent("dailyActivity", "active"); }));
        _steps.Add(new FTEGuideDialogClick("DailyActivityLayoutBtnTglQuest", () => { Interrupt(); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_general_exp_daily_quest.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
