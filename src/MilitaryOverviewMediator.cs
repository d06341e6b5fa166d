/*
 * Drives the military overview dialog. On open it tallies the player's troops and gives the view a
 * per-type-and-level list, an owned/capacity string and the count held in march teams. Tallies add
 * idle troops, troops assigned to march teams and troops still training. The train button closes
 * the dialog and opens the infantry camp training view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class MilitaryOverviewMediator : Mediator<MilitaryOverviewDialog>
{
    /// <summary>
    /// Both totals are reset and rebuilt by each GetTroopDetail call and are only meaningful after
    /// it.
    /// </summary>
    ulong mInTeamCount = 0;
    ulong mOwnCount = 0;

    public MilitaryOverviewMediator()
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();
        AddListeners();
    }

    public override void OnOpen(object param)
    {
        View.Init();
        // Arguments are evaluated left to right, so GetTroopDetail refreshes both counters before
        // the strings read them.
        View.SetData(GetTroopDetail(), mOwnCount + " / " + App.ProxyMgr.TroopProxy.TroopCapacity, mInTeamCount.ToString());
    }

    private void AddListeners()
    {
        UIEventListener.Get(View.btnTrain.gameObject).onClick += Go2Train;
    }

    private void Go2Train(GameObject go)
    {
        View.CloseSelf();
        BuildingInfoDisplayVO buidlingInfo = new BuildingInfoDisplayVO {
            name = BuildingType.InfantryCamp.ToString().ToLower(),
        };
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.TroopTrainingView, buidlingInfo, false});
    }

    public List<TroopVO> GetTroopDetail()
    {
        mInTeamCount = 0;
        mOwnCount = 0;
        List<TroopVO> militaryVOs = new List<TroopVO>();
        // Indexed by lowercase type name, then level, so team and training quantities land on the
        // same TroopVO objects held in militaryVOs.
        Dictionary<string, Dictionary<int, TroopVO>> _troops = new Dictionary<string, Dictionary<int, TroopVO>>();
        TroopVO troop;
        foreach (KeyValuePair<TroopProxy.TroopType, Dictionary<int, ulong>> kvp in App.ProxyMgr.TroopProxy.AvailableTroops)
        {
            foreach (KeyValuePair<int, ulong> item in kvp.Value)
            {
                troop = new TroopVO()
                {
                    troopType = kvp.Key,
                    troopName = kvp.Key.ToString().ToLower(),
                    troopLevel = item.Key,
                    ownCount = item.Value,
                };
                militaryVOs.Add(troop);
                mOwnCount += troop.ownCount;
                if (!_troops.ContainsKey(troop.troopName))
                {
                    _troops.Add(troop.troopName, new Dictionary<int, TroopVO>());
                }
                _troops[troop.troopName].Add(troop.troopLevel, troop);
            }
        }

        //march team
        List<MarchTeam> marchTeams = App.ProxyMgr.MarchTeamProxy.GetAllMarchTeam();
        foreach (MarchTeam marchTeam in marchTeams)
        {
            foreach (General general in marchTeam.generalList)
            {
                // Each general's unitType and unitLevel must already be keys from the available
                // troops, or the indexer throws KeyNotFoundException; training jobs below carry
                // the same requirement. For example, 100 idle, 30 in a team and 20 training give
                // ownCount 150 and inTeamCount 30.
                _troops[general.unitType][general.unitLevel].inTeamCount += general.unitQty;
                _troops[general.unitType][general.unitLevel].ownCount += general.unitQty;
                mInTeamCount += general.unitQty;
                mOwnCount += general.unitQty;
            }
        }

        //training jobs
        foreach (JobVO item in App.ProxyMgr.JobProxy.TrainingJobs)
        {
            JobVO.TrainingJobArgs args = item.TrainingArgs;
            _troops[args.type][args.level].ownCount += (ulong)args.quantity;
            mOwnCount += (ulong)args.quantity;
        }
        // Drops levels with no troops anywhere before sorting.
        militaryVOs.RemoveAll((TroopVO tvo) => { return tvo.ownCount == 0; });
        militaryVOs.Sort(TroopVO.CompareTroopByLevel);
        return militaryVOs;
    }

}
