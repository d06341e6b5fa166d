/// <summary>
/// Switches to the map scene if needed. The assistant NPC then shows, speaks the evolve rune PvE
/// description and hides.
/// </summary>
public class FTETriggerGuide_desireEvolovePve : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        if (!App.SceneMgr.IsInMapScene)
        {
            // The switch happens during loading; only the 1.5 second wait is queued as a step.
            GameUtils.SwitchToMapScene();
            _steps.Add(new FTEStepWait(1.5f));
        }
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_evolverune_pve.desc") }));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
    }
}
