/// <summary>
/// Opens the event menu on the item shop, waits 1.5 seconds and points to the general channel. It
/// then opens the general view and points to its decompose button. The assistant NPC closes the
/// guide with the evolve rune decompose description.
/// </summary>
public class FTETriggerGuide_desireEvoloveDecompose : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepAction(() => { App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, null, false); }));
        _steps.Add(new FTEStepWait(1.5f));
        _steps.Add(new FTEGuideDialogClick("eventMenuChannelGeneral", () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() => 
        {
            // Only Item1 is set, so the general view gets "general_level" as its first value, and
            // the other two items keep their defaults.
            var param = new Tupple<string, string, string>();
            param.Item1= "general_level";
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.GeneralView, param, false);
        }));
        _steps.Add(new FTEGuideDialogClick("DecomposeButton", () => { Interrupt(); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_evolverune_decompose.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
