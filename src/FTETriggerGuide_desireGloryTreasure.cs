/// <summary>
/// Opens the event menu on the item shop, waits 1.5 seconds and points to the inventory button. It
/// then switches the shop to the inventory filter and points to the common inventory entry. The
/// assistant NPC closes the guide with the glory treasure description.
/// </summary>
public class FTETriggerGuide_desireGloryTreasure : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, null, false); }));
        _steps.Add(new FTEStepWait(1.5f));
        _steps.Add(new FTEGuideDialogClick("InventoryButton", () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() => 
        { 
            // The shop is opened on the Inventory filter, and ItemShopViewSwitchFilter is posted
            // with the same filter in the same step.
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, ItemFilterType.Inventory); 
            App.EventMgr.Post(EventId.ItemShopViewSwitchFilter, ItemFilterType.Inventory);
        }));
        _steps.Add(new FTEGuideDialogClick("eventMenuIncentoryCommon", () => { Interrupt(); }, new UnityEngine.Vector3(30f, 0f, 0f)));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_glory_treasure.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
