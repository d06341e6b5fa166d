/*
 * Drives the troop training view. On open it reads the building and tab from the menu args, wires
 * the view's handlers, selects the building's troop when config rows exist for it, and shows the
 * chosen tab. Choosing a troop category loads all of its levels with their requirement checks and
 * owned counts. Job and unit-list events re-enable the train button and refresh the selection, and
 * each heartbeat pushes every training job's remaining time and instant-finish cost. The stats tab
 * adds up idle, in-team and in-training troops per type and level.
 */
using System;
using System.Collections.Generic;
using GDSKit;
using UnityEngine;

/// <summary>
/// Troop training channel of the event menu. Args as the menu passes them: [1] the camp building
/// (BuildingInfoDisplayVO) whose troop is selected first, [3] the tab, "training" (default) or
/// "stats". Training trains or instantly trains the selected troop level, follows its training
/// job and speeds it up; stats lists the troops owned.
/// </summary>
public class TroopTrainingMediator : Mediator<TroopTrainingView>
{
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.OneJobAdded, OnJobChanged);
        AddListener(EventId.OneJobUpdated, OnJobChanged);
        AddListener(EventId.OneJobRemoving, OnJobRemoving);
        AddListener(EventId.UnitListReceived, OnUnitListReceived);
        AddListener(EventId.HeartBeat, OnHeartBeat);
    }

    public override void OnOpen(object param)
    {
        object[] args = param as object[];
        // Missing args or a value of another type leave building null, and the infantry camp's
        // troop is used instead.
        BuildingInfoDisplayVO building = args != null && args.Length > 1 ? args[1] as BuildingInfoDisplayVO : null;
        string tab = args != null && args.Length > 3 ? args[3] as string : null;

        View.onToggleChangedHandler = OnToggleChanged;
        View.onCategorySelectHandler = OnCategorySelected;
        View.trainingHdl = OnTraining;
        View.instantTrainingHdl = OnInstantTraining;
        View.onSpeedUpHandler = OnSpeedUp;

        View.InitTroopCategoryLayout();
        View.InitTextField();

        // With no building, the name passed on is BuildingType.InfantryCamp lower-cased,
        // "infantrycamp".
        string buildingName = building != null && !string.IsNullOrEmpty(building.name) ? building.name : BuildingType.InfantryCamp.ToString().ToLower();
        string troopName = TroopProxy.GetTroopType(buildingName);
        // Only troops with a category button (a building_relatetroop row and troop stats) can be
        // selected.
        if (building_relatetroop.Find(r => r.troop_name == troopName).Count > 0
            && troop_stats.Find(t => t.troop_name == troopName).Count > 0)
        {
            View.OnCategorySelected(TroopProxy.TroopNameToType(troopName));
        }
        // The tutorial's training taps the button of the troop and level shown.
        if (View.curTroopStat != null)
        {
            // The trigger key is the trigger prefix, then "_", the troop name, "_" and the level,
            // so each troop and level gets its own tutorial target.
            FTEMask.AddTrigger(FTETriggerDefine.TroopTrainingViewTrainButton + "_" + View.curTroopStat.troop_name + "_" + View.curTroopStat.troop_level, View.btnTrain.gameObject);
        }

        // Any tab other than "stats", including no tab at all, opens training.
        bool stats = tab == "stats";
        View.tglTrain.value = !stats;
        View.tglStats.value = stats;
        // Called directly so the subpages match the chosen tab at once, and the stats are filled
        // when the stats tab is chosen.
        OnToggleChanged();
    }

    public override void OnRemove()
    {
        View.OnRemove();
        base.OnRemove();
    }

    void OnToggleChanged()
    {
        // The category buttons are hidden together with the training subpage while stats are
        // shown.
        bool stats = View.tglStats.value;
        Utils.SetActive(View.trainingSubpage, !stats);
        Utils.SetActive(View.troopCategories, !stats);
        Utils.SetActive(View.statsSubpage, stats);
        if (stats)
        {
            RefreshStats();
        }
    }

    /// <summary>
    /// troopName is the lower-cased troop type; every level of it goes into the carousel.
    /// </summary>
    void OnCategorySelected(string troopName)
    {
        List<troop_stats> troopStats = troop_stats.Find(t => t.troop_name == troopName);
        // Sorted by ascending level, so the carousel runs from the lowest level up.
        troopStats.Sort((a, b) => a.troop_level.CompareTo(b.troop_level));
        Dictionary<int, RequirementProxy.CheckResult> checkResults = new Dictionary<int, RequirementProxy.CheckResult>();
        foreach (var ts in troopStats)
        {
            // Each check is for training one unit at that level, keyed by level. If two rows share
            // a level, the later check overwrites the earlier one.
            checkResults[ts.troop_level] = App.ProxyMgr.RequirementProxy.CheckTrainingReq(ts.troop_name, ts.troop_level, 1);
        }
        Dictionary<int, ulong> levelDic = App.ProxyMgr.TroopProxy.LevelDic(TroopProxy.TroopNameToType(troopName));
        // Fullness is judged on the lowest level only: the troop counts as full when the most that
        // can be trained, ignoring food, is 0. An empty list leaves the view showing its previous
        // troop.
        bool troopFull = troopStats.Count > 0 && App.ProxyMgr.TroopProxy.GetMaxCanTrainingTroopIgnoreFood(troopStats[0]) == 0;
        if (troopStats.Count > 0)
        {
            View.SetTroopInfoData(troopFull, troopStats, checkResults, levelDic);
        }
    }

    void OnTraining(troop_stats troopStat, int count)
    {
        // A null troop or a count of zero or less sends nothing.
        if (troopStat == null || count <= 0)
        {
            return;
        }
        App.ProxyMgr.TroopProxy.TrainUnit(troopStat.troop_name, troopStat.troop_level, (ulong)count);
        // The button stays disabled until a training job event reaches OnJobChanged.
        View.EnableTrainButton(false);
    }

    void OnInstantTraining(troop_stats troopStat, int count)
    {
        if (troopStat == null || count <= 0)
        {
            return;
        }
        // Disabled before the request goes out. The callback re-enables it only if the view still
        // exists.
        View.EnableTrainButton(false);
        App.ProxyMgr.TroopProxy.InstantTrainUnit(troopStat.troop_name, troopStat.troop_level, (ulong)count, () =>
        {
            if (View != null)
            {
                View.EnableTrainButton(true);
                View.UpdateSelectAll(true);
            }
        });
    }

    void OnSpeedUp()
    {
        JobVO job = View.IsCurTroopTraining();
        if (job != null)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish, new Tupple<string, Action>(job.JobID, null));
        }
    }

    void OnJobChanged(object param)
    {
        // For added and updated jobs, param is the job id.
        JobVO job = App.ProxyMgr.JobProxy.GetJobByJobID(param as string);
        // Reacts only to training jobs, and only while a troop is selected.
        if (job == null || job.Type != JobVO.JobType.Training || View.curTroopStat == null)
        {
            return;
        }
        View.EnableTrainButton(true);
        View.UpdateSelectAll(false);
    }

    void OnJobRemoving(object param)
    {
        JobVO job = param as JobVO;
        if (job == null || job.Type != JobVO.JobType.Training)
        {
            return;
        }
        // For removal, param is the JobVO itself, not its id.
        View.RmvJob(job.TrainingArgs.type, job.TrainingArgs.level);
    }

    void OnUnitListReceived(object param)
    {
        if (View.curTroopStat != null)
        {
            View.UpdateSelectAll(false);
        }
        if (View.tglStats.value)
        {
            RefreshStats();
        }
    }

    void OnHeartBeat(object param)
    {
        foreach (JobVO job in App.ProxyMgr.JobProxy.TrainingJobs)
        {
            var targs = job.TrainingArgs;
            // Both times are converted to long before subtracting, so a job already past its end
            // gives a negative left time.
            long leftTime = (long)job.EndTime - (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;
            View.UpdateJob(targs.type, targs.level, App.ProxyMgr.JobProxy.GetInstantFinishRuby(job.JobID), leftTime, job.Duration);
        }
    }

    /// <summary>
    /// Owned troops by type and level: idle, in march teams and in training; levels with none are
    /// left out.
    /// </summary>
    void RefreshStats()
    {
        var troops = new Dictionary<string, TroopVO>();
        // Returns the entry for name_level and creates it on first use, so the idle, team and
        // training counts of one type and level add up in a single entry. For example, 100 idle
        // plus 30 in a team at level 2 gives ownCount 130 and inTeamCount 30.
        Func<TroopProxy.TroopType, string, int, TroopVO> get = (type, name, level) =>
        {
            string key = name + "_" + level;
            TroopVO vo;
            if (!troops.TryGetValue(key, out vo))
            {
                vo = new TroopVO { troopType = type, troopName = name, troopLevel = level };
                troops.Add(key, vo);
            }
            return vo;
        };

        ulong own = 0;
        ulong inTeam = 0;
        foreach (var kvp in App.ProxyMgr.TroopProxy.AvailableTroops)
        {
            foreach (var item in kvp.Value)
            {
                get(kvp.Key, kvp.Key.ToString().ToLower(), item.Key).ownCount += item.Value;
                // Idle troops count toward the total owned but not toward the number in teams.
                own += item.Value;
            }
        }
        foreach (var marchTeam in App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam())
        {
            foreach (var general in marchTeam.generalList)
            {
                var vo = get(TroopProxy.TroopNameToType(general.unitType), general.unitType, general.unitLevel);
                vo.inTeamCount += general.unitQty;
                vo.ownCount += general.unitQty;
                inTeam += general.unitQty;
                // Troops in march teams count both as owned and as in a team.
                own += general.unitQty;
            }
        }
        foreach (JobVO job in App.ProxyMgr.JobProxy.TrainingJobs)
        {
            var targs = job.TrainingArgs;
            get(TroopProxy.TroopNameToType(targs.type), targs.type, targs.level).ownCount += (ulong)targs.quantity;
            // Troops still in training count as owned but not as in a team.
            own += (ulong)targs.quantity;
        }

        var list = new List<TroopVO>(troops.Values);
        // Entries whose counts all came to zero are dropped.
        list.RemoveAll(t => t.ownCount == 0);
        list.Sort(TroopVO.CompareTroopByLevel);
        // The totals and the capacity are passed to the view as int.
        View.SetStatsData(list, (int)own, (int)App.ProxyMgr.TroopProxy.TroopCapacity, (int)inTeam);
    }
}
