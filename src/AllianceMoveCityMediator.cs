/*
 * Drives a dialog where the player picks another alliance member and confirms, then hands that
 * member's id to the callback passed to OnOpen. Members load page by page: OnOpen requests the
 * first page, and each drag past the bottom of the list requests the next. Responses are merged by
 * player id, leaving out the player's own entry. Selecting a member redraws the list and enables
 * the move button only while a selection exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;

public class AllianceMoveCityMediator : Mediator<AllianceMoveCityDialog>
{
    Dictionary<string, AllianceMember> mDataDic = new Dictionary<string, AllianceMember>();
    string mSelectPlayerID = string.Empty;
    /// <summary>
    /// 0 so that the first request from OnOpen asks for page 1.
    /// </summary>
    uint mLastPage = 0;
    /// <summary>
    /// Stays null until the first response, which is why ClearData checks it.
    /// </summary>
    List<AllianceMember> mDataList;
    /// <summary>
    /// Taken from the OnOpen parameter; receives the selected player id after confirmation.
    /// </summary>
    Action<string> mOnCloseCallback;

    public override void OnRegister ()
    {
        base.OnRegister ();

        AddListener(EventId.AllianceMemberReceived, OnMemberReceived);
        AddListener(EventId.AllianceRefreshMemberList, OnReceiveRefreshMemberList);
        AddListener(EventId.PlayerUpdate, OnPlayerInfoUpdate);

        View.Init ();
        View.ListViewWrapper.DataAssignFunc = OnAssignItem;
        View.ListViewWrapper.DragEndFromBottom = OnRequestMembers;
        View.MoveCityBtnClk = OnMoveCityBtnClicked;
    }

    void OnAssignItem(GameObject go, object dat)
    {
        // Each item gets the current selection id so it can mark whether it is the chosen member.
        AllianceMoveCityMemberItem item = go.GetComponent<AllianceMoveCityMemberItem> ();
        AllianceMember memberData = (AllianceMember)dat;
        item.SetData (memberData, mSelectPlayerID);
        item.mOnClickHandle = OnItemClick;
    }

    public override void OnOpen (object param)
    {
        mOnCloseCallback = (Action<string>)param;

        OnRequestMembers ();
        UpdateBasicUI ();
    }

    void UpdateBasicUI()
    {
        View.MoveCityBtn.isEnabled = (mSelectPlayerID != string.Empty);
    }

    void OnItemClick(AllianceMember memberData)
    {
        // Members whose x or y coordinate exceeds 512 cannot be chosen; clicking one shows a toast
        // and clears any earlier selection.
        if (memberData.x > 512u || memberData.y > 512u) // 放逐者
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.ally_exile"));
            mSelectPlayerID = string.Empty;
        }
        else
        {
            mSelectPlayerID = memberData.playerId;
        }
        // Reapplies the grid so items are assigned again with the new mSelectPlayerID.
        View.ListViewWrapper.ApplyGrid (true);
        UpdateBasicUI ();
    }

    void OnMoveCityBtnClicked()
    {
        Action sendReq = () =>
        {
            // The callback fires only with a selection, but the dialog closes after confirmation
            // in either case.
            if (mOnCloseCallback != null && mSelectPlayerID != string.Empty)
            {
                mOnCloseCallback(mSelectPlayerID);
            }
            View.CloseSelf(GUIMgr.GUIDialogWaitOption.IfFailIgnore, null);
        };
        string message = DI18n.T("popup.alliance_movecity.confirm");
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(message, sendReq));
    }

    void OnRequestMembers()
    {
        App.ProxyMgr.AllianceProxy.GetAllianceMemberList(mLastPage + 1u);
    }
    
    void RefreshMembersToTop()
    {
        ClearData();
        OnRequestMembers();
    }
    
    void ClearData()
    {
        View.ListViewWrapper.ClearAll ();

        mLastPage = 0;
        mDataDic.Clear();
        if (mDataList != null)
        {
            mDataList.Clear();
        }
    }

    void OnMemberReceived(object param)
    {
        RpAllianceMemberList rsp = param as RpAllianceMemberList;
        mLastPage = rsp.page;        
        for (int i = 0; i < rsp.memberList.Count; i++)
        {
            AllianceMember item = rsp.memberList[i];
            // The player's own entry is skipped so they cannot pick themselves.
            if (item.playerId != App.ProxyMgr.PlayerProxy.playerId)
            {
                mDataDic[item.playerId] = item;
            }
        }
        mDataList = new List<AllianceMember>(mDataDic.Values);

        // The list wrapper takes object[], so the typed array is copied element by element into
        // one.
        AllianceMember[] arrAlliance = mDataList.ToArray();
        object[] arrToset = new object[arrAlliance.Length];
        arrAlliance.CopyTo(arrToset, 0);
        View.ListViewWrapper.DataArray = arrToset;

        UpdateBasicUI ();
    }

    void OnReceiveRefreshMemberList(object obj)
    {
        RefreshMembersToTop ();
    }

    void OnPlayerInfoUpdate(object obj)
    {
        if (App.ProxyMgr.AllianceProxy.HasAlliance () == false)
        {
            ClearData ();
        }
    }
}
