/*
 * Guides the player from the event menu's training channel to the troop training view, then lets
 * the assistant NPC explain troop training. The steps open the event menu on the item shop view,
 * wait 1.5 seconds, make a guided click on the training channel, and open TroopTrainingView for a
 * camp building. The NPC then shows, speaks and hides.
 */
using System.Collections.Generic;

public class FTETriggerGuide_StrengthenTroopTranning : FTETriggerBaseTask
{
    bool condition_isOpenDecompose;

    public FTETriggerGuide_StrengthenTroopTranning()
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
            "eventMenuChannelTranning",
            () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            var param = new BuildingInfoDisplayVO();
            // The name is the enum member's text in lower case, so InfantryCamp gives
            // "infantrycamp".
            param.name = BuildingType.InfantryCamp.ToString().ToLower();
            App.GUIMgr.MainChrome.OpenEventMenu(
                GUIViewId.TroopTrainingView, param, false);
        }));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() {DI18n.T("dialog.guide_book.stronger_train_troops.desc")}));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }

}
