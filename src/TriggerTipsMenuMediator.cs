/*
 * Drives the trigger-tips menu from game data. It listens for job, alliance boss, treasure, mass
 * march and city events, and for six categories compares fresh proxy data with a snapshot of the
 * last check to tell whether something new appeared. Each category updates two pieces of shared
 * state: newMsgSet, the categories with unseen news that light the marker, and mCurUnfoldInfo, one
 * entry per category that currently has something. The entries are then pushed to the view through
 * UpdateUnfoldViewData. The menu content is visible only while entries exist, and the unfold view
 * gets data only while open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class TriggerTipsMenuMediator : Mediator<TriggerTipsMenu>
{
    //last info compare
    private HashSet<string> mLastTransportJobSet = new HashSet<string>();
    /// <summary>
    /// Together with the transport set above, these hold the ids or counts seen at the previous
    /// check, and an id missing from its snapshot counts as new. ResetStatus clears all of them
    /// except the troop set when the menu opens.
    /// </summary>
    private HashSet<string> mLastAllianceBossSet = new HashSet<string>();
    private HashSet<string> mLastTreasureSet = new HashSet<string>();
    private uint mLastMassAttackCount;
    private uint mLastMassDefenseCount;
    /// <summary>
    /// Whether the city was already damaged at the last check, so damage raises news only on the
    /// change from undamaged to damaged.
    /// </summary>
    private bool isCityDamaged;
    private HashSet<string> mLastAllianceTroopSet = new HashSet<string>();

    //DATA
    private bool mHasShowUnfoldView;
    /// <summary>
    /// One entry per category that has something to show, in the order the entries were created.
    /// This list is passed to the view as is, so its order sets the order of the items.
    /// </summary>
    private List<TriggerTipsUnfoldView.UnfoldViewInfo> mCurUnfoldInfo = new List<TriggerTipsUnfoldView.UnfoldViewInfo>();

    /// <summary>
    /// Categories with news the player hasn't opened yet. The tip button clears it, and the marker
    /// shows while it is non-empty and the unfold view is closed.
    /// </summary>
    private HashSet<TriggerTipsUnfoldView.UnfoldViewType> newMsgSet = new HashSet<TriggerTipsUnfoldView.UnfoldViewType>();

    public override void OnRegister()
    {
        base.OnRegister();
        // The unfold view starts closed, so HeartBeat and UpdateUnfoldViewData skip view updates
        // until the tip button opens it.
        mHasShowUnfoldView = false;

        View.hdlOnTipButtonClicked += OnTipButtonClicked;
        View.hdlOnUnfoldViewClicked += OnUnfoldViewClicked;

        // Job add, update and removal share one handler, which routes each job to the troop or the
        // transport category.
        AddListener(EventId.OneJobAdded, OnJobUpdate);
        AddListener(EventId.OneJobUpdated, OnJobUpdate);
        AddListener(EventId.OneJobRemoving, OnJobUpdate);
        AddListener(EventId.HeartBeat, HeartBeat);
        AddListener(EventId.NGUIEvent, OnNguiInput);
        AddListener(EventId.SceneClick, OnSceneClick);

        AddListener(EventId.AllianceBossRevBossList, OnAllianceBossUpdate);
        AddListener(EventId.OnMenuShowDetail, OnMenuShowDetail);
        AddListener(EventId.PlayerUpdate, OnPlayerUpdate);

        AddListener(EventId.TreasureInfoUpdate, OnTreasureInfoUpdate);

        AddListener(EventId.MassMarchCountUpdate, OnMassMarchCountUpdate);

        AddListener(EventId.CityReceived, OnCityDataUpdate);
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        // The snapshots and the entry list are emptied first, so existing transports, bosses,
        // treasures, mass marches and city damage all count as new in the checks below.
        ResetStatus();

        //check and update status
        OnTransportJobChanged(true);
        // With isInit = true these checks fill mCurUnfoldInfo without pushing to the view each
        // time; the single UpdateUnfoldViewData call at the end does that. City defense has no
        // such flag and pushes by itself.
        OnAllianceBossChanged(true);
        OnTreasureDataChange(true);
        OnMassMarchDataChange(true);
        OnCityDefenseDataChange();
        OnAllianceTroopJobChanged(true);

        //finally update unfold view
        UpdateUnfoldViewData();
    }

    private void HeartBeat(object param)
    {
        // Progress bars only need refreshing while the unfold view is open.
        if (mHasShowUnfoldView)
        {
            View.HeartBeat();
        }
    }

    private void OnJobUpdate(object param)
    {
        JobVO jobVo = null;
        // The event parameter is either a JobVO or a job id string, which is looked up in the job
        // proxy.
        if (param is JobVO)
        {
            jobVo = param as JobVO;
        }
        else
        {
            jobVo = App.ProxyMgr.JobProxy.GetJobByJobID(param as string);
        }

        // Troop jobs are handled and return first; jobs that are neither troop nor transport are
        // ignored.
        if (jobVo.IsAllianceTroopJob)
        {
            OnAllianceTroopJobChanged();
            return;
        }

        if (!jobVo.IsTransportJob)
        {
            return;
        }

        //transport job
        OnTransportJobChanged(); 
    }

    private void OnPlayerUpdate(object param)
    {
        //alliance boss Data changed
        //new boss or disband
        OnAllianceBossChanged();
    }

    private void OnAllianceBossUpdate(object param)
    {
        //alliance boss Data changed
        //new boss or disband
        OnAllianceBossChanged();
    }

    private void OnMenuShowDetail(object param)
    {
        MainChrome.MenuId menu = (MainChrome.MenuId)(int)param;
        // ShowUnfoldView posts this event with TriggerTips itself, so opening this menu's view
        // does not close it.
        if (menu != MainChrome.MenuId.TriggerTips)
        {
            //other menu has been showde
            HideUnfoldView();
        }
    }

    private void OnNguiInput(object param)
    {
        GUIMgr.NGUIEvent evt = param as GUIMgr.NGUIEvent;
        // Any NGUI click on an object with no TriggerTipsMenuMediator among its parents closes the
        // unfold view; clicks inside this menu's own hierarchy leave it open.
        if (evt.funcName == "OnClick"
            && evt.go.GetComponentInParent<TriggerTipsMenuMediator>() == null)
        {
            HideUnfoldView();
        }
    }

    private void OnSceneClick(object param)
    {
        //scene click
        HideUnfoldView();
    }

    private void OnTreasureInfoUpdate(object param)
    {
        OnTreasureDataChange();
    }

    private void OnMassMarchCountUpdate(object param)
    {
        OnMassMarchDataChange();
    }
    
    private void OnCityDataUpdate(object param)
    {
        OnCityDefenseDataChange();
    }

    //--------------------job-------------------------
    private void OnTransportJobChanged(bool isInit = false)
    {
        List<JobVO> jobList = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Transport);

        UpdateTransportNewMsg(jobList);

        UpdateTransportUnfoldView(jobList, isInit);
    }

    /// <summary>
    /// Marks Transport as new when any current job id is missing from the previous snapshot. For
    /// example, going from {a,b} to {b,c} counts as new because of c, but going from {a,b} to {b}
    /// does not. An empty list removes Transport from newMsgSet, and the marker is refreshed in
    /// every case.
    /// </summary>
    private void UpdateTransportNewMsg(List<JobVO> jobList)
    {
        bool isHasNewMsg = false;

        HashSet<string> lastSet = new HashSet<string>();
        for (int i = 0; i < jobList.Count; i++)
        {
            JobVO item = jobList[i];
            if (!mLastTransportJobSet.Contains(item.JobID))
            {
                isHasNewMsg = true;
            }
            lastSet.Add(item.JobID);
        }

        // The snapshot is replaced rather than merged, so removed jobs drop out and a job id that
        // comes back later counts as new again.
        mLastTransportJobSet = lastSet;

        if (isHasNewMsg 
            && !newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.Transport))
        {
            newMsgSet.Add(TriggerTipsUnfoldView.UnfoldViewType.Transport);
        }
        if (jobList.Count <= 0 && newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.Transport))
        {
            newMsgSet.Remove(TriggerTipsUnfoldView.UnfoldViewType.Transport);
        }

        OnNewMsgTips();
    }

    private void UpdateTransportUnfoldView(List<JobVO> jobList, bool isInit = false)
    {
        //found proc job, use timeremain to compare
        JobVO expectedProcJob = null;
        // Picks the job with the smallest TimeRemain, keeping the first one on ties; its id
        // becomes the entry's param, which the item uses for its progress bar.
        for (int i = 0; i < jobList.Count; i++)
        {
            JobVO item = jobList[i];
            if (expectedProcJob == null || expectedProcJob.TimeRemain > item.TimeRemain)
            {
                expectedProcJob = item;
            }
        }

        // With no jobs the entry is removed. Otherwise it is created if needed and rewritten:
        // three jobs with 40, 10 and 25 seconds left give count 3 and the id of the 10-second job.
        if (expectedProcJob == null)
        {
            RemoveUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.Transport);
        }
        else
        {
            TriggerTipsUnfoldView.UnfoldViewInfo info = GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.Transport);
            info.count = jobList.Count;
            info.param = expectedProcJob.JobID;
        }

        //Due the coroutine start in proxy is after this method, so it can't get the right count.
        if (!isInit)
        {
            //update unfoldview
            UpdateUnfoldViewData();
        }
    }

    //------------------alliance boss----------------
    private void OnAllianceBossChanged(bool isInit = false)
    {
        UpdateAllianceBossNewMsg();

        UpdateAllianceBossUnfoldView(isInit);
    }

    private void UpdateAllianceBossNewMsg()
    {
        //no summonable boss
        RpBossSummonStrongHoldList curMyOpenBoss = App.ProxyMgr.AllianceBossProxy.GetMyOpenBoss();
        // Without an open boss list the method returns before touching the snapshot or newMsgSet,
        // so any pending AllianceBoss news stays flagged.
        if (curMyOpenBoss == null)
        {
            return;
        }

        bool hasNewBoss = false;

        HashSet<string> lastSet = new HashSet<string>();
        // Same new-id check as for transport, keyed by each stronghold's monsterId.
        for (int i = 0; i < curMyOpenBoss.strongHoldList.Count; i++)
        {
            BossSummonStrongHold item = curMyOpenBoss.strongHoldList[i];
            if (!mLastAllianceBossSet.Contains(item.monsterId))
            {
                hasNewBoss = true;
            }
            lastSet.Add(item.monsterId);
        }

        mLastAllianceBossSet = lastSet;

        if (hasNewBoss
            && !newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss))
        {
            newMsgSet.Add(TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss);
        }
        if (curMyOpenBoss.strongHoldList.Count <= 0
            && newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss))
        {
            newMsgSet.Remove(TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss);
        }

        OnNewMsgTips();
    }

    private void UpdateAllianceBossUnfoldView(bool isInit)
    {
        RpBossSummonStrongHoldList curMyOpenBoss = 
            App.ProxyMgr.AllianceBossProxy.GetMyOpenBoss();

        TriggerTipsUnfoldView.UnfoldViewInfo info =
            GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss, false);
        // The entry is looked up without creating it. A missing boss list with no entry therefore
        // does nothing, and a missing list with an entry removes that entry.
        if (curMyOpenBoss == null)
        {
            if (info == null)
            {
                return;
            }
            RemoveUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss);
        }
        else
        {
            if (info == null)
            {
                info = 
                    GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss);
            }

            // An unchanged stronghold count returns without pushing to the view. A newly created
            // entry has count 0, so a list with zero strongholds keeps an entry with count 0 and
            // returns here.
            if (curMyOpenBoss.strongHoldList.Count == info.count)
            {
                return;
            }

            info.count = curMyOpenBoss.strongHoldList.Count;
        }
        if (!isInit)
        {
            UpdateUnfoldViewData();
        }
    }

    //-----------treasure---------.
    private void OnTreasureDataChange(bool isInit = false)
    {
        UpdateTreasureNewMsg();

        UpdateTreasureUnFoldView(isInit);
    }

    private void UpdateTreasureNewMsg()
    {
        // Same new-id check as for transport, keyed by treasure id.
        List<TreasureInfo> treasureList = App.ProxyMgr.TreasureProxy.GetTreasureList();
        bool isHasNewTreasure = false;
        HashSet<string> lastTreasureSet = new HashSet<string>();
        for (int i = 0; i < treasureList.Count; i++)
        {
            if (!mLastTreasureSet.Contains(treasureList[i].id))
            {
                isHasNewTreasure = true;
            }
            lastTreasureSet.Add(treasureList[i].id);
        }

        if (isHasNewTreasure
            && !newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.Treasure))
        {
            newMsgSet.Add(TriggerTipsUnfoldView.UnfoldViewType.Treasure);
        }
        if (treasureList.Count <= 0
            && newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.Treasure))
        {
            newMsgSet.Remove(TriggerTipsUnfoldView.UnfoldViewType.Treasure);
        }

        mLastTreasureSet = lastTreasureSet;
        // Here the marker is refreshed only when a new treasure appeared. An emptied list
        // therefore removes Treasure from newMsgSet, but the marker is not updated until another
        // category refreshes it.
        if (!isHasNewTreasure)
        {
            return;
        }
        OnNewMsgTips();
    }

    private void UpdateTreasureUnFoldView(bool isInit)
    {
        List<TreasureInfo> treasureList = App.ProxyMgr.TreasureProxy.GetTreasureList();

        TriggerTipsUnfoldView.UnfoldViewInfo info = 
            GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.Treasure, false);
        // Same pattern as the boss entry: remove when the list is empty, create if missing, and
        // return early when the count has not changed.
        if (treasureList.Count <= 0)
        {
            if (info == null)
            {
                return;
            }
            RemoveUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.Treasure);
        }
        else
        {
            if (info == null)
            {
                info = 
                    GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.Treasure);
            }
            if (treasureList.Count == info.count)
            {
                return;
            }
            info.count = treasureList.Count;
        }
        if (!isInit)
        {
            UpdateUnfoldViewData();
        }
    }

    //---------mass march----------.
    private void OnMassMarchDataChange(bool isInit = false)
    {
        UpdateMassNewMsg();

        UpdateMasUnFoldView(isInit);
    }

    private void UpdateMassNewMsg()
    {
        MarchProxy marchProxy = App.ProxyMgr.MarchProxy;
        bool isHasNewMass = false;
        // Mass marches have no ids, so any change in either count, up or down, counts as news.
        // Nothing is added to newMsgSet here, so the marker shows only if other categories are
        // already pending.
        if (mLastMassAttackCount != marchProxy.MassAttackCount)
        {
            mLastMassAttackCount = marchProxy.MassAttackCount;
            isHasNewMass = true;
        }
        if (mLastMassDefenseCount != marchProxy.MassDefenseCount)
        {
            mLastMassDefenseCount = marchProxy.MassDefenseCount;
            isHasNewMass = true;
        }

        if (isHasNewMass)
        {
            OnNewMsgTips();
        }
    }

    private void UpdateMasUnFoldView(bool isInit)
    {
        TriggerTipsUnfoldView.UnfoldViewInfo info =
            GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.MassMarch, false);
        // The entry count is the sum of attack and defense masses; 2 attack and 1 defense give 3.
        uint totalMassCount = App.ProxyMgr.MarchProxy.MassAttackCount + App.ProxyMgr.MarchProxy.MassDefenseCount;
        //has no mass march, if no info , return. else remove info
        if (totalMassCount == 0)
        {
            if (info == null)
            {
                return;
            }
            RemoveUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.MassMarch);
        }
        else
        {
            if (info == null)
            {
                //create new one
                info = GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.MassMarch);
            }
            else if (info.count == totalMassCount)
            {
                //no change, return
                return;
            }
            // The uint total is narrowed to int to match the entry's count field.
            info.count = (int)totalMassCount;
        }
        if (!isInit)
        {
            UpdateUnfoldViewData();
        }
    }

    //---------city defense--------.
    private void OnCityDefenseDataChange()
    {
        UpdateCityDefenseNewMsg();

        UpdateCityDefenseUnFoldView();
    }

    private void UpdateCityDefenseNewMsg()
    {
        bool isHasNewCityMsg = false;
        // News is raised only on the change from undamaged to damaged, tracked by isCityDamaged.
        // While the city is not damaged, CityDefense is taken out of newMsgSet.
        if (App.ProxyMgr.CityProxy.IsCityDemaged())
        {
            if (!isCityDamaged)
            {
                isCityDamaged = true;
                isHasNewCityMsg = true;
                if (!newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.CityDefense))
                {
                    newMsgSet.Add(TriggerTipsUnfoldView.UnfoldViewType.CityDefense);
                }
            }
        }
        else if (newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.CityDefense))
        {
            newMsgSet.Remove(TriggerTipsUnfoldView.UnfoldViewType.CityDefense);
        }

        if (isHasNewCityMsg)
        {
            OnNewMsgTips();
        }
    }

    private void UpdateCityDefenseUnFoldView()
    {
        // Once past the early return, this method pushes to the view even when nothing changed,
        // and also during OnOpen, because it has no isInit flag.
        TriggerTipsUnfoldView.UnfoldViewInfo info = GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.CityDefense, false);
        // The flag is overwritten with the current state. When the city is repaired it drops back
        // to false, so later damage raises news again.
        isCityDamaged = App.ProxyMgr.CityProxy.IsCityDemaged();
        if (!isCityDamaged)
        {
            if (info == null)
            {
                return;
            }
            RemoveUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.CityDefense);
        }
        else
        {
            if (info == null)
            {
                info = GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.CityDefense);
            }
            // City damage is a single state, so the count is 1 whenever the entry exists.
            info.count = 1;
        }

        //update unfoldview
        UpdateUnfoldViewData();
    }

    //------------alliance troop------------.
    private void OnAllianceTroopJobChanged(bool isInit = false)
    {
        // Alliance troop jobs follow the same new-id check and shortest-TimeRemain selection as
        // transport, using TroopMarch jobs and the troop snapshot.
        List<JobVO> jobList = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.TroopMarch);

        UpdateAllianceTroopNewMsg(jobList);

        UpdateAllianceTroopUnfoldView(jobList, isInit);
    }

    private void UpdateAllianceTroopNewMsg(List<JobVO> jobList)
    {
        bool isHasNewMsg = false;

        HashSet<string> lastSet = new HashSet<string>();
        for (int i = 0; i < jobList.Count; i++)
        {
            JobVO item = jobList[i];
            if (!mLastAllianceTroopSet.Contains(item.JobID))
            {
                isHasNewMsg = true;
            }
            lastSet.Add(item.JobID);
        }

        mLastAllianceTroopSet = lastSet;

        if (isHasNewMsg
            && !newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop))
        {
            newMsgSet.Add(TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop);
        }
        if (jobList.Count <= 0
            && newMsgSet.Contains(TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop))
        {
            newMsgSet.Remove(TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop);
        }

        OnNewMsgTips();
    }

    private void UpdateAllianceTroopUnfoldView(List<JobVO> jobList, bool isInit = false)
    {
        //found proc job, use timeremain to compare
        JobVO expectedProcJob = null;
        for (int i = 0; i < jobList.Count; i++)
        {
            JobVO item = jobList[i];
            if (expectedProcJob == null || expectedProcJob.TimeRemain > item.TimeRemain)
            {
                expectedProcJob = item;
            }
        }

        if (expectedProcJob == null)
        {
            RemoveUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop);
        }
        else
        {
            TriggerTipsUnfoldView.UnfoldViewInfo info = GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop);
            info.count = jobList.Count;
            info.param = expectedProcJob.JobID;
        }

        //Due the coroutine start in proxy is after this method, so it can't get the right count.
        if (!isInit)
        {
            //update unfoldview
            UpdateUnfoldViewData();
        }
    }

    //---------private------------
    private void ResetStatus()
    {
        mLastTransportJobSet.Clear();
        mLastAllianceBossSet.Clear();
        mLastTreasureSet.Clear();
        mLastMassAttackCount = 0;
        mLastMassDefenseCount = 0;
        isCityDamaged = false;
        mCurUnfoldInfo.Clear();
        HideUnfoldView();
        // The content stays hidden until some check adds an entry and UpdateUnfoldViewData shows
        // it again.
        HideMenu();
        View.SetNewMsgTips(false);
    }

    //create new info if no exist and bCreate == true
    private TriggerTipsUnfoldView.UnfoldViewInfo GetUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType type, bool create = true)
    {
        TriggerTipsUnfoldView.UnfoldViewInfo rltInfo = null;
        // Linear search, with at most one entry per type. With create = false a missing type
        // returns null, which callers use to tell whether an entry exists.
        for (int i = 0; i < mCurUnfoldInfo.Count; i++)
        {
            if (mCurUnfoldInfo[i].viewType == type)
            {
                rltInfo = mCurUnfoldInfo[i];
                break;
            }
        }

        if (rltInfo == null && create)
        {
            rltInfo = new TriggerTipsUnfoldView.UnfoldViewInfo();
            rltInfo.viewType = type;
            mCurUnfoldInfo.Add(rltInfo);
        }

        return rltInfo;
    }

    private void RemoveUnfoldInfo(TriggerTipsUnfoldView.UnfoldViewType type)
    {
        // Removing a type with no entry does nothing.
        mCurUnfoldInfo.RemoveAll(obj => obj.viewType == type);
    }

    private void UpdateUnfoldViewData()
    {
        // The menu content is visible whenever any entry exists, but the unfold view receives data
        // only while open; ShowUnfoldView calls this after opening to fill it. With no entries,
        // both the unfold view and the menu are hidden.
        if (mCurUnfoldInfo.Count > 0)
        {
            ShowMenu();

            if (!mHasShowUnfoldView)
            {
                return;
            }

            View.UpdateUnfoldViewInfo(mCurUnfoldInfo);
        }
        else
        {
            HideUnfoldView();
            HideMenu();
        }
    }

    private void HideUnfoldView()
    {
        View.SetUnfoldViewStatus(false);
        mHasShowUnfoldView = false;
    }

    private void ShowUnfoldView()
    {
        // With no entries the view stays closed and the marker is left unchanged.
        if (mCurUnfoldInfo.Count == 0)
        {
            //no info
            return;
        }

        //other menu will hide
        App.EventMgr.Post(EventId.OnMenuShowDetail, MainChrome.MenuId.TriggerTips);
        View.SetUnfoldViewStatus(true);
        mHasShowUnfoldView = true;
        // Opening the view counts as seeing the news, so the marker is cleared; the click handler
        // has already cleared newMsgSet before this runs.
        View.SetNewMsgTips(false);
        //get newest info and show
        UpdateUnfoldViewData();
    }

    private void OnNewMsgTips()
    {
        // While the unfold view is open the marker stays hidden, even when new news arrives.
        if (mHasShowUnfoldView)
        {
            return;
        }

        //new update , show tips
        View.SetNewMsgTips(newMsgSet.Count > 0);
    }

    private void ShowMenu()
    {
        Utils.SetActive(View.content, true);
    }

    private void HideMenu()
    {
        Utils.SetActive(View.content, false);
    }

    private void OnTipButtonClicked()
    {
        // Each tip-button click clears pending news, whether it opens or closes the unfold view.
        newMsgSet.Clear();
        if (mHasShowUnfoldView)
        {
            HideUnfoldView();
        }
        else
        {
            ShowUnfoldView();
        }
    }

    private void OnUnfoldViewClicked(TriggerTipsUnfoldView.UnfoldViewType type)
    {
        // Each category opens its own dialog or action. The unfold view is closed after any item
        // click, including types with no case.
        switch (type)
        {
            case TriggerTipsUnfoldView.UnfoldViewType.Transport:
                App.GUIMgr.OpenDialog(GUIDialogId.TransportList);
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.AllianceBoss:
                RpBossSummonStrongHoldList myOpenBoss = App.ProxyMgr.AllianceBossProxy.GetMyOpenBoss();
                if (myOpenBoss != null)
                {
                    App.GUIMgr.OpenDialog(GUIDialogId.AllianceMonsterList, myOpenBoss, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                }
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.Treasure:
                App.GUIMgr.OpenDialog(GUIDialogId.TreasureListDialog, null, null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.MassMarch:
                // Defense takes priority: if any defense mass exists the list opens with the
                // defense type, otherwise with the attack type.
                MassMarchType massType = App.ProxyMgr.MarchProxy.MassDefenseCount > 0 ? MassMarchType.MASS_MARCH_TYPE_DEFENSE : MassMarchType.MASS_MARCH_TYPE_ATTACK;
                App.GUIMgr.OpenDialog(GUIDialogId.MassList, massType);
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.CityDefense:
                App.GUIMgr.OpenDialog(GUIDialogId.CityDefense, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
                break;
            case TriggerTipsUnfoldView.UnfoldViewType.AllianceTransTroop:
                FindTroopMarch();
                break;
            default:
                break;
        }

        HideUnfoldView();
    }

    private void FindTroopMarch()
    {
        // Finds the first march, in dictionary enumeration order, that is an alliance territory
        // troop-transport march owned by the current player.
        Dictionary<string, MarchVO> allMarches = App.ProxyMgr.MarchProxy.AllMarches;
        string expectedMarch = string.Empty;
        foreach(MarchVO vo in allMarches.Values)
        {
            if(vo.MarchInfo.marchType == MarchType.ALLIANCE_TERRITORY_TRANS_TROOP_MARCH
                && vo.MarchInfo.playerInfo.rpPlayerInfo.playerId.Equals(App.ProxyMgr.PlayerProxy.playerId))
            {
                expectedMarch = vo.MarchInfo.id;
                break;
            }
        }
        // With no match it only logs a message.
        if(expectedMarch.Equals(string.Empty))
        {
            Debug.Log("CAN NOT FIND TROOP MARCH!!!");
            return;
        }

        // All dialogs are closed first. The callback then either enters the map scene with a
        // request to focus on the march, or focuses it directly if the map is already showing.
        App.GUIMgr.CloseAllDialogs(delegate()
            {
                if (!App.SceneMgr.IsInMapScene)
                {
                    GameUtils.SwitchToMapScene(new SceneMap.EnterArg()
                    {
                        action = SceneMap.EnterArg.Action.FocusOnMarch,
                        marchId = expectedMarch
                    });
                }
                else
                {
                    MapView.Current.SetFocusMarch(expectedMarch);
                }
            }
        );
    }
}
