/*
 * Queues a guided sequence for the inventory. After a one-second pause the assistant speaks a
 * localized line. The player must then tap the "InventoryButton" trigger, which opens the item
 * shop on its inventory filter. A second line follows. LoadFTEGDS only appends steps to _steps in
 * play order and runs none of them.
 */
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class FTETriggerInventory : FTETriggerBaseTask {
    public override void LoadFTEGDS() {
        base.LoadFTEGDS();

        _steps.Add(new FTEStepWait(1.0f));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_FTE.use_item.step_1") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        // The tap callback does two things with the same ItemFilterType.Inventory value: it opens
        // the ItemShopView through the main chrome, and it posts ItemShopViewSwitchFilter.
        _steps.Add(new FTEStepUIClick_Trigger("InventoryButton", true, status => {
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, ItemFilterType.Inventory);
            App.EventMgr.Post(EventId.ItemShopViewSwitchFilter, ItemFilterType.Inventory);
        }));
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));

        _steps.Add(new FTEStepNPCSpeak((FTEMask.Position)2, new List<string>() { DI18n.T("trigger_FTE.use_item.step_2") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
