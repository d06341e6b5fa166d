/*
 * Shows one rally point marker per alliance reinforcement team on the reinforce building. It
 * refreshes when opened and whenever reinforcement data arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class ReinforceBuildingMediator : CityBuildingMediator
{
	CityBuildingReinforce mRallyPoint;

	public ReinforceBuildingMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();

		mRallyPoint = gameObject.GetComponent<CityBuildingReinforce>();

		AddListener( EventId.AllianceReinforceReceived, OnReinforceDataUpdate );
	}

	public override void OnOpen(object param)
	{
		base.OnOpen( param );

		OnReinforceDataUpdate( null );
	}

	void OnReinforceDataUpdate( object param )
	{
		List<RpReinforceTeam> teams = App.ProxyMgr.MarchProxy.ReinforceTeams;
		// Handles at most 10 markers: marker i is active when i is below the team count. Three
		// teams light markers 0 to 2, and twelve teams light all 10.
		for (int i = 0; i < 10; ++i) {
			mRallyPoint.SetChildActive (i, i < teams.Count);
		}

		// With no teams, marker 0 still stays visible.
		if (teams.Count == 0) {
			mRallyPoint.SetChildActive(0, true);
		}
	}
}
