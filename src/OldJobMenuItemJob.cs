/*
 * Job row for the job menu that keeps a JobVO, its remaining seconds and its progress, and redraws
 * its labels, progress bar and buttons on each data change. The menu sets a job's data once, then
 * pushes time and progress on each heartbeat. SwitchContent cross-fades between the time label and
 * the description label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 正在进行的工作一览的Job Item
/// </summary>
public class OldJobMenuItemJob : OldJobMenuItemBase
{   
    private int _timeRemain;
    private string _jobDesc;
    private float _percentRunned;
    public UILabel lblJobDesc;
    public UILabel lblJobTime;
    public GameObject btnFree;
    public GameObject btnSpeedup;
    public UILabel lblSpeedUp;
    public UILabel lblFree;
    public UIProgressBar pbProgress;
    private JobVO _job;
    public System.Action<JobVO> hdlBtnSpeedUpClicked;
    private bool _switchingToFree = false;
    private float _switchToFreeDur = 0.2f;
    private float _switchDur = 0.5f;

    /// <summary>
    /// Only one label starts visible: the time label when showTime is true, otherwise the
    /// description.
    /// </summary>
    public void Init(bool showTime)
    {
        Init();
        lblSpeedUp.text = DI18n.T("button.speedup");
        lblFree.text = DI18n.T("button.free-speedup");
        lblJobDesc.alpha = showTime? 0:1;
        lblJobTime.alpha = showTime? 1:0;
    }

    /// <summary>
    /// A full refresh also sets the icon from the job type; progress stays at the given value, 0 by
    /// default, until the next time update.
    /// </summary>
    public void SetData(JobVO job, float percentRunned = 0)
    {
        _job = job;
        _timeRemain = job.TimeRemain;
        _jobDesc = job.JobDesc;
        _percentRunned = percentRunned;
        SetData(job.Type);
        RefreshUI();
    }

    public void SetData(int timeRemain, float percentRunned)
    {
        _timeRemain = timeRemain;
        _percentRunned = percentRunned;
        RefreshUI();
    }

    /// <summary>
    /// Once the job allows free speed-up, the free button replaces the speed-up button. The
    /// activeSelf check makes this happen only on the first such refresh, and nothing here switches
    /// back. With no time left, the label shows a dash and the bar is full.
    /// </summary>
    private void RefreshUI()
    {
        if (_job.FreeSpeedup)
        {
            if (!btnFree.activeSelf)
            {
                btnFree.SetActive(true);
                btnSpeedup.SetActive(false);
            }
        }       

        if (_timeRemain > 0)
        {
            lblJobTime.text = TimeFormatter.FormatH2M2S2Trim(_timeRemain, -1);
            pbProgress.value = _percentRunned;
        }
        else
        {
            lblJobTime.text = "-";
            pbProgress.value = 1;
        }

        lblJobDesc.text = _job.JobDesc;
    }

    IEnumerator SwitchToFree()
    {
        _switchingToFree = true;
        var freePnl = btnFree.GetComponent<UIPanel>();
        var instantPnl = btnSpeedup.GetComponent<UIPanel>();
        btnFree.SetActive(true);
        MultiTask switchingTask = new MultiTask();
        switchingTask.AddSubTask(
            new UIPanelAlphaAnimation(freePnl, 0, 1, _switchToFreeDur).DoAnimation());
        switchingTask.AddSubTask(
            new UIPanelAlphaAnimation(instantPnl, 0, 1, _switchToFreeDur).DoAnimation());
        yield return switchingTask.Exec();
        btnSpeedup.SetActive(false);
        _switchingToFree = false;
    }

    public void OnBtnSpeedUpClicked()
    {
        if (hdlBtnSpeedUpClicked != null)
        {
            hdlBtnSpeedUpClicked(_job);
        }
    }

    public void SwitchContent(bool showTime)
    {
        App.TaskMgr.Exec(SwitchContentCo(showTime));
    }

    /// <summary>
    /// Both labels fade in opposite directions over _switchDur, 0.5 seconds, so showing the time
    /// fades the description out, and the reverse.
    /// </summary>
    IEnumerator SwitchContentCo(bool showTime)
    {
        var timeBeginAlpha = showTime ? 0 : 1;
        var timeEndAlpha = showTime ? 1 : 0;
        var descBeginAlpha = showTime ? 1 : 0;
        var descEndAlpha = showTime ? 0 : 1;
        MultiTask switchTask = new MultiTask();
        switchTask.AddSubTask(
            new FloatPropertyUpdateAnimation(lblJobTime, timeBeginAlpha, timeEndAlpha, "alpha", _switchDur)
            .DoAnimation());
        switchTask.AddSubTask(
            new FloatPropertyUpdateAnimation(lblJobDesc, descBeginAlpha, descEndAlpha, "alpha", _switchDur)
            .DoAnimation());
        yield return switchTask.Exec();
    }
}
