/*
 * Connects the job menu view to the job proxy and to job events. On open, it passes the training,
 * building, transport and research jobs with an empty prompt list. It then subscribes to job
 * added, updated, removing and heartbeat events, and starts a loop that flips rows between time
 * and description every three seconds. Speed-up clicks come back to OnSpeedUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class OldJobMenuMediator : Mediator<OldJobMenu>
{
    private bool _stopSwitch;
    private float _switchInterval = 3f;

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        var jobs = App.ProxyMgr.JobProxy.MainChromeJobs;
        // Filters the list returned by the proxy in place, dropping jobs the menu does not show.
        jobs.RemoveAll(job => !IsCareJob(job));
        var prompts = new List<OldJobMenuItemPrompt.JobMenuPromptInfo>();
        View.SetData(jobs, prompts);
        View.hdlBtnSpeedUpClicked = OnSpeedUp;
        AddListener(EventId.OneJobAdded, OnOneJobAdded);
        AddListener(EventId.OneJobUpdated, OnOneJobUpdated);
        AddListener(EventId.OneJobRemoving, OnOneJobRemoved);
        AddListener(EventId.HeartBeat, OnHeartBeat);
        App.TaskMgr.Exec(SwitchJobDescCo());
    }

    private void OnHeartBeat(object param)
    {
        View.UpdateJobTime();
    }
    /// <summary>
    /// Added and updated events carry a job id string that is looked up in the proxy; unknown ids
    /// and jobs outside the shown types are ignored.
    /// </summary>
    public void OnOneJobUpdated(object param)
    {
        var jobId = param as string;
        if (App.ProxyMgr.JobProxy.Jobs.ContainsKey(jobId))
        {
            var job = App.ProxyMgr.JobProxy.Jobs[jobId];
            if (IsCareJob(job))
            {
                View.UpdateOneJob(job);
            }   
        }
        
    }

    public void OnOneJobAdded(object param)
    {
        var jobId = param as string;
        if (App.ProxyMgr.JobProxy.Jobs.ContainsKey(jobId))
        {
            var job = App.ProxyMgr.JobProxy.Jobs[jobId];
            if (IsCareJob(job))
            {
                View.AddOneJob(job);
            }
        }
    }

    private bool IsCareJob(JobVO jobVo)
    {
        return jobVo.Type == JobVO.JobType.Training
               || jobVo.IsBuildingJob
               || jobVo.IsTransportJob
               || jobVo.IsResearchJob;
    }
    /// <summary>
    /// Unlike the added and updated events, the removing event carries the JobVO itself.
    /// </summary>
    public void OnOneJobRemoved(object param)
    {
        var job = param as JobVO;
        View.RemoveOneJob(job.JobID);
    }

    /// <summary>
    /// The job is rechecked with the proxy and ignored if it is gone or finished. Free jobs are
    /// finished by a direct request; others open the instant-finish dialog with the job id and no
    /// callback.
    /// </summary>
    public void OnSpeedUp(JobVO job)
    {
        var refreshJob = App.ProxyMgr.JobProxy.GetJobByJobID(job.JobID);
        if (refreshJob == null || refreshJob.HasFinish)
        {
            return;
        }
        if (job.FreeSpeedup)
        {
            App.ProxyMgr.JobProxy.RequestInstantJob(job.JobID);
        }
        else
        {
            App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish,
                new Tupple<string, System.Action>(job.JobID, null));

        }
    }

    /// <summary>
    /// The first pass shows descriptions, then the view alternates every _switchInterval seconds
    /// until _stopSwitch is set.
    /// </summary>
    IEnumerator SwitchJobDescCo()
    {
        _stopSwitch = false;
        bool showTime = false;
        while (!_stopSwitch)
        {
            View.SwitchContent(showTime);
            showTime = !showTime;
            yield return Task.Wait(_switchInterval);
        }
    }
}
