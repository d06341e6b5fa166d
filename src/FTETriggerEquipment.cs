/*
 * Builds the fixed step list for the equipment guide, and the steps run in the order they are
 * added. The player goes through three clicks in the equipment screen, closes the event menu, goes
 * to the city and opens city slot 112. Clicks on worn equipment and smelting follow, with
 * assistant speech between the groups.
 */
using System.Collections.Generic;
using UnityEngine;
using GDSKit;
public class FTETriggerEquipment : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant));
        // DI18n.T resolves each key while the list is built, not when the step runs, and the lines
        // are shown in list order.
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>(){ DI18n.T("trigger_fte.equipment_step_1"),DI18n.T("trigger_fte.equipment_step_2"), },true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepUIClick_Trigger("EquipmentSlotButton"));
        _steps.Add(new FTEStepUIClick_Trigger("EquipmentSelectButton"));
        _steps.Add(new FTEStepUIClick_Trigger("EquipmentPutonButton"));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("trigger_fte.equipment_step_3") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepAction(delegate
        {
            App.GUIMgr.MainChrome.CloseEventMenu();
        }));
        // Checked once, while building: if the player is already in the city scene then, no load
        // step is added even if they leave later.
        if (!App.SceneMgr.IsInCityScene)
        {
            _steps.Add(new FTEStepLoadCity(true));
        }

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom,new List<string>(){ DI18n.T("trigger_fte.equipment_step_4") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepCitySlotFocus(112));
        _steps.Add(new FTEStepCitySlotClick(112));
        // Turns the mask back on after the slot click, before the next speech.
        _steps.Add(new FTEStepAction(delegate
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("trigger_fte.equipment_step_5") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepUIClick_Trigger("EquipmentWearing"));
        _steps.Add(new FTEStepUIClick_Trigger("EquipmentGotoSmelt"));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("trigger_fte.equipment_step_6"),
                                                                                         DI18n.T("trigger_fte.equipment_step_7") },true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepUIClick_Trigger("EquipmentSmeltMaterial"));
        _steps.Add(new FTEStepUIClick_Trigger("EquipmentSmeltButton", false));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom,new List<string>(){ DI18n.T("trigger_fte.equipment_step_8") }, true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));




    }
	



}
