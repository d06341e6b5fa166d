/*
 * Fills the research info dialog from a research's next-level data row and the current research
 * job state. SetData stores the research name and top level, which Refresh and FindJob read, so
 * SetData must run before Refresh. Refresh can also be called alone to redraw. With no next row,
 * only the level shows and the costs and buttons are hidden. Each cost and requirement is wrapped
 * in okColor or lackColor markup, depending on what the city holds now.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One research: its icon, name and level, the silver, food and wood and the
/// buildings and researches the next level needs (each marked met or not), and its time. The
/// research button researches, or speeds up this research's job; the speed button finishes the
/// research at once for gold. Past the top level (no next row) only the level shows.
/// </summary>
public class ResearchInfoDialog : GUIDialog
{
    /// <summary>
    /// MyselfUpgrading shows the job bar in place of the costs and speed button, and labels the
    /// research button as a speed-up. OtherUpgrading keeps the costs but also labels the research
    /// button as a speed-up.
    /// </summary>
    public enum ResearchJobState
    {
        None,
        MyselfUpgrading,
        OtherUpgrading,
    }

    public UISprite sprIcon;
    public UILabel lblName;
    public UILabel lblLevel;
    public UILabel lblSilver;
    public UILabel lblFood;
    public UILabel lblWood;
    public UILabel lblRequire;
    public UILabel lblTime;
    public GameObject costRoot;
    public GameObject jobRoot;
    public UIProgressBar pbJob;
    public UILabel lblJobTime;
    public GameObject researchBtn;
    public UILabel lblResearchBtn;
    public GameObject speedUpBtn;
    public UILabel lblSpeedUpBtn;
    public Color okColor = Color.white;
    public Color lackColor = Color.red;

    /// <summary>
    /// Both are set by SetData. Refresh reads them for the level label, and FindJob matches jobs
    /// against _researchName.
    /// </summary>
    string _researchName;
    int _maxLevel;

    public void SetData(ResearchGraphVO vo, ResearchJobState state)
    {
        _researchName = vo.name;
        _maxLevel = vo.maxLevel;
        sprIcon.spriteName = vo.name;
        lblName.text = DI18n.T("research." + vo.name + ".name");
        Refresh(vo.nextLevelGDS, state);
    }

    public void Refresh(GDSKit.research next, ResearchJobState state)
    {
        int curLevel = App.ProxyMgr.ResearchProxy.GetResearchLevel(_researchName);
        lblLevel.text = curLevel + "/" + _maxLevel;

        bool hasNext = next != null;
        // The job bar shows whenever the state is MyselfUpgrading, even with no next level,
        // because these lines run before the early return. In that case it keeps its old values.
        Utils.SetActive(costRoot, hasNext && state != ResearchJobState.MyselfUpgrading);
        Utils.SetActive(jobRoot, state == ResearchJobState.MyselfUpgrading);
        Utils.SetActive(researchBtn, hasNext);
        Utils.SetActive(speedUpBtn, hasNext && state != ResearchJobState.MyselfUpgrading);
        if (!hasNext)
        {
            return;
        }

        var city = App.ProxyMgr.CityProxy;
        SetCost(lblSilver, next.need_silver, city.GetResource(CityProxy.ResType.SILVER));
        SetCost(lblFood, next.need_food, city.GetResource(CityProxy.ResType.FOOD));
        SetCost(lblWood, next.need_wood, city.GetResource(CityProxy.ResType.WOOD));

        var require = new List<string>();
        if (next.need_building != null)
        {
            foreach (var nb in next.need_building)
            {
                var building = city.GetBuilding(nb.name);
                // A building the city does not have counts as unmet.
                bool met = building != null && (long)building.level >= nb.lv;
                // Each line is colour markup, the localized name and " Lv." plus the level, closed
                // by [-]. For example, a met level-5 need reads as okColor markup, then the name,
                // then " Lv.5[-]".
                require.Add(Utils.ToHtmlColor(met ? okColor : lackColor) + DI18n.T("building." + nb.name + ".name") + " Lv." + nb.lv + "[-]");
            }
        }
        if (next.need_research != null)
        {
            foreach (var nr in next.need_research)
            {
                bool met = App.ProxyMgr.ResearchProxy.GetResearchLevel(nr.name) >= nr.lv;
                require.Add(Utils.ToHtmlColor(met ? okColor : lackColor) + DI18n.T("research." + nr.name + ".name") + " Lv." + nr.lv + "[-]");
            }
        }
        // Lines are joined by newlines. With no building or research needs, the label is emptied.
        lblRequire.text = string.Join("\n", require.ToArray());
        // need_time is in milliseconds, as for troops.
        lblTime.text = TimeFormatter.FormatH2M2S2Trim(Mathf.Max(next.need_time / 1000, 1));

        switch (state)
        {
            case ResearchJobState.None:
                lblResearchBtn.text = DI18n.T("common.research");
                break;
            case ResearchJobState.MyselfUpgrading:
                JobVO job = FindJob();
                // The free speed-up text needs both a found job and FreeSpeedup set.
                bool free = job != null && job.FreeSpeedup;
                lblResearchBtn.text = DI18n.T(free ? "button.free_speedup" : "button.speedup");
                if (job != null)
                {
                    // A job with zero Duration shows a full bar. Otherwise Percent is clamped into
                    // 0..1.
                    pbJob.value = job.Duration == 0 ? 1f : Mathf.Clamp01(job.Percent);
                    // A negative remaining time shows as zero.
                    lblJobTime.text = TimeFormatter.FormatH2M2S2Trim(Mathf.Max(job.TimeRemain, 0));
                }
                break;
            case ResearchJobState.OtherUpgrading:
                lblResearchBtn.text = DI18n.T("button.speedup");
                break;
        }
        lblSpeedUpBtn.text = DI18n.T("button.speedup");
    }

    void SetCost(UILabel label, int need, ulong have)
    {
        // need is cast to ulong to compare with the holding. For example, need 500 with have 300
        // gives lackColor markup around 500.
        label.text = Utils.ToHtmlColor(have >= (ulong)need ? okColor : lackColor) + need + "[-]";
    }

    JobVO FindJob()
    {
        // Scans every job. The first research job whose research name matches wins, and null means
        // no such job.
        foreach (var pair in App.ProxyMgr.JobProxy.Jobs)
        {
            if (pair.Value.Type == JobVO.JobType.Research && pair.Value.GetResearchName() == _researchName)
            {
                return pair.Value;
            }
        }
        return null;
    }
}
