/*
 * Leads the player from the event menu's inventory button to the common inventory entry, then lets
 * the assistant NPC explain treasure. The steps open the event menu on the item shop view, wait
 * 1.5 seconds, click the inventory button, switch to the inventory filter, click the common entry,
 * and then show, speak and hide the NPC.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_boringTreasure : FTETriggerBaseTask
{
    public FTETriggerGuide_boringTreasure()
    {
    }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.MainChrome.OpenEventMenu(
                GUIViewId.ItemShopView, null, false);
        }));
        _steps.Add(new FTEStepWait(1.5f));
        _steps.Add(new FTEGuideDialogClick(
            "InventoryButton",
            () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.MainChrome.OpenEventMenu(
                GUIViewId.ItemShopView, ItemFilterType.Inventory);
            // The filter is passed both as the open argument and as a posted
            // ItemShopViewSwitchFilter event. The first action in this guide had already opened
            // the same view with no filter.
            App.EventMgr.Post(EventId.ItemShopViewSwitchFilter, ItemFilterType.Inventory);
        }));
        _steps.Add(new FTEGuideDialogClick(
            "eventMenuIncentoryCommon",
            () => { Interrupt(); }, new Vector3(30f, 0)));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.boring_treasure.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
