/*
 * Shows or hides a camp building's training animation according to whether a training job for this
 * camp's troop type is running. OnOpen resolves the troop type from the building in this slot and
 * then refreshes. Every heartbeat repeats the refresh, so the animation follows jobs as they start
 * and finish.
 */
using UnityEngine;

public class CampBuildingMediator : CityBuildingMediator
{
	/// <summary>
	/// Set in OnOpen from the building's name; Reset compares training jobs against it, so OnOpen
	/// must run before any heartbeat refresh is meaningful.
	/// </summary>
	string troopType;

	public CampBuildingMediator()
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();

		AddListener(EventId.HeartBeat, OnHeartBeat);
	}

	public override void OnOpen(object param)
	{
		base.OnOpen(param);

		var cityProxy = App.ProxyMgr.CityProxy;
		proto_structs.Building building = cityProxy.GetBuilding(slotId);
		troopType = TroopProxy.GetTroopType(building.name);

		Reset();
	}

	void OnHeartBeat(object param)
	{
		Reset();
	}


	/// <summary>
	/// Scans training jobs and stops at the first whose args type equals troopType. With no
	/// training jobs, found stays false and the animation is hidden.
	/// </summary>
	void Reset()
	{
		var cityProxy = App.ProxyMgr.CityProxy;
		var jobProxy = App.ProxyMgr.JobProxy;
		System.Collections.Generic.List<JobVO> jobs = jobProxy.GetJobsByType(JobVO.JobType.Training);
		bool found = false;

		for (int i = 0; i < jobs.Count; i++)
		{
			JobVO job = jobs[i];
			JobVO.TrainingJobArgs args = job.TrainingArgs;
			if (args.type == troopType)
			{
				found = true;
				break;
			}
		}

		Transform effect = View.transform.Find("anim_training");

		// If the view has no "anim_training" child, nothing is toggled.
		if (effect)
			effect.gameObject.SetActive(found);
	}
}
