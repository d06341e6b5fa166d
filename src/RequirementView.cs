/*
 * Fills a scroll view with one row per requirement dependency, picking a row template by
 * dependency type, stacking the rows downward and handing each row the jump hook at the same
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequirementView : MonoBehaviour
{
	public UILabel lblTitle;
	public UIScrollView scrollView;
	public RequirementViewItem requirementViewItemTmp;
	public RequirementViewItem requirementViewItemTmpNoIcon;

	public float ItemHeight = 50.0f;

	public void Start()
	{
		lblTitle.text = DI18n.T("common.require") + ":";
	}

	public void SetData(RequirementProxy.CheckResult requirement,
		List<Tupple<bool, EventDelegate.Callback>> jumpHooks)
	{
		for (int i = 0; i < requirement.dependencies.Count; i++)
		{
			RequirementProxy.CheckResult.DependencyStatus d = requirement.dependencies[i];
			RequirementViewItem item = null;
			// Resource, building, player-level and item dependencies use the template with an
			// icon; every other type uses the one without.
			if (d.dependency.type == RequirementProxy.Dependency.DepType.RESOURCE
				|| d.dependency.type == RequirementProxy.Dependency.DepType.BUILDING
				|| d.dependency.type == RequirementProxy.Dependency.DepType.PLAYER_LEVEL
				|| d.dependency.type == RequirementProxy.Dependency.DepType.ITEM
			   )
			{
				item = GameObject.Instantiate(requirementViewItemTmp) as RequirementViewItem;
			}
			else
			{
				item = GameObject.Instantiate(requirementViewItemTmpNoIcon) as RequirementViewItem;
			}
			
			Utils.AddChildAndReset(scrollView.gameObject, item.gameObject, true, true);
			// Rows sit ItemHeight apart, so with the default 50 the third row (i = 2) goes at y =
			// -100.
			item.transform.localPosition = new Vector3(0, -ItemHeight * i, 0);
			
			// jumpHooks is read by the same index, so it needs at least one entry per dependency.
			item.SetData(d, jumpHooks[i].Item1, jumpHooks[i].Item2);
		}
		requirementViewItemTmp.gameObject.SetActive(false);
		requirementViewItemTmpNoIcon.gameObject.SetActive(false);
	}
}
