/*
 * Guides the player from the event menu's alliance channel into the alliance view, then lets the
 * assistant NPC explain alliance growth. The event menu opens on the item shop view, and after a
 * 1.5 second wait the alliance channel gets a guided click. An action then opens AllianceView with
 * AllianceFuncMenuId.Info as its fourth argument. The NPC shows, speaks and hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_developAlliance : FTETriggerBaseTask
{
    bool condition_isOpenDecompose;

    public FTETriggerGuide_developAlliance()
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
            "eventMenuChannelAlliance",
            () => { Interrupt(); }, new Vector3(50f, 0)));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.MainChrome.OpenEventMenu(
                GUIViewId.AllianceView,
                null,
                false,
                AllianceFuncMenuId.Info);
        }));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.develop_alliance.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
