/*
 * Runs the alliance search view. The player enters a tag, the first page of matches is requested,
 * and scrolling asks for the page after mLastPage with the same tag. Each show clears the list,
 * requests again with the stored tag and subscribes to list and apply-result events; hiding resets
 * paging and unsubscribes. Join and apply buttons both check the player's sanction state before
 * sending an application.
 */
using UnityEngine;
using proto_structs;

public class AllianceSearchMediator : ShowHideMediator<AllianceSearchView>
{
    uint mLastPage = 0;

    /// <summary>
    /// Kept across hides, so showing the view again repeats the last search.
    /// </summary>
    string mSearchTag = string.Empty;

    public override void OnRegister()
    {
        base.OnRegister();

        View.allianceListView.Init();
        View.allianceListView.hdlRequestData = RequestData;
        View.allianceListView.hdlBtnJoinDirectlyClicked = onBtnJoinDirectlyClicked;
        View.allianceListView.hdlBtnApplyClicked = onBtnApplyClicked;

        View.hdlSearchBtnClicked = OnBtnSearchClicked;

        // Channel values are divided by 255 because Unity's Color takes components from 0 to 1;
        // the same colour is used for the label, input text and caret.
        View.lblSearchTag.color = new Color(255f / 255, 248f / 255, 202f / 255, 255f / 255);
        View.input.activeTextColor = new Color(255f / 255, 248f / 255, 202f / 255, 255f / 255);
        View.input.caretColor = new Color(255f / 255, 248f / 255, 202f / 255, 255f / 255);
    }

    public override void OnHide()
    {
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
        App.ProxyMgr.AllianceProxy.GetAllianceList(AllianceListType.ALLIANCE_LIST_SEARCHED,
		                                           mLastPage + 1u, 
                                           mSearchTag);
    }

    void OnBtnSearchClicked(string searchTag)
    {
        mSearchTag = searchTag;
        // Set to 1 instead of 0 because this request names page 1 directly rather than going
        // through RequestData.
        mLastPage = 1;
        View.allianceListView.ClearData();
        App.ProxyMgr.AllianceProxy.GetAllianceList(AllianceListType.ALLIANCE_LIST_SEARCHED,
                                                mLastPage,
                                                mSearchTag);
    }

    void onBtnJoinDirectlyClicked(string allianceId)
    {
		if(App.ProxyMgr.PlayerProxy.IsInAllianceSanction())
		{
			App.GUIMgr.OpenDialog(GUIDialogId.AllianceSanction);
			return;
		}

        App.ProxyMgr.AllianceProxy.ApplyAlliance(allianceId, null, null);
    }

    void onBtnApplyClicked(string allianceId)
    {
		// Sanctioned players are sent to the sanction dialog and no application is made.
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
        // Responses for other list types are ignored since the event is shared.
        if ((rsp.type) != AllianceListType.ALLIANCE_LIST_SEARCHED)  
        {
            return;
        }

        mLastPage = rsp.page;
        View.allianceListView.SetData(rsp.allianceList, AllianceListType.ALLIANCE_LIST_RECOMMENDED);
    }

    void OnApplyResultReceived(object param)
    {
        RpApplyAlliance rsp = param as RpApplyAlliance;
        // Direct joins get a toast; pending applications update the matching row with the applied
        // time.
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
