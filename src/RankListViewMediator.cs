/*
 * Connects the rank list view to app events. On registration it initialises the view, routes tab
 * and camp toggle changes to it and refreshes the list whenever a rank list arrives. On open it
 * shows the Player tab, or the tab and sub-filter passed in.
 */
using UnityEngine;

using proto_structs;

public class RankListViewMediator : Mediator<RankListView>
{
	public override void OnRegister()
	{
		base.OnRegister();
		AddListener(EventId.RankListReceived, OnRankListReceived);
		View.Init(() =>
		{
			OnToggleChange();
		});

		foreach (UIToggle uiToggle in View.tglCampFilter)
		{
			EventDelegate.Add(uiToggle.onChange, OnCampToggleChange);
		}
	}

	public override void OnOpen(object param)
	{
		var param_list = param as object[];
		if (param_list.Length < 2 || param_list[1] == null)
		{
			View.OnSelectTitle(RankListView.FilterTitleType.Player);
		}
		else
		{
			var tuple = param_list[1] as Tupple<RankListView.FilterTitleType, RankListView.PlayerFilterType>;
			View.SelectTitleType(tuple.Item1, tuple.Item2);
		}
	}
	public void OnToggleChange()
	{
		if (View.tglAlliance.value)
		{
			View.OnSelectTitle(RankListView.FilterTitleType.Alliance);
		}
		else if (View.tglPlayer.value)
		{
			View.OnSelectTitle(RankListView.FilterTitleType.Player);
		}
	}
	public void OnCampToggleChange()
	{
		// Toggle 0 maps to -1 (all camps) and toggle i maps to camp i-1. Only the first toggle
		// found on is used.
		int index = 0;
		foreach (UIToggle uiToggle in View.tglCampFilter)
		{
			if (uiToggle.value)
			{
				View.OnSelectCampFilter(index - 1);
				break;
			}
			index++;
		}
	}
	private void OnRankListReceived(object param)
	{
		View.UpdateList();
	}
}
