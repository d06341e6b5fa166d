/*
 * Holds the three job slots of the chrome, one each for building, research and training, each
 * cloned from one template and parented under its own anchor. The menu slides up from one full
 * height below its open position. The mediator pushes data in by job type through SetJobInfo,
 * UpdateJobInfo and ShowFinishEffect. Clicks flow back out through the three public handlers,
 * carrying the slot's job id.
 */
using System;
using UnityEngine;

public class JobMenu : ChromeIconsMenu
{
    public GameObject BuildingAnch;
    public GameObject ResearchAnch;
    public GameObject TrainingAnch;

    public JobMenuItem JobTemplate;

    private JobMenuItem mBuildingJob;
    private JobMenuItem mResearchJob;
    private JobMenuItem mTrainingJob;

    /// <summary>
    /// Set by the mediator; each handler receives the job id held by the clicked slot, which the
    /// mediator leaves empty when no job of that type is running.
    /// </summary>
    public Action<string> hdlOnBuildingClicked;
    public Action<string> hdlOnResearchClicked;
    public Action<string> hdlOnTrainingClicked;

    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);
        // The template is hidden so that only the clones show; each clone is activated in
        // CreateMenuItem.
        Utils.SetActive(JobTemplate.gameObject, false);

        mBuildingJob = CreateMenuItem(OnBuildingClicked);
        mResearchJob = CreateMenuItem(OnResearchClicked);
        mTrainingJob = CreateMenuItem(OnTrainingClicked);

        Utils.AddChildAndReset(BuildingAnch, mBuildingJob.gameObject, true, true);
        Utils.AddChildAndReset(ResearchAnch, mResearchJob.gameObject, true, true);
        Utils.AddChildAndReset(TrainingAnch, mTrainingJob.gameObject, true, true);

        GUIAnchor layout = GetComponent<GUIAnchor>();
        float height = layout.Height;
        var x = layout.Position.x;
        // Opening slides y from -height to 0 with x unchanged; closing reverses the path.
        openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(x, -height), new Vector2(x, 0), openDuration);
        closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(x, 0), new Vector2(x, -height), closeDuration);
    }

    private JobMenuItem CreateMenuItem(Action<string> hdlOnClicked)
    {
        var item = GameObject.Instantiate<JobMenuItem>(JobTemplate);
        Utils.SetActive(item.gameObject, true);
        item.Init(hdlOnClicked);
        return item;
    }

    public void SetJobInfo(JobVO.JobType type, bool hasUnlock, string jobId, int curCount, int maxCount)
    {
        var menu = GetJobMenu(type);

        menu.SetData(type, hasUnlock, jobId, curCount, maxCount);
    }

    public void UpdateJobInfo(JobVO.JobType type, float percent, bool isFree)
    {
        var menu = GetJobMenu(type);
        menu.UpdateData(percent, isFree);
    }

    public void ShowFinishEffect(JobVO.JobType type)
    {
        var menu = GetJobMenu(type);
        menu.ShowFinishEffect();
    }

    /// <summary>
    /// Maps a job type to its slot. The slots exist only after InitMenu, and any other type throws
    /// NotImplementedException.
    /// </summary>
    protected JobMenuItem GetJobMenu(JobVO.JobType type)
    {
        JobMenuItem sel = null;
        switch (type)
        {
            case JobVO.JobType.Building:
                sel = mBuildingJob;
                break;
            case JobVO.JobType.Training:
                sel = mTrainingJob;
                break;
            case JobVO.JobType.Research:
                sel = mResearchJob;
                break;
            default:
                throw new NotImplementedException();
        }
        return sel;
    }

    private void OnBuildingClicked(string jobId)
    {
        // The handlers are optional; a click with no handler assigned does nothing.
        if (hdlOnBuildingClicked != null)
        {
            hdlOnBuildingClicked(jobId);
        }
    }

    private void OnResearchClicked(string jobId)
    {
        if (hdlOnResearchClicked != null)
        {
            hdlOnResearchClicked(jobId);
        }
    }

    private void OnTrainingClicked(string jobId)
    {
        if (hdlOnTrainingClicked != null)
        {
            hdlOnTrainingClicked(jobId);
        }
    }
}
