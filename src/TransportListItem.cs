/*
 * Shows one transport job as a row and reports taps on locate and speed-up together with that job.
 * A tap before SetData passes a null job. UpdateTime redraws the time and bar each time it is
 * called.
 */
using System;
using UnityEngine;

/// <summary>
/// One transport of the transport list: description, remaining time, progress and the locate
/// and speed-up buttons.
/// </summary>
public class TransportListItem : MonoBehaviour
{
    public UILabel lblDesc;
    public UILabel lblTime;
    public UIProgressBar pbTime;
    public GameObject btnLocate;
    public GameObject btnSpeedUp;

    public Action<JobVO> hdlLocateClicked;
    public Action<JobVO> hdlSpeedUpClicked;

    JobVO _job;

    void Awake()
    {
        // The handlers are read at tap time, so they can be assigned after Awake.
        UIEventListener.Get(btnLocate).onClick = go => { if (hdlLocateClicked != null) hdlLocateClicked(_job); };
        UIEventListener.Get(btnSpeedUp).onClick = go => { if (hdlSpeedUpClicked != null) hdlSpeedUpClicked(_job); };
    }

    public void SetData(JobVO job)
    {
        _job = job;
        lblDesc.text = job.JobDesc;
        UpdateTime();
    }

    public void UpdateTime()
    {
        if (_job == null)
        {
            return;
        }
        // A negative remaining time is shown as zero.
        lblTime.text = TimeFormatter.FormatH2M2S2Trim(Mathf.Max(_job.TimeRemain, 0));
        // A job with zero Duration shows a full bar; otherwise Percent is clamped into 0..1.
        pbTime.value = _job.Duration == 0 ? 1f : Mathf.Clamp01(_job.Percent);
    }
}
