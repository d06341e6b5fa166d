/*
 * Shows the recommended alliance list in a show/hide view and lets the player join an alliance
 * from it. Each show clears the list, resets it to its empty state, requests the page after
 * mLastPage and subscribes to list and apply-result events. Hiding resets paging and removes those
 * listeners.
 */
using UnityEngine;
using proto_structs;

public class AllianceRecommendMediator : ShowHideMediator<AllianceRecommendView>
{
    uint mLastPage;

    public override void OnRegister()
    {
        base.OnRegister();

        View.allianceListView.Init();
        View.allianceListView.hdlRequestData = RequestData;
        View.allianceListView.hdlBtnJoinDirectlyClicked = onBtnJoinDirectlyClicked;
    }

    public override void OnHide()
    {
        // Reset so the next show's request asks for page 0 + 1 = 1.
        mLastPage = 0;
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

    void RequestData()
    {
        App.ProxyMgr.AllianceProxy.GetAllianceList(AllianceListType.ALLIANCE_LIST_RECOMMENDED,
		                                           mLastPage + 1u, 
                                           string.Empty);
    }

    void onBtnJoinDirectlyClicked(string allianceId)
    {
        // A player under sanction gets the sanction dialog instead of an application.
        if(App.ProxyMgr.PlayerProxy.IsInAllianceSanction())
		{
			App.GUIMgr.OpenDialog(GUIDialogId.AllianceSanction);
			return;
		}

        App.ProxyMgr.AllianceProxy.ApplyAlliance(allianceId, null, null);
    }

    void OnGetAllianceDate(object param)
    {
        RpAllianceList rsp = param as RpAllianceList;
        // The list event is shared with other list types, so only recommended-list responses are
        // applied.
        if ((rsp.type) != AllianceListType.ALLIANCE_LIST_RECOMMENDED)
        {
            return;
        }

        mLastPage = rsp.page;
        View.allianceListView.SetData(rsp.allianceList, AllianceListType.ALLIANCE_LIST_RECOMMENDED);
    }
    
    void OnApplyResultReceived(object param)
    {
        RpApplyAlliance rsp = param as RpApplyAlliance;
        // A direct join shows a success toast; otherwise only that alliance's row is updated with
        // the applied time.
        if (rsp.isDirectlyJoin)
        {
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.join_alliance_successfully"));
        }
        else
        {
            View.allianceListView.RefreshApplyInfo(rsp.allianceId, rsp.appliedTime);
        }
    }
}
