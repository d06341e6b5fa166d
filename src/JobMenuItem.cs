/*
 * Displays one job slot: a count label, a progress fill, the job-type icon, and idle, free and
 * finish effects. SetData decides which parts show from the unlock state and from whether a job id
 * is present. UpdateData refreshes the progress and the free-speedup state. A click on the
 * collider reports the stored job id to the handler given to Init.
 */
using System;
using UnityEngine;

public class JobMenuItem : MonoBehaviour
{
    public BoxCollider collider;

    public UILabel lblJobCount;
    public UILabel lblFree;

    public UISprite sprJobIcon;
    public UISprite sprPercent;

    public GameObject goEffectFinish;
    public GameObject goEffectIdle;
    public GameObject goEffectFree;

    public Color colIdle;
    public Color colBusy;
    public Color colPercentFree;
    public Color colPercentNoFree;

    private string mJobId;

    protected Action<string> mHdlOnClicked;

    public void Init(Action<string> hdlOnClicked)
    {
        // Each call to Init adds another click subscription, so a click is reported once per call.
        UIEventListener.Get(collider.gameObject).onClick += OnClick;
        mHdlOnClicked = hdlOnClicked;
        lblFree.text = DI18n.T("button.free-speedup");

        Utils.SetActive(goEffectFinish, false);
        Utils.SetActive(goEffectIdle, false);
        Utils.SetActive(goEffectFree, false);
    }

    public void SetData(JobVO.JobType jobType, bool hasUnlock, string jobId, int curCount, int maxCount)
    {
        mJobId = jobId;
        if (hasUnlock)
        {
            Utils.SetActive(lblJobCount.gameObject, true);
            Color countColor = Color.clear;
            // An empty job id means the slot is idle: the progress fill is hidden, the count uses
            // the idle colour, and the idle effect is on.
            if (string.IsNullOrEmpty(mJobId))
            {
                Utils.SetActive(lblFree.gameObject, false);
                Utils.SetActive(sprPercent.gameObject, false);
                countColor = colIdle;
                Utils.SetActive(goEffectIdle, true);
                Utils.SetActive(goEffectFree, false);
            }
            else
            {
                Utils.SetActive(sprPercent.gameObject, true);
                countColor = colBusy;
                // While a job runs, the idle effect still shows if slots remain free; it shows at
                // 1/2 but not at 2/2.
                Utils.SetActive(goEffectIdle, curCount < maxCount);
            }
            // A colour prefix followed by the count, for example 1/2 in the busy colour.
            lblJobCount.text = Utils.ToHtmlColor(countColor) + curCount + "/" + maxCount;
        }
        else
        {
            Utils.SetActive(lblFree.gameObject, false);
            Utils.SetActive(sprPercent.gameObject, false);
            Utils.SetActive(lblJobCount.gameObject, false);
            Utils.SetActive(goEffectIdle, false);
            Utils.SetActive(goEffectFree, false);
        }
        // The icon name follows the type, so Building gives job_building.
        sprJobIcon.spriteName = "job_" + jobType.ToString().ToLower();
        sprJobIcon.MakePixelPerfect();
    }

    public void UpdateData(float percent, bool isFree)
    {
        sprPercent.fillAmount = percent;
        sprPercent.color = isFree ? colPercentFree : colPercentNoFree;
        Utils.SetActive(lblFree.gameObject, isFree);
        Utils.SetActive(goEffectFree, isFree);
    }

    public void ShowFinishEffect()
    {
        Utils.SetActive(goEffectFinish, true);
        Utils.ShowEffect(goEffectFinish, false);
    }

    public void OnClick(GameObject obj)
    {
        if (mHdlOnClicked != null)
        {
            mHdlOnClicked(mJobId);
        }
    }
}
