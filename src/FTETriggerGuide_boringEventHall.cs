/// <summary>
/// Points the player to city slot 103, loading the city first when it isn't showing. It then turns
/// on the FTE mask and has the assistant NPC speak the event hall description at the bottom left.
/// </summary>
public class FTETriggerGuide_boringEventHall : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        // The scene is checked once, while the steps are built, so the load step is queued only if
        // the city isn't already showing at that moment.
        if (!App.SceneMgr.IsInCityScene){ _steps.Add(new FTEStepLoadCity()); }
        _steps.Add(new FTEStepCitySlotFocus(103));
        _steps.Add(new FTEStepCitySlotClick(103, () => { Interrupt(); }));

        _steps.Add(new FTEStepAction(() => { SingleInstanceComponent<FTEMask>.Get().SetMask(true); }));
            
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.boring_event_hall.desc") }));
    }
}
