/// <summary>
/// Points to the main chrome player info button and opens the player info dialog for the player's
/// own id. After half a second it points to the nobility button and then the glory purchase entry.
/// The assistant NPC closes the guide with the glory exchange description.
/// </summary>
public class FTETriggerGuide_desireGloryExchange : FTETriggerBaseTask
{
    bool condition_isOpenDecompose = false; 
    UnityEngine.Vector2 slotScreenPos = UnityEngine.Vector2.zero;
    int recvSlotClicked = 0;
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEGuideMainChromeClick("mainChromePlayerInfoView", () => { Interrupt(); }, new UnityEngine.Vector3(10f, -50f), new UnityEngine.Vector3(50f, 0f, 0f)));
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, App.ProxyMgr.PlayerProxy.player.id); }));
        // The half-second wait sits between opening the dialog and looking for the nobility button
        // inside it.
        _steps.Add(new FTEStepWait(0.5f));
        _steps.Add(new FTEGuideDialogClick("NobilityClickNobilityButton", () => { Interrupt(); }, new UnityEngine.Vector3(50f, 0f, 0f)));
        _steps.Add(new FTEGuideDialogClick("playerInfoMenuBuyGroly", () => { Interrupt(); }));
        
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_glory_glory_exchange.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
