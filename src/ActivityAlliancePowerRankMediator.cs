/*
 * Runs the alliance power rank activity panel. On register it hooks up the rank button, the rank
 * update event and the heartbeat. On open it resets the view, asks the proxy for rank data and
 * clears the proxy's notification flag. The data arrives later as an event posted by the proxy,
 * and the handler here fills the list and the player's own rank labels.
 */
using UnityEngine;

public class ActivityAlliancePowerRankMediator : Mediator<ActivityAlliancePowerRankView>
{
	public override void OnRegister ()
	{
		base.OnRegister ();
		// Clicking the button closes the activity dialog and opens the rank list, filtered to
		// alliances and alliance power.
		UIEventListener.Get(View.btnCheckRank.gameObject).onClick = OnClickShowRank;
		AddListener (EventId.ActivityAlliancePowerRankUpdate, OnAlliancePowerRankInfoReceived);
		// The heartbeat goes straight to the view so the remaining-time label refreshes on every
		// beat.
		AddListener(EventId.HeartBeat, View.OnHeartBeat);
	}

	public override void OnOpen (object param)
	{
		base.OnOpen (param);
		// Init must run before any update arrives, because it installs the list handlers that
		// SetData's ReloadData relies on.
		View.Init ();
        App.ProxyMgr.ActivityAlliancePowerRankProxy.RequestData();
		
        // Clearing the flag makes the proxy's HasNotify return false once the panel has been
        // opened.
        App.ProxyMgr.ActivityAlliancePowerRankProxy.changShowBool(false);
	}

    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnBeforeRemove()
    {
        base.OnBeforeRemove();
     }

    public override void OnRemove()
    {
        base.OnRemove();
    }

	/// <summary>
	/// This is captured once, on the first update, so the 180-unit shift for the no-alliance case
	/// is always measured from the original spot and never adds up.
	/// </summary>
	private Vector3? rankLabelPos;

	private void OnAlliancePowerRankInfoReceived(object param)
	{
		if (rankLabelPos == null)
			rankLabelPos = View.lblRank.transform.localPosition;
		proto_structs.RpAllianceRkAcInfo proto = param as proto_structs.RpAllianceRkAcInfo;
		View.SetData(proto.rankList);
		
		// A rank of zero or less means no rank. The prefix is blanked and the no-alliance text is
		// moved left, so x=300 becomes x=120.
		if (proto.rank <= 0)
		{
            View.lblTextRank.text = string.Empty;
            View.lblRank.text = DI18n.T("dialog.new_tournament.no_alliance");
            View.lblRank.transform.localPosition = rankLabelPos.Value - new Vector3(180, 0, 0);
		}
		else
		{
			View.lblRank.text = proto.rank.ToString();
            View.lblRank.transform.localPosition = rankLabelPos.Value;
            View.lblTextRank.text = DI18n.T("dialog.new_tournament.my_rank");
		}
	}

    void OnClickShowRank(GameObject go)
    {        
        App.GUIMgr.CloseDialog(GUIDialogId.ActivityDialog);
        Tupple<RankListView.FilterTitleType, RankListView.PlayerFilterType> filter = new Tupple<RankListView.FilterTitleType, RankListView.PlayerFilterType>();
        filter.Item1 = RankListView.FilterTitleType.Alliance;
        filter.Item2 = RankListView.PlayerFilterType.AlliancePower;
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.RankListView, filter, false});
    }
}
