/// <summary>
/// Opens the event menu on the item shop, waits 1.5 seconds and points to the mystery shop entry.
/// It then reopens the shop with the MysteryShop filter while the assistant NPC describes it.
/// </summary>
public class FTETriggerGuide_desireMistoryShop : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, null, false); }));
        _steps.Add(new FTEStepWait(1.5f));
        _steps.Add(new FTEGuideDialogClick("eventMenuMistoryShop", () => { Interrupt(); }));
        // The filter is applied only after the click step on the mystery shop entry.
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, ItemFilterType.MysteryShop); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_general_mysteryshop.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
