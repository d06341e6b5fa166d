/// <summary>
/// Points to the border fortress button in the top-left menu and opens the camp war dialog. The
/// assistant NPC then explains the border fortress.
/// </summary>
public class FTETriggerGuide_desireGloryFortress : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEGuideMainChromeClick("TopLeftMenuBorderFortress", () => { Interrupt(); }));
        // The dialog's argument is the border fortress proxy's ifFlagShow value, read when this
        // step runs.
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.OpenDialog(GUIDialogId.CampWar, App.ProxyMgr.BorderFortressProxy.ifFlagShow); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_glory_border_fortress.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
