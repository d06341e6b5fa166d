/*
 * Takes the player to the general screen. It opens the item shop, waits 1.5 seconds and waits for
 * a click on the general channel. Then it opens the General view with Item1 set to general_level
 * and shows the assistant's hint.
 */
using System.Collections.Generic;
using UnityEngine;
public class FTETriggerGuide_StrengthenGeneral : FTETriggerBaseTask
{
    #region  Condition
    bool condition_isOpenDecompose = false;
    #endregion

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();

        #region  进入商店界面
        _steps.Add(new FTEStepAction(delegate
        {
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.ItemShopView, null, false);
        }));
        _steps.Add(new FTEStepWait(1.5f));
        #endregion

        #region  将军界面
        // The delegate calls Interrupt, ending the guide whenever the click step invokes it.
        _steps.Add(new FTEGuideDialogClick("eventMenuChannelGeneral", delegate
        {
            Interrupt();
        }));
        #endregion

        #region  全体将军界面
        // Opening happens when the step runs, after the channel click step has finished.
        _steps.Add(new FTEStepAction(delegate
        {
            Tupple<string, string, string> param = new Tupple<string, string, string>();
                    param.Item1 = "general_level";
                    App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.GeneralView, param,false); 
        }));
        #endregion

        #region  强化将军
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom, new List<string>() { DI18n.T("dialog.guide_book.stronger_strengthen_general.desc") },true ));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        #endregion
    }

}
