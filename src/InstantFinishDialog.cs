/*
 * Dialog for finishing a queued job early. SetData stores the job id and starts the supplied
 * icon-loading coroutine. It fills the title, description and localized button labels, then calls
 * Refresh. Refresh can be called again with new FinishInfo to update the countdown, progress bar,
 * gold cost and which buttons show. The instant button passes the stored job id to
 * hdlBtnInstantClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class InstantFinishDialog : GUIDialog
{
    public delegate IEnumerator JobSprLoader(UISprite researchIcon, LoadTexture texIcon, string prefabName);

    // for research , item icon
    public UILabel lblTitle;
    public UILabel lblDesc;
    public LoadTexture texIcon;

    // for python jobs
    public UIProgressBar pbJob;
    public UILabel lblTimeLeft;
    public UISprite researchIco;

    public UIButton btnInstant;
    public UILabel lblInstant;
    public UILabel lblGoldDemand;
    public UISprite sprGold;
    public UIButton btnFree;
    public UILabel lblFree;
    public UILabel lblFixUseItem;

    // for use speed-up item
    public SpeedUpItemListView itemListView;

    public GameObject objJobFull;
    public UILabel lblJobFull;

    string jobID;
    public Action<string> hdlBtnInstantClicked;

    /// <summary>
    /// jobInfo holds the title (Item1), the description (Item2), a loader that fills researchIco or
    /// texIcon (Item3), and the name passed to that loader (Item4).
    /// </summary>
    public void SetData(string jobID, Tupple<string, string, JobSprLoader, string> jobInfo, InstantFinishMediator.FinishInfo finishInfo, bool showJobFull = false)
    {
        this.jobID = jobID;
        // job Info
        App.TaskMgr.Exec(jobInfo.Item3(researchIco, texIcon, jobInfo.Item4));
        texIcon.GetComponent<GUIAnchor>().SetDirty();
        lblTitle.text = jobInfo.Item1;
        lblTitle.GetComponent<GUIAnchor>().SetDirty();
        lblDesc.text = jobInfo.Item2;
        lblDesc.GetComponent<GUIAnchor>().SetDirty();
        if (string.IsNullOrEmpty(jobInfo.Item2))
        {
            var pos = lblTitle.GetComponent<GUIAnchor>();
            // Without a description, the title anchor is moved 30 units lower on y to fill the
            // gap. RefreshDesc does not undo this shift.
            pos.Position = new Vector2(pos.Position.x, pos.Position.y - 30);
        }

        // button
        lblFixUseItem.text = DI18n.T("common.use_item");
        lblInstant.text = DI18n.T("button.instant-finish");
        lblInstant.GetComponent<GUIAnchor>().SetDirty();
        lblFree.text = DI18n.T("button.free-speedup");
        lblJobFull.text = DI18n.T("dialog.build_queue_full");
        Utils.SetActive(objJobFull, showJobFull);
        lblFree.GetComponent<GUIAnchor>().SetDirty();

        Refresh(finishInfo);

        FTEMask.AddTrigger("InstantDialogInstantButton", btnInstant.gameObject, 5);
        FTEMask.AddTrigger("InstantDialogFreeButton", btnFree.gameObject, 4);
    }

    public void Refresh(InstantFinishMediator.FinishInfo finishInfo)
    {
        // A remaining time of zero or less shows "-" instead of a formatted time.
        if (finishInfo.timeRemain > 0)
        {
            lblTimeLeft.text = TimeFormatter.FormatH2M2S2Trim(finishInfo.timeRemain);
        }
        else
        {
            lblTimeLeft.text = "-";
        }

        lblGoldDemand.text = finishInfo.ruby.ToString();
        // The bar shows the remaining share, so a rate of 0.25 gives a bar value of 0.75.
        pbJob.value = 1f - finishInfo.rate;
        lblGoldDemand.GetComponent<GUIAnchor>().SetDirty();
        // The gold cost and the instant button are hidden when the speed-up is free, and also for
        // march and mass march jobs. The free button shows only when finishInfo.free is true.
        bool show = !finishInfo.free && !JobVO.IsMarchJob(finishInfo.jobType) && !JobVO.IsMassMarchJob(finishInfo.jobType);
        Utils.SetActive(lblGoldDemand.gameObject, show);
        Utils.SetActive(sprGold.gameObject, show);
        Utils.SetActive(btnInstant.gameObject, show);
        Utils.SetActive(btnFree.gameObject, finishInfo.free);
    }

    public void OnBtnInstantClicked()
    {
        if (hdlBtnInstantClicked != null)
        {
            hdlBtnInstantClicked(jobID);
        }
    }

    /// <summary>
    /// Updates only the description text. The title, icon and buttons stay as they were.
    /// </summary>
    public void RefreshDesc(Tupple<string, string, JobSprLoader, string> jobInfo)
    {
        lblDesc.text = jobInfo.Item2;
    }
}
