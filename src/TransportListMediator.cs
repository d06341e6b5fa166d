/*
 * Builds the transport list from JobProxy's transport jobs and rebuilds it whenever a job is
 * added, updated or removed. Each heartbeat only redraws the times of the rows already shown. The
 * handlers are set on open, before the first Refresh fills the rows.
 */
using System.Collections.Generic;

/// <summary>
/// Lists the transport jobs from JobProxy, keeps their times running, locates a transport on the
/// map (closing the list) and speeds one up, as the job menu does.
/// </summary>
public class TransportListMediator : Mediator<TransportListDialog>
{
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.OneJobAdded, OnJobsChanged);
        AddListener(EventId.OneJobUpdated, OnJobsChanged);
        AddListener(EventId.OneJobRemoving, OnJobsChanged);
        AddListener(EventId.HeartBeat, OnHeartBeat);
    }

    public override void OnOpen(object param)
    {
        View.hdlLocateClicked = OnLocate;
        View.hdlSpeedUpClicked = OnSpeedUp;
        Refresh();
    }

    void Refresh()
    {
        List<JobVO> jobs = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Transport);
        // Finished transports are left out, and the one that finishes soonest comes first.
        jobs.RemoveAll(j => j.HasFinish);
        jobs.Sort((a, b) => a.TimeRemain.CompareTo(b.TimeRemain));
        View.SetData(jobs);
    }

    void OnJobsChanged(object param)
    {
        Refresh();
    }

    void OnHeartBeat(object param)
    {
        View.UpdateTime();
    }

    void OnLocate(JobVO job)
    {
        // The map locate is run from the close callback, so it happens only once the list has been
        // asked to close.
        View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, () =>
        {
            App.ProxyMgr.MarchProxy.HandlePositionTransport(job);
        });
    }

    void OnSpeedUp(JobVO job)
    {
        // The job is fetched again by id, since the row's copy may be stale. If the job is gone or
        // finished, no speed-up dialog opens.
        var refreshJob = App.ProxyMgr.JobProxy.GetJobByJobID(job.JobID);
        if (refreshJob == null || refreshJob.HasFinish)
        {
            return;
        }
        App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish, new Tupple<string, System.Action>(job.JobID, null));
    }
}
