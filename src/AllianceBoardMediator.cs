/*
 * Drives a paged list of board-type alliances. On show it clears the list view, requests the page
 * after the last one received, and listens for list and apply-result events until hidden. List
 * responses of other types are ignored. A matching response stores its page number, so the next
 * request from the view's data callback asks for the following page. Join and apply clicks both
 * send an apply request, unless the player is under sanction, in which case a dialog or a
 * confirmation opens instead.
 */
using UnityEngine;
using EventKit;
using proto_structs;
using GDSKit;

//联盟任命列表
public class AllianceBoardMediator : ShowHideMediator<AllianceBoardView>
{
    private uint mLastPage;

    public AllianceBoardMediator() { }

    public override void OnRegister()
    {
        base.OnRegister();
        View.allianceListView.Init();
        // The list view calls this back when it needs more rows, so paging advances from the page
        // number stored from the last response.
        View.allianceListView.hdlRequestData = this.RequestData;
        View.allianceListView.hdlBtnJoinDirectlyClicked = this.onBtnJoinDirectlyClicked;
        View.allianceListView.hdlBtnApplyClicked = this.onBtnApplyClicked;
    }

    public override void OnHide()
    {
        // Resetting to 0 makes the next show start again at page 1.
        this.mLastPage = 0;
        base.OnHide();
        RmListener(EventId.AllianceListReceived);
        RmListener(EventId.AllianceApplyResult);
    }

    public override void OnShow()
    {
        View.allianceListView.ClearData();
        View.allianceListView.SetNullData();
        RequestData();
        base.OnShow();
        AddListener(EventId.AllianceListReceived, OnGetAllianceDate);
        AddListener(EventId.AllianceApplyResult, OnApplyResultReceived);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    private void RequestData()
    {
        // With mLastPage at 0 this asks for page 1; after page 3 has arrived it asks for page 4.
        App.ProxyMgr.AllianceProxy.GetAllianceList(AllianceListType.ALLIANCE_LIST_BOARD, mLastPage + 1, string.Empty);
    }

    #region Button响应
    private void onBtnJoinDirectlyClicked(string allianceId)
    {
        if (App.ProxyMgr.PlayerProxy.IsInAllianceSanction())
        {
            App.GUIMgr.OpenDialog(GUIDialogId.AllianceSanction, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
            return;
        }

        App.ProxyMgr.AllianceProxy.ApplyAlliance(allianceId, null, null);
    }

    private void onBtnApplyClicked(string allianceId)
    {
        if (App.ProxyMgr.PlayerProxy.IsInAllianceSanction())
        {
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.alliance.cooldown_tip"));
            return;
        }

        App.ProxyMgr.AllianceProxy.ApplyAlliance(allianceId, null, null);
    }
    #endregion

    #region EventListener
    private void OnGetAllianceDate(object param)
    {
        RpAllianceList data = param as RpAllianceList;
        // Other list types arrive on the same event, so only board responses update the page
        // counter and rows.
        if (data.type != AllianceListType.ALLIANCE_LIST_BOARD)
            return;

        mLastPage = data.page;
        View.allianceListView.SetData(data.allianceList, AllianceListType.ALLIANCE_LIST_BOARD);
    }

    private void OnApplyResultReceived(object param)
    {
        RpApplyAlliance rp = param as RpApplyAlliance;
        // A direct join only gets a toaster, while an application updates that alliance's row with
        // its applied time.
        if (rp.isDirectlyJoin)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.join_alliance_successfully"));
        }
        else
        {
            View.allianceListView.RefreshApplyInfo(rp.allianceId, rp.appliedTime);
        }
    }
    #endregion
}
