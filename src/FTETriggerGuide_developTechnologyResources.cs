/*
 * Guides the player through the event menu's research channel to the resource research upgrade,
 * then lets the assistant NPC explain technology research. The steps open the event menu on the
 * item shop view, wait 1.5 seconds, click the research channel, open ResearchView, wait half a
 * second, click the resource research button, and reopen ResearchView. The NPC then shows, speaks
 * and hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_developTechnologyResources : FTETriggerBaseTask
{
    bool condition_isOpenDecompose;

    public FTETriggerGuide_developTechnologyResources()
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
        // This half-second wait comes between the action that opens ResearchView and the guided
        // click on the button inside it.
        _steps.Add(new FTEStepWait(.5f));
        _steps.Add(new FTEGuideDialogClick(
            "UpgradeResourceResearchButton",
            () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ResearchView, "null", false);
        }));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.develop_research_technology.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }

}
