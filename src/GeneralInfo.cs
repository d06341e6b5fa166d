/*
 * Shows a general's stats next to their next-level values, plus a level-up item and a replayable
 * level-up effect. SetData runs SetDataCo through App.GUIMgr.ExecMouseDisabledTask; with fade on,
 * the panel fades out, the content is refreshed through SetDataImp, then the same animation plays
 * reversed. AfterUpgraded refreshes the same widgets directly with no fade, passing true instead
 * of false to levelUpItem and false instead of true to props.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using proto_structs;

public class GeneralInfo : MonoBehaviour
{
	public GeneralProps props;
	public GeneralLevelUpItem levelUpItem;
	public GameObject levelUpEffectTemplate;
	public GameObject effectContent;
	public TooltipBtn tooltip;

	public proto_structs.General generalVO;

	public float recommendedTroopInterval = 50f;

	public float animDuration = 0.2f;

	void Start ()
	{
		tooltip.msg = DI18n.T( "hints.general_exp" );
	} 

	public void SetData(proto_structs.General general, GeneralProxy.GeneralFinalInfo generalInfo, int maxLvl, bool fade)
	{
		generalVO = general;
		App.TaskMgr.Exec(App.GUIMgr.ExecMouseDisabledTask(SetDataCo(general, generalInfo, maxLvl, fade)));
	}

	IEnumerator SetDataCo(proto_structs.General general, GeneralProxy.GeneralFinalInfo generalInfo, int maxLvl, bool fade)
	{
		var pnl = GetComponent<UIPanel>();
		UIPanelAlphaAnimation alphaAnim = null;

		if (fade)
		{
			alphaAnim = new UIPanelAlphaAnimation(pnl, 1f, 0f, animDuration);
		}

		if (fade)
		{
			yield return alphaAnim.DoAnimation();
		}

		SetDataImp(general, generalInfo, maxLvl);

		if (fade)
		{
			yield return alphaAnim.GetReverseAnimation().DoAnimation();
		}
	}

	private void SetDataImp(proto_structs.General general, GeneralProxy.GeneralFinalInfo generalInfo, int maxLvl)
	{
		var infoDict = generalInfo.CreateCompatibleInfoDict(general, true);
		// At maxLvl there is no next level, so the next-level dictionary is null and props gets no
		// line-up list.
		var nextLvlInfoDict = general.level < maxLvl ? generalInfo.CreateCompatibleInfoDict(general, general.level + 1, general.enhanseTimes, general.evolveTimes, true) : null;

		// growrate is dropped from both dictionaries before they reach props.
		infoDict.Remove("growrate");
		if (nextLvlInfoDict != null)
		{
			nextLvlInfoDict.Remove("growrate");
			props.SetData(infoDict, nextLvlInfoDict, true, GetShowLineUp());
		}
		else
		{
			props.SetData(infoDict, nextLvlInfoDict, true, null);
		}

		levelUpItem.SetData(general, maxLvl, false, false);
	}

	public void AfterUpgraded(proto_structs.General general, GeneralProxy.GeneralFinalInfo generalInfo, int maxLvl, bool lvlUpgraded)
	{
		levelUpItem.SetData(general, maxLvl, true, lvlUpgraded);
		var infoDict = generalInfo.CreateCompatibleInfoDict(general, true);
		var nextLvlInfoDict = general.level < maxLvl ? generalInfo.CreateCompatibleInfoDict(general, general.level + 1, general.enhanseTimes, general.evolveTimes, true) : null;

		infoDict.Remove("growrate");
		if (nextLvlInfoDict != null)
		{
			nextLvlInfoDict.Remove("growrate");
			props.SetData(infoDict, nextLvlInfoDict, false, GetShowLineUp());
		}
		else
		{
			props.SetData(infoDict, nextLvlInfoDict, false, null);
		}
	}

	public void PlayLevelUpEffect()
	{	
		// Deactivating before activating restarts the effect even if it is still active from an
		// earlier level-up.
		levelUpEffectTemplate.SetActive(false);
		levelUpEffectTemplate.SetActive(true);
	}

	void OnDisable()
	{
		// Hiding the effect here means it starts hidden when this object is enabled again.
		levelUpEffectTemplate.SetActive(false);
	}

	/// <summary>
	/// Stat keys passed to props only together with a next-level dictionary; a new list is built on
	/// each call.
	/// </summary>
	List<string> GetShowLineUp()
	{
		List<string> res = new List<string>();
		res.Add("attack");
		res.Add("defense");
		res.Add("life");
		res.Add("leadership");
		return res;
	}
}
