/*
 * Shows one node of a research graph. SetData fills its icon, text and level, and can also set a
 * timed job. Update then counts that job down each frame against server time. A click hands the
 * node's ResearchGraphVO to callback. A job exists only when endTimeMS is later than startTimeMS.
 */
using UnityEngine;
using System;

/// <summary>
/// 研究图标中元素
/// </summary>
public class ResearchSlot : MonoBehaviour
{
    public UISprite sprBg;
    public UISprite sprIcon;
    public UISprite sprIconGrey;
    public UILabel lblDesc;
    public UILabel lblLevel;
    public UIProgressBar pbJob;
    public UILabel lblJobTime;
    public GameObject upgradableTip;
    public Action<ResearchGraphVO> callback;

    public ResearchGraphVO VO { get { return vo; } }
    public float PosX { get { return transform.localPosition.x; } set { transform.SetLocalX(value); } }
    public float PosY { get { return transform.localPosition.y; } set { transform.SetLocalY(value); } }

    private ResearchGraphVO vo;
    private ulong startTimeMS;
    private ulong endTimeMS;
    private bool haveJob;

    public void SetData(ResearchGraphVO vo, string icon, string desc, string levelStr, ulong startTimeMS = 0, ulong endTimeMS = 0)
    {
        this.vo = vo;
        this.startTimeMS = startTimeMS;
        this.endTimeMS = endTimeMS;
        // Equal times mean no job, and that includes the default zeros. In that case the level
        // label shows instead of the progress bar.
        this.haveJob = endTimeMS > startTimeMS;
        Utils.SetActive(sprIcon.gameObject, vo.isGraphicUnlocked);
        Utils.SetActive(sprIconGrey.gameObject, !vo.isGraphicUnlocked);
        sprIconGrey.spriteName = icon;
        sprIcon.spriteName = icon;
        lblDesc.text = desc;
        lblLevel.text = levelStr;
        Utils.SetActive(lblLevel.gameObject, !haveJob);
        Utils.SetActive(pbJob.gameObject, haveJob);
        Utils.SetActive(upgradableTip, vo.isUpgradable);
        // Unlocked nodes get an orange-yellow background (red 1, green 174/255, blue 0). Locked
        // nodes get a white one.
        sprBg.color = vo.isGraphicUnlocked ? new Color(1.0f, 174 / 255f, 0) : Color.white;
    }

    void Update()
    {
        // Without the application proxy there is no server clock, so the countdown is skipped for
        // that frame.
        if (null == App.ProxyMgr || App.ProxyMgr.ApplicationProxy == null)
        {
            return;
        }
        if (!haveJob)
        {
            return;
        }
        ulong current = App.ProxyMgr.ApplicationProxy.CurrentServerTimeMS;
        // Once the end time is reached the job flag is cleared. Later frames then return early,
        // and the bar stays at zero.
        if (current >= endTimeMS)
        {
            haveJob = false;
            lblJobTime.text = "-";
            pbJob.value = 0f;
        }
        else
        {
            float progress = (float)(current - startTimeMS) / (float)(endTimeMS - startTimeMS);
            // The bar shows the share of time remaining, capped at 0.9. With start 0 and end
            // 10000, current 2500 gives progress 0.25 and a value of 0.75. At current 500,
            // progress 0.05 is raised to 0.1, giving 0.9.
            pbJob.value = 1f - Mathf.Clamp(progress, 0.1f, 1);
            // Remaining milliseconds are truncated to whole seconds, so 7500 becomes 7.
            int second = (int)((endTimeMS - current) / 1000);
            lblJobTime.text = TimeFormatter.FormatH2M2S2Trim(second, 3);
        }
    }

    public void OnSelfClicked()
    {
        if (callback != null)
        {
            callback(vo);
        }
    }
}
