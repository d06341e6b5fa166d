/*
 * Keeps the client's table of running jobs, keyed by job id, and answers queries about it for the
 * rest of the UI. Server pushes drive the table: JOB_INFO adds or updates one job, JOB_COMPLETE
 * removes one with a toaster and a sound, and JOB_INFO_LIST rebuilds it entirely. Each of these
 * posts job events through App.EventMgr. The third part prices instant completion from remaining
 * time and picks the job that ends soonest. DoDestroy sets the table to null, and only
 * LocalHeartBeat checks for that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;


public partial class JobProxy : Proxy
{
	private Dictionary<string, JobVO> _jobs = new Dictionary<string, JobVO>();

	public JobProxy() {
	}

	public Dictionary<string, JobVO> Jobs {
		get { return _jobs; }
	}

  /// <summary>
  /// Returns a new list, so callers may modify it. Jobs whose EndTime is not after the current
  /// server time are left out.
  /// </summary>
  public List<JobVO> MainChromeJobs {
    get {
      List<JobVO> jobs = new List<JobVO>();
      jobs.AddRange(_jobs.Values);
      return jobs.FindAll((JobVO j) => { return j.EndTime > App.ProxyMgr.ApplicationProxy.CurrentServerTime; });
    }
  }

  public List<JobVO> TrainingJobs {
    get { return GetJobsByType(JobVO.JobType.Training); }
  }

	public int ResearchMaxJobCount { get { return 1; } }
  /// <summary>
  /// Training slots follow the number of troop buildings, while the research and building limits
  /// are fixed at 1 and 2.
  /// </summary>
  public int TrainingMaxJobCount { get { return App.ProxyMgr.TroopProxy.TroopBuildingCount; } }

	public int BuildingMaxJobCount { get { return 2; } }
  /// <summary>
  /// Sums quantity from the TrainingArgs of each training job.
  /// </summary>
  public int TrainingTroopNumber {
    get {
      var number = 0;
      foreach (var job in TrainingJobs) {
        var arg = job.TrainingArgs;
        number += arg.quantity;
      }
      return number;
    }
  }


	public override void DoInit() =>
		RegisterNetworkHandlers();

	public override void DoDestroy()
	{
		UnRegisterNetworkHandlers();
		_jobs = null;
	}

  /// <summary>
  /// Acts only when AppEnv.IsFTE is set. A job whose TimeRemain reaches zero posts FteJobLocalEnd
  /// once, because localEnded stops later beats from posting again.
  /// </summary>
  public void LocalHeartBeat()
  {
    if (_jobs == null || !AppEnv.IsFTE) {
      return;
    }
    foreach (var pair in _jobs) {
      if (pair.Value.TimeRemain <= 0 && !pair.Value.localEnded) {
        pair.Value.localEnded = true;
        App.EventMgr.Post(EventId.FteJobLocalEnd, pair.Value);
      }
    }
  }
}


public partial class JobProxy : Proxy
{
	public void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(common.ResponseId.JOB_COMPLETE, OnJobComplete);
		App.SocketMgr.AddListener(common.ResponseId.JOB_INFO, OnRpJobInfo);
		App.SocketMgr.AddListener(common.ResponseId.JOB_INFO_LIST, OnRpJobInfoList);
	}

	public void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener(common.ResponseId.JOB_COMPLETE, OnJobComplete);
		App.SocketMgr.RmListener(common.ResponseId.JOB_INFO, OnRpJobInfo);
		App.SocketMgr.RmListener(common.ResponseId.JOB_INFO_LIST, OnRpJobInfoList);
	}

	public void RequestInstantJob(string id, SocketMgr.SuccessCallback onSuccess = null,
			SocketMgr.FailCallbak onFailed = null)
	{
		var rq = RequestVO.Create<RqInstantJob>();
		rq.id = id;
		App.SocketMgr.SendProto(common.RequestId.H_PUT_INSTNANT_JOB, rq.rqData.seqNum, rq, true, onSuccess, onFailed);
	}

	private void OnJobComplete(System.Object vo)
	{
		var rp = vo as RpJobComplete;
		// Completions for unknown ids are ignored. The job is removed before OneJobRemoving is
		// posted, so listeners no longer find it in Jobs.
		if (!_jobs.ContainsKey(rp.completedJobId)) {
			return;
		}
		var job = _jobs[rp.completedJobId];
		_jobs.Remove(rp.completedJobId);
		App.EventMgr.Post(EventId.OneJobRemoving, job);
		if (job.Type == JobVO.JobType.Training) {
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.train_job_finish"));
			// The sound name is built from the lowercased troop type.
			App.SoundMgr.Play("se_city_" + job.TrainingArgs.type.ToLower() + "_trainingcomplete");
		}
		else if (job.IsBuildingJob) {
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.upgrade_job_finish"));
			App.SoundMgr.Play("se_other_instant");
		}
		else if (job.Type == JobVO.JobType.Research) {
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.research_job_finished"));
			App.SoundMgr.Play("se_other_instant");
		}
		else if (job.Type == JobVO.JobType.TroopMarch) {
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.send_troop.march_arrived"));
		}
	}

	private void OnRpJobInfo(System.Object vo)
	{
		var rp = vo as RpJobInfo;
		// A known id has its JobData replaced and posts OneJobUpdated. An unknown id is wrapped in
		// a new JobVO and posts OneJobAdded.
		if (_jobs.ContainsKey(rp.id))
		{
			if (_jobs.ContainsKey(rp.id))
			{
				_jobs[rp.id].JobData = rp;
				App.EventMgr.Post(EventId.OneJobUpdated, rp.id);
			}
		}
		else
		{
			var job = new JobVO(rp);
			_jobs.Add(job.JobID, job);
			App.EventMgr.Post(EventId.OneJobAdded, job.JobID);
			if (job.IsBuildingJob || job.IsResearchJob)
			{
				//不是只有建造科技联盟才会有荣誉 但是先按这个逻辑来
				if (job.Duration > 300 && App.ProxyMgr.AllianceProxy.HasAlliance())
				{
					var dic = new Dictionary<string, object>() { { "job_name", job.JobDesc } };
					App.GUIMgr.ShowTextToaster(DI18n.T("toaster.apply_alliance_help", dic));
				}
			}
		}
	}

	private void OnRpJobInfoList(System.Object vo)
	{
		// The old table is kept only to find jobs missing from the new list, and each of those
		// gets OneJobRemoving. Jobs that first appear in the list post no OneJobAdded.
		// Dictionary.Add throws if the list repeats an id.
		var originalJobs = _jobs;
		_jobs = new Dictionary<string, JobVO>();
		var rp = vo as RpJobInfoList;
		for (int i = 0; i < rp.jobList.Count; i++) {
			var job = new JobVO(rp.jobList[i]);
			_jobs.Add(job.JobID, job);
		}
    // Check whether there is any job removed via query job list
    foreach (var pair in originalJobs) {
      if (!_jobs.ContainsKey(pair.Key)) {
        App.EventMgr.Post(EventId.OneJobRemoving, pair.Value);
      }
    }
  }

	public string GetJobIdByMarchId(string marchId)
	{
		foreach (var job in _jobs.Values)
			if(job.MarchId == marchId)
				return job.JobID;

		return null;
	}

	public JobVO GetJobByJobID(string jobID)
	{
		JobVO job = null;
		// An unknown id leaves job null, and null is returned.
		Jobs.TryGetValue(jobID, out job);
		return job;
	}

	public JobVO GetJobBySlotId(uint slotId)
	{
		foreach (var kvp in _jobs) {
			var job = kvp.Value;
			// Only building jobs can match a slot id.
			if (job.IsBuildingJob && job.GetSlotId() == slotId)
				return job;
		}
		return null;
	}

  public List<JobVO> GetJobsByType(JobVO.JobType type) {
    var result = new List<JobVO>();
    var enumerator = _jobs.GetEnumerator();
    while (enumerator.MoveNext()) {
      var job = enumerator.Current.Value;
      if (job.Type == type) {
        result.Add(job);
      }
    }
    return result;
  }

	// 广告页 升级建造
  public List<JobVO> GetBuildingJob() {
    var result = new List<JobVO>();
    foreach (var kvp in _jobs) {
      if (kvp.Value.IsBuildingJob) {
        result.Add(kvp.Value);
      }
    }
    return result;
  }

  /// <summary>
  /// True only for the Building type. SatelliteCityBuilding jobs are reported by HasSatelliteCBJ
  /// instead.
  /// </summary>
  public bool HasMainCityBJ {
    get {
      var enumerator = _jobs.GetEnumerator();
      while (enumerator.MoveNext()) {
        if (enumerator.Current.Value.Type == JobVO.JobType.Building) {
          return true;
        }
      }
      return false;
    }
  }

  public bool HasSatelliteCBJ {
    get {
      var enumerator = _jobs.GetEnumerator();
      while (enumerator.MoveNext()) {
        if (enumerator.Current.Value.Type == JobVO.JobType.SatelliteCityBuilding) {
          return true;
        }
      }
      return false;
    }
  }
}

public partial class JobProxy : Proxy
{
	public int GetInstantFinishRuby(string jobId)
	{
		// Returns 0 for unknown ids and whenever AppEnv.IsFTE is set.
		if (!Jobs.ContainsKey(jobId) || AppEnv.IsFTE) {
			return 0;
		}

		JobVO job = GetJobByJobID(jobId);

		int timeRemain;

		// March, mass march and retreat jobs cost one tenth of the remaining time, rounded up,
		// with TimeRemain raised to at least 1; the city discount is applied afterwards. Example:
		// 45 remaining gives ceil(4.5) = 5, and then DiscountFactor(5) is applied.
		if (job.Type == JobVO.JobType.March || job.Type == JobVO.JobType.MassMarch
			|| job.Type == JobVO.JobType.Retreat)
		{
			timeRemain = Jobs[jobId].TimeRemain;
			timeRemain = Mathf.Max(timeRemain, 1);
			int tmp = Mathf.CeilToInt(timeRemain * 0.1f);
			return (int)Math.Ceiling(tmp * App.ProxyMgr.CityProxy.DiscountFactor(tmp));
		}
		else if (job.Type == JobVO.JobType.Building || job.Type == JobVO.JobType.SatelliteCityBuilding || job.Type == JobVO.JobType.Research)
		{
			// Building, satellite building and research jobs subtract the VIP level's free_time
			// and another 300 before pricing. Jobs short enough to fall to zero or below cost 0.
			timeRemain = Jobs[jobId].TimeRemain - App.ProxyMgr.VIPProxy.CurrentLevelGDS().free_time - 300;
		}
		else
		{
			timeRemain = Jobs[jobId].TimeRemain;
		}

		if (timeRemain <= 0)
		{
			return 0;
		}

		double pricePerHours;
		if (GDSKit.parameter.HasInstance("instant_finish_1hour_gold"))
		{
			pricePerHours = float.Parse(GDSKit.parameter.GetInstance("instant_finish_1hour_gold").parameter_value);
		}
		else
		{
			pricePerHours = 80;
		}

		// Example: 1800 remaining at the default 80 per 3600 gives ceil(40.0) = 40. The discount
		// for 40 is then applied and the result rounded up.
		int value = (int)Math.Ceiling(timeRemain * pricePerHours / 3600);

		return (int)Math.Ceiling(value * App.ProxyMgr.CityProxy.DiscountFactor(value));
	}

	/// <summary>
	/// Returns the job with the smallest TimeRemain, keeping the earliest index on ties, or null
	/// for a null or empty list. A negative TimeRemain leaves the -1 sentinel state in effect, so
	/// the next job replaces it. If the final choice is still negative, the method returns null.
	/// </summary>
	public JobVO GetMinFinshTimeJob(List<JobVO> jobs)
	{
		if (jobs == null || jobs.Count == 0)
		{
			return null;
		}

		int minRemainTime = -1;
		int resultIndex = 0;

		for (int i = 0; i < jobs.Count; i++)
		{
			var job = jobs[i];
			if (minRemainTime < 0)
			{
				minRemainTime = job.TimeRemain;
				resultIndex = i;
			}
			else if (job.TimeRemain < minRemainTime)
			{
				resultIndex = i;
				minRemainTime = job.TimeRemain;
			}
		}

		if (minRemainTime < 0)
		{
			return null;
		}

		return jobs[resultIndex];
	}
}
