/*
 * Drives the alliance management screen: join settings, disbanding and the list of pending
 * applications. View callbacks for level, enrollment, disband, paging, and accept or refuse map to
 * AllianceProxy requests. Applications are kept in a dictionary keyed by player id and copied into
 * a list for the view after each change. Heartbeat and application events are listened to only
 * between OnShow and OnHide.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceManagementMediator : ShowHideMediator<AllianceManagementView>
{
    /// <summary>
    /// Keyed by playerId, so an application that arrives again on another page replaces the earlier
    /// entry instead of duplicating it.
    /// </summary>
    private Dictionary<string, proto_structs.AllianceApplication> mDataDic = new Dictionary<string, proto_structs.AllianceApplication>();
    private List<proto_structs.AllianceApplication> mDataList = new List<proto_structs.AllianceApplication>();
    /// <summary>
    /// The last page the server returned; the next request asks for mLastPage + 1. OnShow resets it
    /// to 0, so the first request is for page 1.
    /// </summary>
    private uint mLastPage = 1;

    public AllianceManagementMediator()
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();

        View.hdlJoinConditionChange = onJoinConditionChange;
        View.hdlChangeReqLevel = onReqLevelChange;
        View.hdlBtnDisbandClicked = onBtnDisbandClicked;
        View.appliactionListView.hdlRequestData = onRequestApplicatonInfo;
        View.appliactionListView.hdlOnBtnAgreeClicked = onBtnAgreeClicked;
        View.appliactionListView.hdlOnBtnRefuseClicked = onBtnRefuseClicked;

        AddListener(EventId.AllianceInfoReceived, onAllianceInfoReceived);
        View.Init();

        UIEventListener.Get(View.inpAnnouncementOut.gameObject).onClick += onEditAnnourcementOutClick;
        EventDelegate.Add(View.inpAnnouncementOut.onDeSelected, onEditDescCanceled);
    }

    public override void OnHide()
    {
        base.OnHide();
        RmListener(EventId.HeartBeat);
        RmListener(EventId.AllianceApplicationstReceived);
    }

    public override void OnShow()
    {
        base.OnShow();
        AddListener(EventId.HeartBeat, onHeartBeat);
        AddListener(EventId.AllianceApplicationstReceived, onApplicationDataReceived);

        View.RefreshView();
        // Settings start empty until the requested alliance info arrives in
        // onAllianceInfoReceived.
        View.SetSettingData(null);
        App.ProxyMgr.AllianceProxy.GetAllianceInfo();
        mLastPage = 0;
        // Clears the stored applications and pushes the empty list to the view before requesting
        // page 1.
        mDataDic.Clear();
        setViewData();
        onRequestApplicatonInfo();
    }

    private void onReqLevelChange(uint reqLevel)
    {
        var param = new AllianceManagementStruct();
        param.requiredLevel = reqLevel;
        App.ProxyMgr.AllianceProxy.AllianceManagement(proto_structs.AllianceManagementType.MANAGEMENT_CHANGE_REQUIRED_LEVEL, param, null);
    }

    private void onJoinConditionChange(bool autoJoin)
    {
        var param = new AllianceManagementStruct();
        param.openEnrollment = autoJoin;
        App.ProxyMgr.AllianceProxy.AllianceManagement(proto_structs.AllianceManagementType.MANAGEMENT_CHANGE_OPEN_ENROLLMENT, param, null);
    }

    private void onRequestApplicatonInfo()
    {
        App.ProxyMgr.AllianceProxy.GetAllianceApplicationList(mLastPage + 1);
    }

    private void onBtnAgreeClicked(string playerId)
    {
        doManagement(proto_structs.ApplicationManagementType.APPLICATION_MANAGEMENT_TYPE_ACCEPETED, playerId);
    }

    private void onBtnRefuseClicked(string playerId)
    {
        doManagement(proto_structs.ApplicationManagementType.APPLICATION_MANAGEMENT_TYPE_DISMISS, playerId);
    }

    private void onBtnDisbandClicked()
    {
        var param = new AllianceManagementStruct();
        App.ProxyMgr.AllianceProxy.AllianceManagement(proto_structs.AllianceManagementType.MANAGEMENT_DISMISS, param, null);
    }


    private void onEditAnnourcementOutClick(GameObject go)
    {
        View.sprAnnouncementOutBackground.gameObject.SetActive(View.inpAnnouncementOut.isSelected);
    }

    private void onEditDescCanceled()
    {
        App.ProxyMgr.AllianceProxy.cancelInputFlag = true;
        View.sprAnnouncementOutBackground.gameObject.SetActive(false);
        View.RefreshView();
    }

    /// <summary>
    /// Sends the accept or refuse for a single player; when the callback runs, the entry leaves the
    /// dictionary and the view list is rebuilt.
    /// </summary>
    private void doManagement(proto_structs.ApplicationManagementType type, string playerId)
    {
        string[] ids = new string[] { playerId };
        SocketMgr.SuccessCallback callback = () =>
        {
            mDataDic.Remove(playerId);
            setViewData();
        };
        App.ProxyMgr.AllianceProxy.AllianceApplicationManagement(type, ids, callback);
    }

    private void setViewData()
    {
        // A new list is built from the dictionary values each time, in the dictionary's
        // enumeration order.
        mDataList = new List<proto_structs.AllianceApplication>(mDataDic.Values);
        View.appliactionListView.SetData(mDataList);
    }

    private void onHeartBeat(object param)
    {
        // The disband countdown is refreshed only when dismissAt is non-zero.
        if (App.ProxyMgr.AllianceProxy.allianceInfo.dismissAt == 0)
            return;
        View.RefreshDisbandTime(App.ProxyMgr.AllianceProxy.allianceInfo);
    }

    private void onAllianceInfoReceived(object param)
    {   
        View.RefreshView();
        View.SetSettingData(App.ProxyMgr.AllianceProxy.allianceInfo);
    }

    private void onApplicationDataReceived(object param)
    {
        proto_structs.RpAllianceApplicationList dataList = param as proto_structs.RpAllianceApplicationList;
        // The page is stored even when its list is empty, so the next request moves past it.
        mLastPage = dataList.page;
        if (dataList.applicationList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < dataList.applicationList.Count; i++)
        {
            var application = dataList.applicationList[i];
            mDataDic[application.playerId] = application;
        }
        setViewData();
    }
}
