using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class AllianceMenuInfo
{
    public AllianceFuncMenuId menuId;
    public uint unReadCount;
    public bool isSelect;
    public int specialnotify;
}
public class AllianceMediator : Mediator<AllianceView>
{
    GUIViewId mCurShowViewId;

    AllianceTitle mCurTitle;
    bool mCurHasAlliance;

    int mNeedLoadedViewCount;

    Dictionary<GUIViewId, IShowHideMediator> mMediatorDic = new Dictionary<GUIViewId, IShowHideMediator>();
    Dictionary<AllianceFuncMenuId, GUIViewId> mMenuViewMap = new Dictionary<AllianceFuncMenuId, GUIViewId>();

    public override void OnRegister()
    {
        base.OnRegister();

        View.Init();
        View.hdlChangeMenu = onSelectShowView;
        
        AddListener(EventId.AllianceRaidCount, onUpdateRaidCount);
        AddListener(EventId.AllianceInfoReceived, OnAllianceInfoUpdate);
        AddListener(EventId.AllianceGiftOperationUpdate, OnAllianceGiftUpdate);
        AddListener(EventId.PlayerUpdate, onPlayerInfoUpdate);
		AddListener(EventId.AllianceTerritoryRankInfoUpdate, OnTerritoryRankInfoUpdate);

        // Ids mapped to None are actions, not pages, so no subview is ever loaded for them.
        mMenuViewMap.Add(AllianceFuncMenuId.Join, GUIViewId.None);
        mMenuViewMap.Add(AllianceFuncMenuId.Recommend, GUIViewId.AllianceRecommendView);
        mMenuViewMap.Add(AllianceFuncMenuId.Board, GUIViewId.AllianceBoardView);
        mMenuViewMap.Add(AllianceFuncMenuId.Search, GUIViewId.AllianceSearchView);
        mMenuViewMap.Add(AllianceFuncMenuId.Create, GUIViewId.AllianceCreateView);
        mMenuViewMap.Add(AllianceFuncMenuId.Info, GUIViewId.AllianceInfoView);
        mMenuViewMap.Add(AllianceFuncMenuId.Contribute, GUIViewId.AllianceContributionView);
        mMenuViewMap.Add(AllianceFuncMenuId.BattleReport, GUIViewId.AllianceBattleReportView);
        mMenuViewMap.Add(AllianceFuncMenuId.Boss, GUIViewId.AllianceBossView);
        mMenuViewMap.Add(AllianceFuncMenuId.Territory, GUIViewId.AllianceTerritoryView);
        mMenuViewMap.Add(AllianceFuncMenuId.Members, GUIViewId.AllianceMembersView);
        mMenuViewMap.Add(AllianceFuncMenuId.Management, GUIViewId.AllianceManagementView);
        mMenuViewMap.Add(AllianceFuncMenuId.Quite, GUIViewId.None);

        EventDelegate.Add(View.tglJoin.onChange, OnToggleChange);
        EventDelegate.Add(View.tglCreate.onChange, OnToggleChange);

        View.InitToggleLabel();

        View.tglJoin.gameObject.SetActive(false);
        View.tglCreate.gameObject.SetActive(false);
    }

    /// <summary>
    /// Child page mediators are removed before this mediator.
    /// </summary>
    public override void OnRemove()
    {
        foreach (var kv in mMediatorDic)
        {
            kv.Value.OnRemove();
        }

        base.OnRemove();
    }
    /// <summary>
    /// The menu id is taken from the fourth element of the param array when present, otherwise
    /// Info. showFuncView may still replace it.
    /// </summary>
    public override void OnOpen(object param)
    {
        base.OnOpen(param);

        object[] arr = param as object[];

        AllianceFuncMenuId menuId = AllianceFuncMenuId.Info;
        if (arr.Length > 3)
        {
            menuId = (AllianceFuncMenuId)(int)arr[3];
        }

        showFuncView(menuId);
    }

    public void OnToggleChange()
    {
        if (View.tglJoin.value)
        {
            View.onFuncMenuSelect(AllianceFuncMenuId.Join);

            View.menuListView.gameObject.SetActive(true);
        }
        else if (View.tglCreate.value)
        {
            View.onFuncMenuSelect(AllianceFuncMenuId.Create);

            View.menuListView.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Builds the page set from the current membership. Management needs any one of four purviews,
    /// and the leader never gets Quite. A requested id outside the set, including None, falls back
    /// to Info with an alliance or Recommend without one.
    /// </summary>
    void showFuncView(AllianceFuncMenuId selectMenuId)
    {
        AllianceFuncMenuId defaultId = AllianceFuncMenuId.None;
        HashSet<AllianceFuncMenuId> menuIdSet = new HashSet<AllianceFuncMenuId>();

        mCurTitle = App.ProxyMgr.PlayerProxy.player.allianceTitle;
        mCurHasAlliance = App.ProxyMgr.AllianceProxy.HasAlliance();

        if (mCurHasAlliance)
        {
            menuIdSet.Add(AllianceFuncMenuId.Info);
            menuIdSet.Add(AllianceFuncMenuId.Contribute);
            menuIdSet.Add(AllianceFuncMenuId.BattleReport);
            menuIdSet.Add(AllianceFuncMenuId.Boss);
            menuIdSet.Add(AllianceFuncMenuId.Territory);
            menuIdSet.Add(AllianceFuncMenuId.Members);

            if (App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.dismiss_alliance) ||
                App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.join_set) ||
                App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.require_level_set) ||
                App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.deal_application)) 
            {
                menuIdSet.Add(AllianceFuncMenuId.Management);
            }
            if (App.ProxyMgr.PlayerProxy.player.allianceTitle != AllianceTitle.ALLIANCE_TITLE_LEADER)
            {
                menuIdSet.Add(AllianceFuncMenuId.Quite);
            }

