/*
 * Opens the general screen and picks its starting tab. OnOpen reads an optional (type, avatar, id)
 * tuple from index 1 of the param array, initialises the view, then runs SwitchGeneralToggles as a
 * task. That coroutine waits until the nested management panels exist, then sets the tab toggle
 * and starts first-time guides that match the type. When a compose animation finishes, the switch
 * runs again to the info tab after a delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using EventKit;

public class GeneralMediator : Mediator<GeneralView>
{
    static Dictionary<string, int> ckk;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.FTEInited, OnFTEInited);
    }
	public override void OnOpen(object param)
    {
		base.OnOpen(param);

		var optionalParams = param as object[];
		string cachedAvatar = string.Empty;
		string generalId = string.Empty;
        string strType = "general_level";
        // param must be an object[] with at least two elements. When index 1 is null the type
        // defaults to "general_level".
        if (optionalParams[1] != null)
        {
		    var tmpPair = optionalParams[1] as Tupple<string, string, string>;
		    strType = tmpPair.Item1;
		    cachedAvatar = tmpPair.Item2;
		    generalId = tmpPair.Item3;
		}
		View.Init(cachedAvatar, generalId);
		AddListener(EventId.GeneralComposeAnimDone, OnComposeAnimDone);

	    // Run as a task because the nested panels may not exist yet when the view initialises.
	    App.TaskMgr.Exec(SwitchGeneralToggles(strType));

	    FTEMask.AddTrigger("DecomposeButton", View.btnDecompose.gameObject);
    }

    /// <summary>
    /// Yields once per frame until every panel exists and the skill list is initialised. Setting
    /// tab toggles earlier would read null panels.
    /// </summary>
    private IEnumerator SwitchGeneralToggles(string type)
    {
        while (View.generalManageView == null || View.generalManageView.generalInfo == null ||
               View.generalManageView.generalSkills == null ||
               View.generalManageView.generalSkills.generalSkillList == null ||
               !View.generalManageView.generalSkills.generalSkillList.skillListInited ||
               View.generalManageView.generalEnhancement == null)
        {
            yield return null;
        }

        // The generals tab is set first, then the inner tab. An unknown type selects only the
        // generals tab.
        View.tglGenerals.value = true;
        switch (type)
        {
            case "general_info":
                View.generalManageView.tglCombo.value = true;
                break;
            // Both level types open the info tab. The guide check runs only when no guide is
            // already being triggered.
            case "general_level":
            case "general_level_count":
                View.generalManageView.tglInfo.value = true;
                //检测新人引导
                if (!AppEnv.IsTriggerFTE)
                {
                    FTETriggerCondition.CheckForTriggerFTE(TriggerFTE.GeneralManagement);
                }
                break;
            case "general_skill_level":
                View.generalManageView.tglSkill.value = true;
                // Unlike the enhance and equipment cases, this guide starts without checking
                // IsTriggerFTE.
                FTETriggerCondition.StartPreparedFTE(TriggerFTE.GeneralSkill);
                break;
            case "general_enhance_level":
                View.generalManageView.tglEnhance.value = true;
                if (!AppEnv.IsTriggerFTE)
                {
                    FTETriggerCondition.StartPreparedFTE(TriggerFTE.GeneralEnhancement);
                }
                break;
            case "general_equipment":
                View.generalManageView.tglEquipment.value = true;
                if (!AppEnv.IsTriggerFTE)
                {
                    FTETriggerCondition.StartPreparedFTE(TriggerFTE.Equipment);
                }
                break;
            case "fragment":
                View.tglFragments.value = true;
                break;
        }
    }

    private void OnComposeAnimDone(object param)
    {
        // Waits 1.0 second, then switches to the info tab, where "general_info" selects the combo
        // toggle.
        App.TaskMgr.Exec(new DelayTask(SwitchGeneralToggles("general_info"), 1.0f));
    }

    private void OnFTEInited(object param)
    {
        FTEMask.AddTrigger("DecomposeButton", View.btnDecompose.gameObject);
    }
}
