/*
 * Keeps a paged alliance member list for a show/hide members view. Each scroll-driven request asks
 * for the page after mLastPage. Each AllianceMemberReceived response is merged into a dictionary
 * keyed by player id, and the whole list is pushed back to the view. A refresh event or switching
 * the members tab on clears everything and starts again from page 1. A PlayerUpdate that finds the
 * player without an alliance wipes the data and re-arms first-show, so the next OnShow opens the
 * members view again.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class AllianceMembersMediator : ShowHideMediator<AllianceMembersView>
{
    /// <summary>
    /// Last value passed by the view's show-change callback; OnShow uses it to reopen the members
    /// view.
    /// </summary>
    bool mIsShowMembers;
    bool mIsFirstShow;

    /// <summary>
    /// Keyed by playerId, so a member returned on more than one page appears once, with the later
    /// copy kept.
    /// </summary>
    Dictionary<string, AllianceMember> mDataDic = new Dictionary<string, AllianceMember>();
    List<AllianceMember> mDataList = new List<AllianceMember>();
    /// <summary>
    /// Starts at 1, but ClearData sets it to 0, so a refresh requests page 0 + 1 = 1.
    /// </summary>
    uint mLastPage = 1;

    public override void OnRegister()
    {
        base.OnRegister();

        View.memberListView.Init();
        View.memberListView.hdlRequestData = onRequestMembers;
        View.memberListView.hdlMemberClicked = onMemberClicked;

        View.hdlOnMembersShowChange = onShowMembers;

        AddListener(EventId.AllianceMemberReceived, onMembersReceived);
        AddListener(EventId.AllianceRefreshMemberList, onRecevieResreshMemberList);
        AddListener(EventId.PlayerUpdate, onPlayerInfoUpdate);

        mIsFirstShow = true;
    }


    public override void OnHide()
    {
        base.OnHide();
    }


    public override void OnShow()
    {
        base.OnShow();

        // Reopens the members view on the first show and whenever the members tab was last
        // selected.
        if (mIsFirstShow || mIsShowMembers)
        {
            View.ShowMembersView();
            mIsFirstShow = false;
        }
    }

    void onRequestMembers()
    {
        // Asks for the page after the last one received; the answer arrives through
        // onMembersReceived.
        App.ProxyMgr.AllianceProxy.GetAllianceMemberList(mLastPage + 1u);
    }

    void onShowMembers(bool isShow)
    {
        mIsShowMembers = isShow;
        if (mIsShowMembers == false)
        {
            return;
        }

        refreshMembersToTop();
    }

    void onMemberClicked(string playerId)
    {
        if (playerId == App.ProxyMgr.PlayerProxy.playerId)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, playerId);            
        }
        else
        {
            App.GUIMgr.OpenDialog(GUIDialogId.PlayerOperate, playerId);
        }
    }

    void onRecevieResreshMemberList(object param)
    {
        refreshMembersToTop();        
    }

    /// <summary>
    /// Leaving the alliance makes cached members stale, so data is dropped and the next show
    /// behaves like the first.
    /// </summary>
    void onPlayerInfoUpdate(object param)
    {
        if (App.ProxyMgr.AllianceProxy.HasAlliance() == false)
        {
            ClearData();
            mIsFirstShow = true;
        }
    }
    
    void refreshMembersToTop()
    {
        ClearData();
        onRequestMembers();
    }

    void ClearData()
    {
        View.memberListView.ClearData();

        mLastPage = 0;
        mDataDic.Clear();
        mDataList.Clear();
    }

    void onMembersReceived(object param)
    {
        RpAllianceMemberList rsp = param as RpAllianceMemberList;

        // Stored before merging so the next scroll request continues after this page.
        mLastPage = rsp.page;

        for (int i = 0; i < rsp.memberList.Count; i++)
        {
            AllianceMember item = rsp.memberList[i];
            mDataDic[item.playerId] = item;
        }

        // Rebuilt from the dictionary values each time, so the view always gets the full merged
        // set rather than only the new page.
        mDataList = new List<AllianceMember>(mDataDic.Values);
        View.memberListView.SetData(mDataList);
    }
}
