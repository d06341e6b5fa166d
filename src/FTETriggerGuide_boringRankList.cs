/// <summary>
/// Opens the event menu on the item shop and waits 1.5 seconds. It then points to the rank list
/// channel and switches the menu to the rank list view, while the assistant NPC speaks the rank
/// list description and hides.
/// </summary>
public class FTETriggerGuide_boringRankList : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, null, false); }));
        // The wait sits between opening the menu and looking for the channel button inside it.
        _steps.Add(new FTEStepWait(1.5f));
        _steps.Add(new FTEGuideDialogClick("eventMenuChannelRankList", () => { Interrupt(); }, new UnityEngine.Vector3(30f, 0f, 0f)));
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.RankListView, null, false); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.boring_rank_list.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
