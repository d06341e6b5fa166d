/*
 * Feeds the job menu from the job proxy and routes its clicks. For each job type, SetData picks
 * the job with the least time remaining, remembers its id and pushes the counts and unlock state.
 * UpdateData then pushes progress and free-speedup for the remembered ids on every heartbeat and
 * job change. A click requests instant completion when the clicked job has a free speedup;
 * otherwise it opens the matching building, research or training screen.
 */
using System;
using UnityEngine;

public class JobMenuMediator : Mediator<JobMenu>
{
    /// <summary>
    /// Empty when no job of that type is running; UpdateData skips empty ids.
    /// </summary>
    private string mBuildingJobId;
    private string mResearchJobId;
    private string mTrainingJobId;

    public override void OnRegister()
    {
        base.OnRegister();

        View.hdlOnBuildingClicked += OnBuildingClicked;
        View.hdlOnResearchClicked += OnResearchClicked;
        View.hdlOnTrainingClicked += OnTrainingClicked;

        AddListener(EventId.OneJobAdded, OnJobChanged);
        AddListener(EventId.OneJobUpdated, OnJobChanged);
        AddListener(EventId.OneJobRemoving, OnJogRemoving);

        AddListener(EventId.HeartBeat, OnHeartBeat);

        AddListener(EventId.BuildingListReceived, OnBuildingUpdate);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // Only counts and ids are set here; the progress fills wait for the next heartbeat or job
        // event.
        SetData();
    }

    protected void OnJobChanged(object param)
    {
        // SetData runs first so that UpdateData reads the newly chosen job ids.
        SetData();

        UpdateData();
    }

    protected void OnJogRemoving(object param)
    {
        // Refreshes the slots before showing the finish effect on the slot that matches the
        // removed job's type.
        OnJobChanged(param);

        JobVO job = param as JobVO;

        if (job.IsBuildingJob)
        {
            View.ShowFinishEffect(JobVO.JobType.Building);
        }
        else if (job.IsResearchJob)
        {
            View.ShowFinishEffect(JobVO.JobType.Research);
        }
        else if (job.IsTrainingJob)
        {
            View.ShowFinishEffect(JobVO.JobType.Training);
        }
    }

    protected void OnHeartBeat(object param)
    {
        UpdateData();
    }

    protected void OnBuildingUpdate(object param)
    {
        SetData();
    }

    protected void UpdateData()
    {
        if (!string.IsNullOrEmpty(mBuildingJobId))
        {
            var job = App.ProxyMgr.JobProxy.GetJobByJobID(mBuildingJobId);
            Utils.AssertNotNull(job);
            View.UpdateJobInfo(JobVO.JobType.Building, job.Percent, job.FreeSpeedup);
        }
        if (!string.IsNullOrEmpty(mResearchJobId))
        {
            var job = App.ProxyMgr.JobProxy.GetJobByJobID(mResearchJobId);
            Utils.AssertNotNull(job);
            View.UpdateJobInfo(JobVO.JobType.Research, job.Percent, job.FreeSpeedup);
        }
        if (!string.IsNullOrEmpty(mTrainingJobId))
        {
            var job = App.ProxyMgr.JobProxy.GetJobByJobID(mTrainingJobId);
            Utils.AssertNotNull(job);
            View.UpdateJobInfo(JobVO.JobType.Training, job.Percent, job.FreeSpeedup);
        }

    }

    protected void SetData()
    {
        SetBuildingJob();
        SetResearchJob();
        SetTrainingJob();
    }

    protected void SetBuildingJob()
    {
        var list = App.ProxyMgr.JobProxy.GetBuildingJob();
        var job = GetMinRemainTimeJobInfo(list);
        mBuildingJobId = job == null ? string.Empty : job.JobID;
        // Building and training slots are always passed as unlocked; only research checks
        // ResearchProxy.HasUnlock.
        View.SetJobInfo(JobVO.JobType.Building, true, mBuildingJobId, list.Count, App.ProxyMgr.JobProxy.BuildingMaxJobCount); ;
    }

    protected void SetResearchJob()
    {
        var list = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Research);
        var job = GetMinRemainTimeJobInfo(list);
        mResearchJobId = job == null ? string.Empty : job.JobID;
        View.SetJobInfo(JobVO.JobType.Research, App.ProxyMgr.ResearchProxy.HasUnlock, mResearchJobId, list.Count, App.ProxyMgr.JobProxy.ResearchMaxJobCount); ;
    }

    protected void SetTrainingJob()
    {
        var list = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Training);
        var job = GetMinRemainTimeJobInfo(list);
        mTrainingJobId = job == null ? string.Empty : job.JobID;
        bool isFree = job == null ? false : job.FreeSpeedup;
        View.SetJobInfo(JobVO.JobType.Training, true, mTrainingJobId, list.Count, App.ProxyMgr.JobProxy.TrainingMaxJobCount); ;
    }

    /// <summary>
    /// Returns the job with the smallest TimeRemain, or null for an empty list. The strict &gt;
    /// keeps the earlier job on ties, so TimeRemain values 40, 10, 10 pick the second job.
    /// </summary>
    protected JobVO GetMinRemainTimeJobInfo(System.Collections.Generic.List<JobVO> jobList)
    {
        JobVO sel = null;
        for (int i = 0; i < jobList.Count; i++)
        {
            var job = jobList[i];
            if (sel == null || sel.TimeRemain > job.TimeRemain)
            {
                sel = job;
            }
        }
        return sel;
    }

    /// <summary>
    /// A job id that finds no job, or a job without a free speedup, falls back to hdlNotFree;
    /// otherwise instant completion is requested.
    /// </summary>
    private void OnClickedJob(string jobId, Action hdlNotFree)
    {
        var job = App.ProxyMgr.JobProxy.GetJobByJobID(jobId);
        if (job == null || !job.FreeSpeedup)
        {
            hdlNotFree();
        }
        else
        {
            App.ProxyMgr.JobProxy.RequestInstantJob(job.JobID);
        }
    }

    private void OnBuildingClicked(string jobId)
    {
        OnClickedJob(jobId, () =>
            {
                App.GUIMgr.OpenDialog(GUIDialogId.BuildingList);
            });
    }

    private void OnResearchClicked(string jobId)
    {
        // While research is locked, a localized confirmation hint is shown instead of any job
        // action.
        if (App.ProxyMgr.ResearchProxy.HasUnlock)
        {
            OnClickedJob(jobId, () =>
            {
                var job = App.ProxyMgr.JobProxy.GetJobByJobID(jobId);
                string targetCate = null;
                // The research category is looked up only when the job's args match a research
                // entry; otherwise targetCate stays null and the view opens without one.
                if (job != null)
                {
                    var args = job.JobData.args;
                    if (GDSKit.research.HasInstance(args, 1))
                    {
                        var research = GDSKit.research.GetInstance(args, 1);
                        targetCate = research.research_sort;
                    }
                }
                App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ResearchView, targetCate });
            });
        }
        else
        {
            string hint = DI18n.T("unlock_function.research");
            App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, hint);
        }
    }

    private void OnTrainingClicked(string jobId)
    {
        OnClickedJob(jobId, () =>
        {
            BuildingInfoDisplayVO buildingData = new BuildingInfoDisplayVO();
            // Training opens on the infantry camp, named by the lowercase enum name.
            buildingData.name = BuildingType.InfantryCamp.ToString().ToLower();
            App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.TroopTrainingView, buildingData, false });
        });
    }
}
