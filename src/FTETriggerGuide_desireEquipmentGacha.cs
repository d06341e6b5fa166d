/// <summary>
/// Points the player to city slot 100, loading the city first when needed. It then turns on the FTE
/// mask and has the assistant NPC speak the equipment gacha description.
/// </summary>
public class FTETriggerGuide_desireEquipmentGacha : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        // The city check runs when the steps are built, not when they run.
        if (!App.SceneMgr.IsInCityScene){ _steps.Add(new FTEStepLoadCity()); }
        _steps.Add(new FTEStepCitySlotFocus(100));
        _steps.Add(new FTEStepCitySlotClick(100, () => { Interrupt(); }));
        _steps.Add(new FTEStepAction(() => { SingleInstanceComponent<FTEMask>.Get().SetMask(true); }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new System.Collections.Generic.List<string> { DI18n.T("dialog.guide_book.desire_equipment_gacha.desc") }));
    }
}
