/*
 * One cell of the unfold view. It shows an entry's count and picks an icon per category, and for
 * transport, troop and city defense entries it fills a progress sprite that HeartBeat keeps
 * refreshing. Clicks are reported to the owner as the entry's category, through the handler given
 * to Init, which must be called before clicks can be delivered.
 */
using UnityEngine;

public class TriggerTipsUnfoldItem : MonoBehaviour
{
    public UILabel lblCount;
    public UISprite sprPercent;
    public UISprite sprIcon;

    private System.Action<TriggerTipsUnfoldView.UnfoldViewType> mHdlOnClicked;
    private TriggerTipsUnfoldView.UnfoldViewInfo mInfo;

    public void Init(System.Action<TriggerTipsUnfoldView.UnfoldViewType> hdlOnClicked)
    {
        UIEventListener.Get(gameObject).onClick += OnClicked;
        mHdlOnClicked = hdlOnClicked;
    }

    public void SetData(TriggerTipsUnfoldView.UnfoldViewInfo info)
    {
        // The info is held by reference, so HeartBeat and clicks use whatever values the mediator
        // last wrote into it.
        mInfo = info;

        lblCount.text = mInfo.count.ToString();
        string strSpriteName = string.Empty;
        // Categories without a progress bar hide the percent sprite. An unlisted type leaves the
        // icon name empty.
        switch (mInfo.viewType)
        {
            case TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss:
                Utils.SetActive(sprPercent.gameObject, false);
                strSpriteName = "button_checkbox_disable";
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.Transport:
                Utils.SetActive(sprPercent.gameObject, true);
                strSpriteName = "job_transport";
                UpdateJobPercent();
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.Treasure:
                Utils.SetActive(sprPercent.gameObject, false);
                strSpriteName = "icon_button_treasure";
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.MassMarch:
                Utils.SetActive(sprPercent.gameObject, false);
                strSpriteName = "job_mass";
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.CityDefense:
                Utils.SetActive(sprPercent.gameObject, true);
                UpdateCityRepairPercent();
                strSpriteName = "icon_repairbutton";
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop:
                Utils.SetActive(sprPercent.gameObject, true);
                UpdateJobPercent();
                strSpriteName = "job_trooptransport";
                break;
            default:
                break;
        }

        sprIcon.spriteName = strSpriteName;
    }

    public void HeartBeat()
    {
        // Only progress-bearing categories need per-tick updates; the others keep what SetData
        // drew.
        if (mInfo.viewType == TriggerTipsUnfoldView.UnfoldViewType.Transport
            || mInfo.viewType == TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop)
        {
            UpdateJobPercent();
        }
        else if (mInfo.viewType == TriggerTipsUnfoldView.UnfoldViewType.CityDefense)
        {
            UpdateCityRepairPercent();
        }
    }

    private void UpdateJobPercent()
    {
        // param holds the job id set by the mediator. If that job is no longer found, the fill
        // keeps its last value.
        JobVO job = App.ProxyMgr.JobProxy.GetJobByJobID(mInfo.param as string);
        if (job != null)
        {
            sprPercent.fillAmount = job.Percent;
        }
    }

    private void UpdateCityRepairPercent()
    {
        // The fill comes straight from the city proxy's defense percentage.
        sprPercent.fillAmount = App.ProxyMgr.CityProxy.GetCityDefensePercentage();
    }

    private void OnClicked(GameObject obj)
    {
        // Clicks that arrive before SetData, or with no handler set, are ignored.
        if (mHdlOnClicked != null && mInfo != null)
        {
            mHdlOnClicked(mInfo.viewType);
        }
    }
}
