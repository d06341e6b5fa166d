/*
 * Drives the alliance battle-report view with two tabs: raid alarms and raid history. OnRegister
 * subscribes to the list events, the heartbeat and both tab toggles. OnShow clears both proxy
 * lists, selects the raid tab and requests its first page. List events redraw the list of the
 * visible tab and update the empty-list tip. onSwitchPage only acts on a real tab change,
 * requesting that tab's data and swapping the lists and checked labels.
 */
using UnityEngine;

public class AllianceBattleReportMediator : ShowHideMediator<AllianceBattleReportView> {

	public AllianceBattleReportMediator(){

	}

	public override void OnRegister()
	{
		base.OnRegister();
		AddListener(EventId.AllianceRaidList, onUpdateRaidList);
		AddListener(EventId.AllianceRaidHistroyList, onUpdateRaidHistroyList);
		AddListener(EventId.HeartBeat, OnHeartBeat);
		EventDelegate.Add(View.togRaidButton.onChange, onToggleChange);
		EventDelegate.Add(View.togRaidHistroy.onChange, onToggleChange);
	}

	public override void OnOpen (object param)
	{
		base.OnOpen (param);
		View.lblRaidButtonText.text = DI18n.T ("button.alliance_pvp_alarm");
		View.lblRaidHistroyText.text = DI18n.T ("button.alliance_pvp_report");

		View.lblRaidButtonTextUnCheck.text = DI18n.T ("button.alliance_pvp_alarm");
		View.lblRaidHistroyTextUnCheck.text = DI18n.T ("button.alliance_pvp_report");
			
		View.initList ();
	}

	public override void OnShow()
	{
		base.OnShow();
		// Cleared so entries from a previous visit are not shown before the new response arrives.
		App.ProxyMgr.AllianceProxy.raidDataList.Clear();
		App.ProxyMgr.AllianceProxy.raidHistroyDataList.Clear();
		View.togRaidButton.value = true;

		View.lblTips.text = string.Empty;
		// onSwitchPage does nothing when the raid tab is already active, so the request below
		// covers that case.
		onSwitchPage (AllianceBattleReportView.PAGE_TYPE.RAID);
		App.ProxyMgr.AllianceProxy.GetRaidList(1);
	}


	private void OnHeartBeat(object obj)
	{
		// Redraws the raid list on each heartbeat, only while the raid tab is visible.
		if (View.pageType == AllianceBattleReportView.PAGE_TYPE.RAID) {
			View.SetPvpReportList (App.ProxyMgr.AllianceProxy.raidDataList);
		}
	}

	private void onUpdateRaidList(object obj)
	{
		if (View.pageType == AllianceBattleReportView.PAGE_TYPE.RAID) {
			View.SetPvpReportList (App.ProxyMgr.AllianceProxy.raidDataList);
		}
		updateTipsText ();
	}

	private void onUpdateRaidHistroyList(object obj)
	{
		if (View.pageType == AllianceBattleReportView.PAGE_TYPE.RAID_HISTROY) {
			View.SetHistroyReportList (App.ProxyMgr.AllianceProxy.raidHistroyDataList);
		}
		updateTipsText ();
	}

	private void updateTipsText()
	{
		if (View.pageType == AllianceBattleReportView.PAGE_TYPE.RAID) {
			// The tip shows only for an empty list; its text is set either way.
			View.lblTips.gameObject.SetActive (App.ProxyMgr.AllianceProxy.raidDataList.Count == 0);
			View.lblTips.text = DI18n.T ("alliance.pvp_alarm.list_empty");
		} else {
			View.lblTips.gameObject.SetActive (App.ProxyMgr.AllianceProxy.raidHistroyDataList.Count == 0);
			View.lblTips.text = DI18n.T ("alliance.pvp_report.list_empty");
		}
	}

	private void onSwitchPage(AllianceBattleReportView.PAGE_TYPE pageType)
	{
		if (View.pageType != pageType) {
			View.pageType = pageType;
			if (pageType == AllianceBattleReportView.PAGE_TYPE.RAID) {
				App.ProxyMgr.AllianceProxy.GetRaidList (1);
				App.ProxyMgr.AllianceProxy.raidDataList.Clear();
				View.listPvpReport.gameObject.SetActive (true);
				View.listReportHistroy.gameObject.SetActive (false);

				// The checked label is shown on the active tab and the unchecked label on the
				// other.
				View.lblRaidButtonText.gameObject.SetActive(true);
				View.lblRaidButtonTextUnCheck.gameObject.SetActive(false);
				View.lblRaidHistroyTextUnCheck.gameObject.SetActive(true);
				View.lblRaidHistroyText.gameObject.SetActive(false);
			} else {
				App.ProxyMgr.AllianceProxy.GetRaidHistroy(1);
				View.listPvpReport.gameObject.SetActive (false);
				View.listReportHistroy.gameObject.SetActive (true);

				View.lblRaidButtonText.gameObject.SetActive(false);
				View.lblRaidButtonTextUnCheck.gameObject.SetActive(true);
				View.lblRaidHistroyTextUnCheck.gameObject.SetActive(false);
				View.lblRaidHistroyText.gameObject.SetActive(true);
			}
			updateTipsText ();
		}
	}

	/// <summary>
	/// Both toggles call this; the raid toggle is checked first, and nothing happens when neither
	/// is on.
	/// </summary>
	public void onToggleChange()
	{
		if (View.togRaidButton.value) {
			onSwitchPage (AllianceBattleReportView.PAGE_TYPE.RAID);
		} else if (View.togRaidHistroy.value) {
			onSwitchPage (AllianceBattleReportView.PAGE_TYPE.RAID_HISTROY);
		}
	}
}
