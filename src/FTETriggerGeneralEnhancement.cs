/*
 * Runs the general enhancement guide. It gives speech, a decompose-button click and an optional
 * wait while the decompose dialog is open, then speech and an enhance-button click. A closing
 * speech follows only if that click happened. Click callbacks write the condition fields, and the
 * iterator steps read them. Exec runs the steps only when the player owns a general.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FTETriggerGeneralEnhancement : FTETriggerBaseTask
{
    #region  Condition
    /// <summary>
    /// Set by the DecomposeButton click callback and read by Decompose.
    /// </summary>
    bool condition_isOpenDecompose = false;
    /// <summary>
    /// Set by the GeneralEnhanceButton click callback and read by AfterEnhance.
    /// </summary>
    bool condition_isEnhance = false;
    #endregion
    /// <summary>
    /// An iterator body runs only when its step executes. So the condition fields are read after
    /// the earlier click steps set them, not when LoadFTEGDS builds the list.
    /// </summary>
    IEnumerator Decompose()
    {

        List<FTEStepBase> steps = new List<FTEStepBase>();

        if (condition_isOpenDecompose)
        {
            // Mask off while the decompose dialog is used. The added steps wait for the
            // FragmentDecompose dialog to close, then turn the mask on again.
            SingleInstanceComponent<FTEMask>.Get().SetMask(false);
            steps.Add(new FTEStepWaitEvent(EventId.DialogClosed, null, (param) => ((GUIDialogId)param == GUIDialogId.FragmentDecompose)));
            steps.Add(new FTEStepAction(delegate
            {
                SingleInstanceComponent<FTEMask>.Get().SetMask(true);
            }));
        }
        else if (null == SingleInstanceComponent<FTEMask>.Get().GetTrigger("GeneralEnhanceButton"))
        {
            // Reached when decompose was not opened and no enhance button is registered, and the
            // guide stops.
            Interrupt();
            yield break;
        }

        foreach (FTEStepBase step in steps)
        {
            _curStep = step;
            yield return _curStep.Exec();
        }
    }

    IEnumerator Enhance()
    {
        List<FTEStepBase> steps = new List<FTEStepBase>();

        FTETrigger trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger("GeneralEnhanceButton");
        if (null == trigger)
        {
            Interrupt();
            yield break;
        }

        // A disabled button adds no click, so condition_isEnhance stays false and AfterEnhance
        // adds nothing.
        if (trigger.GetComponent<UIButton>().isEnabled)
        {
            steps.Add(new FTEStepUIClick_Trigger(
                                        "GeneralEnhanceButton",
                                        false,
                                        (isClick) =>
                                        {
                                            condition_isEnhance = isClick;
                                        }
                                      )
            );
        }


        foreach (var step in steps)
        {
            _curStep = step;
            yield return _curStep.Exec();
        }
    }

    IEnumerator AfterEnhance()
    {
        List<FTEStepBase> steps = new List<FTEStepBase>();
        if (condition_isEnhance)
        {
            steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
            steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom,new List<string>(){ DI18n.T("Trigger_FTE.general_enhance.step_2") },true));
            steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        }

        foreach (var step in steps)
        {
            _curStep = step;
            yield return _curStep.Exec();
        }
    }

    public override void LoadFTEGDS()
    {
        base.LoadFTEGDS();
        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom,new List<string>(){ DI18n.T("Trigger_FTE.general_decompose") },true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));

        _steps.Add(new FTEStepUIClick_Trigger(
                                            "DecomposeButton",
                                            false,
                                            (isClick) =>
                                            {
                                                condition_isOpenDecompose = isClick;
                                            }
                                          )
                );
        _steps.Add(new FTEStepIEnumeratorAction(Decompose()));

        _steps.Add(new FTEStepNPCShow(FTEMask.Position.LeftBottom, FTEStepNPCShow.NPCType.Assistant, ""));
        _steps.Add(new FTEStepNPCSpeak(FTEMask.Position.LeftBottom,new List<string>(){ DI18n.T("Trigger_FTE.general_enhance.step_1")} ,true));
        _steps.Add(new FTEStepNPCHide(FTEMask.Position.LeftBottom));
        _steps.Add(new FTEStepIEnumeratorAction(Enhance()));

        _steps.Add(new FTEStepIEnumeratorAction(AfterEnhance()));

    }
	
    /// <summary>
    /// With no generals the coroutine ends without running any step.
    /// </summary>
    public override IEnumerator Exec()
    {
        if (App.ProxyMgr.GeneralProxy.GetGeneralCount() > 0)
        {
            yield return DoExec();
        }
        else
        {
            
        }
    }



}