            defaultId = AllianceFuncMenuId.Info;
        }
        else
        {
            menuIdSet.Add(AllianceFuncMenuId.Recommend);
            menuIdSet.Add(AllianceFuncMenuId.Board);
            menuIdSet.Add(AllianceFuncMenuId.Search);
            menuIdSet.Add(AllianceFuncMenuId.Create);

            defaultId = AllianceFuncMenuId.Recommend;
        }
        
        if (menuIdSet.Contains(selectMenuId) == false)
        {
            selectMenuId = defaultId;
        }

        View.UpdateToggleAndMenuItem(selectMenuId);

        // Counts only pages that have a subview and no cached mediator yet. When this is zero, the
        // menu is set up at once without loading anything.
        mNeedLoadedViewCount = 0;
        foreach (var menuId in menuIdSet)
        {
            if (mMenuViewMap[menuId] != GUIViewId.None && mMediatorDic.ContainsKey(mMenuViewMap[menuId]) == false)
            {
                mNeedLoadedViewCount++;
            }
        }

        // Each loaded subview starts hidden and is only shown later by onChangeShowView. The menu
        // is set up once the dictionary holds at least mNeedLoadedViewCount mediators.
        Action<GUIView> OnFuncViewLoaded = (GUIView funcView) =>
            {
                mMediatorDic.Add(funcView.viewId, funcView.GetComponent<IShowHideMediator>());
                Utils.SetActive(funcView.gameObject, false);

                if (mMediatorDic.Count >= mNeedLoadedViewCount)
                {
                    setFuncMenu(menuIdSet, selectMenuId);
                }
            };

        if (mNeedLoadedViewCount == 0)
        {
            setFuncMenu(menuIdSet, selectMenuId);
        }
        else
        {
            foreach (AllianceFuncMenuId menuId in menuIdSet)
            {
                if (mMenuViewMap[menuId] == GUIViewId.None || mMediatorDic.ContainsKey(mMenuViewMap[menuId]))
                {
                    continue;
                }

                App.TaskMgr.Exec(addFuncView(mMenuViewMap[menuId], OnFuncViewLoaded));
            }
        }
    }

	/// <summary>
	/// The create and banner views are offset -379 on x, and every other subview sits at the
	/// origin.
	/// </summary>
	System.Collections.IEnumerator addFuncView(GUIViewId viewId, System.Action<GUIView> onLoadedFinish)
    {
        Vector3 localPos = Vector3.zero;

        if (viewId == GUIViewId.AllianceCreateView || viewId == GUIViewId.AllianceBannerView)
        {
            localPos.x = -379;
        }

        yield return App.GUIMgr.AddSubviewCoroutine(View, View.subViewParentObj, viewId, localPos, onLoadedFinish);
    }

    /// <summary>
    /// Create switches on the create toggle and the join-family ids switch on the join toggle.
    /// OnToggleChange then shows or hides the menu list. Other ids leave the toggles as they are.
    /// </summary>
    void setFuncMenu(HashSet<AllianceFuncMenuId> menuIdSet, AllianceFuncMenuId selectMenuId)
    {
        if(selectMenuId == AllianceFuncMenuId.Create)
        {
            View.tglCreate.value = true;
        }
        else if (selectMenuId == AllianceFuncMenuId.Join || selectMenuId == AllianceFuncMenuId.Recommend ||
            selectMenuId == AllianceFuncMenuId.Search || selectMenuId == AllianceFuncMenuId.Board)
        {
            View.tglJoin.value = true;
        }

        View.LoadFuncMenu(menuIdSet, GetUnReadCount(), GetSpecialNotify());
        View.SetShowMenu(selectMenuId);
    }

    IShowHideMediator getMediator(GUIViewId viewId)
    {
        if (mMediatorDic.ContainsKey(viewId))
        {
            return mMediatorDic[viewId];
        }

        return null;
    }

    Dictionary<AllianceFuncMenuId, uint> GetUnReadCount()
    {
        Dictionary<AllianceFuncMenuId, uint> unReadDic = new Dictionary<AllianceFuncMenuId, uint>();

        unReadDic.Add(AllianceFuncMenuId.BattleReport, App.ProxyMgr.AllianceProxy.raidCount);

        // The Management badge is added only once alliance info exists. Territory shows 1 while a
        // rank reward is unclaimed and is otherwise absent.
        if (App.ProxyMgr.AllianceProxy.allianceInfo != null)
        {
            unReadDic.Add(AllianceFuncMenuId.Management, App.ProxyMgr.AllianceProxy.allianceInfo.applicationCount);
        }

        if(App.ProxyMgr.AllianceTerritoryProxy.IsTerritoryRankRewardNotClaimed())
        {
            unReadDic.Add(AllianceFuncMenuId.Territory, 1);
        }

		return unReadDic;
    }

    Dictionary<AllianceFuncMenuId, int> GetSpecialNotify()
    {
        Dictionary<AllianceFuncMenuId, int> notifyDic = new Dictionary<AllianceFuncMenuId, int>();

        if(UpgradeHintFunc.HasAllianceGiftFlag())
        {
            notifyDic.Add(AllianceFuncMenuId.Info, 1);
        }

        return notifyDic;
    }

    void onRefreshReceived(object param)
    {
        AllianceFuncMenuId menuId = (AllianceFuncMenuId)(int)param;
        showFuncView(menuId);
    }

    void onUpdateRaidCount(object param)
    {
        View.updateFuncMenu(AllianceFuncMenuId.BattleReport, App.ProxyMgr.AllianceProxy.raidCount, 0);
    }

    void OnAllianceInfoUpdate(object param)
    {
        View.updateFuncMenu(AllianceFuncMenuId.Management, App.ProxyMgr.AllianceProxy.allianceInfo.applicationCount, 0);
    }

    void OnAllianceGiftUpdate(object param)
    {
        View.updateFuncMenu(AllianceFuncMenuId.Info, 0, UpgradeHintFunc.HasAllianceGiftFlag() ? 1 : 0);
    }

    void OnTerritoryRankInfoUpdate(object param)
	{
        if (App.ProxyMgr.AllianceTerritoryProxy.IsTerritoryRankRewardNotClaimed())
        {
            View.updateFuncMenu(AllianceFuncMenuId.Territory, 1, 0);
        }
        else
        {
            View.updateFuncMenu(AllianceFuncMenuId.Territory, 0, 0);
        }
	}
    
    /// <summary>
    /// Only a change of alliance title rebuilds the menu. If membership also flipped, cached
    /// alliance data is dropped and the info and first raid page are fetched again. Passing None
    /// always falls back to the default page.
    /// </summary>
    void onPlayerInfoUpdate(object param)
    {
        if(mCurTitle == App.ProxyMgr.PlayerProxy.player.allianceTitle)
        {
            return;
        }

        if (mCurHasAlliance != App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            App.ProxyMgr.AllianceProxy.ClearCacheData();
            App.ProxyMgr.AllianceProxy.GetAllianceInfo();
            App.ProxyMgr.AllianceProxy.GetRaidList(1);
        }

        showFuncView(AllianceFuncMenuId.None);
    }
    
    /// <summary>
    /// Join and Quite have no subview. Quite starts the leave flow and Join redirects to Recommend.
    /// </summary>
    void onSelectShowView(AllianceFuncMenuId menuId)
    {
        if (mMenuViewMap[menuId] != GUIViewId.None)
        {
            onChangeShowView(mMenuViewMap[menuId]);
        }
        else
        {
            switch (menuId)
            {
                case AllianceFuncMenuId.Quite:
                    onBtnQuitClicked();
                    break;
                case AllianceFuncMenuId.Join:
                    View.SetShowMenu(AllianceFuncMenuId.Recommend);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Before the first switch, mCurShowViewId holds the enum default with no mediator, so nothing
    /// is hidden.
    /// </summary>
    void onChangeShowView(GUIViewId viewId)
    {
        if (mCurShowViewId == viewId)
        {
            return;
        }

        IShowHideMediator curShowMdt = getMediator(mCurShowViewId);
        if (curShowMdt != null)
        {
            curShowMdt.Hide();
        }

        mCurShowViewId = viewId;

        IShowHideMediator willShowMdt = getMediator(mCurShowViewId);
        if (willShowMdt != null)
        {
            willShowMdt.Show();
        }
    }

    void onBtnQuitClicked()
    {
        string content = App.ProxyMgr.PlayerProxy.IsAbsolvedFromSanction() ? DI18n.T("popup.confirm_to_leave_alliance_3") : DI18n.T("popup.confirm_to_leave_alliance_1");
        // Leaving needs two confirmations, and the text depends on IsAbsolvedFromSanction. The
        // second dialog waits for the end of the queue so it opens after the first. QuiteAlliance
        // is sent only after both are accepted.
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string,Action>(content, () =>
        {
            string content2 = App.ProxyMgr.PlayerProxy.IsAbsolvedFromSanction() ? DI18n.T("popup.confirm_to_leave_alliance_4") : DI18n.T("popup.confirm_to_leave_alliance_2");
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string,Action>(content2, () =>
                  {
                      App.ProxyMgr.AllianceProxy.QuiteAlliance();
                  }), null, null, GUIMgr.GUIDialogWaitOption.WaitForEndOfQueue);
        }));
    }
}
