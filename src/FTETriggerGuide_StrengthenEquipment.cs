/*
 * Takes the player to city slot 112 and shows the assistant's strengthen-equipment hint.
 */
using System.Collections.Generic;
using UnityEngine;
public class FTETriggerGuide_StrengthenEquipment : FTETriggerBaseTask
{
    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
       
        #region  城内
        // Decided while building: the load step is added only if the player is outside the city
        // scene at that moment.
        if (!App.SceneMgr.IsInCityScene)
        {
           _steps.Add(new FTEStepLoadCity(true)); 
        }
        #endregion

        #region  进入装备
        _steps.Add(new FTEStepCitySlotFocus(112));
        // This delegate calls Interrupt, ending the guide whenever the click step invokes it.
        _steps.Add(new FTEStepCitySlotClick(112, delegate
        {
            Interrupt();
        }));
        _steps.Add(new FTEStepAction(delegate
        {
            SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        }));
        #endregion


        #region  装备熔炉
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("dialog.guide_book.stronger_strengthen_equipment.desc") },true ));
        #endregion






    }



}
