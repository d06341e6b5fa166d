/*
 * Guides the player to the chat menu on the main chrome, opens the full chat dialog, and lets the
 * assistant NPC explain chat. The guided click gets two offset vectors. After it, an action opens
 * newChatFullMenu, and a half-second wait comes before the NPC show, speak and hide steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class FTETriggerGuide_boringChat : FTETriggerBaseTask
{
    public FTETriggerGuide_boringChat()
    {
    }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEGuideMainChromeClick(
            "mainChromeChatMenu",
            () => { Interrupt(); },
            new Vector3(0, -25f),
            new Vector3(350f, 0)));
        _steps.Add(new FTEStepAction(() =>
        {
            App.GUIMgr.OpenDialog(GUIDialogId.newChatFullMenu);
        }));
        _steps.Add(new FTEStepWait(.5f));
        _steps.Add(new FTEStepNPCShow(
            FTEMask.Position.LeftBottom,
            FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(
            FTEMask.Position.LeftBottom,
            new List<string>() { DI18n.T("dialog.guide_book.boring_chat.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
