/*
 * Guides the player through the event menu to the troop research upgrade, then lets the assistant
 * NPC explain research. The event menu opens on the item shop view. After a 1.5 second wait the
 * research channel gets a guided click, ResearchView is opened, and after a half-second wait the
 * troop research entry gets a guided click. The NPC then shows, speaks and hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_StrengthenResearchTechnology : FTETriggerBaseTask
{
    bool condition_isOpenDecompose;

    public FTETriggerGuide_StrengthenResearchTechnology()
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
            "eventMenuChannelResearch",
            () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ResearchView);
        }));
        _steps.Add(new FTEStepWait(.5f));
        _steps.Add(new FTEGuideDialogClick(
            "UpgradeTroopResearch",
            () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            // This opens ResearchView again, this time with "troop" and false, where the earlier
            // call passed only the view id.
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ResearchView, "troop", false);
        }));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.stronger_research_technology.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }

}
