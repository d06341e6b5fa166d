/// <summary>
/// Opens the event menu on the item shop, waits 1.5 seconds and points to the quest channel. It
/// then opens the quest view, and the assistant NPC explains player experience from quests.
/// </summary>
public class FTETriggerGuide_desirePlayerExp : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, null, false); }));
        _steps.Add(new FTEStepWait(1.5f));
        _steps.Add(new FTEGuideDialogClick("eventMenuChannelQuest", () => { Interrupt(); }));
        // The quest view opens only after the quest channel click step.
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.QuestView, null); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_player_exp_quest.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
