/*
 * Shows an alliance's banner, stats, editable announcement and a paged diary list. initReportlist
 * and initBanner each start an async prefab load. Both the data setters and the load callbacks go
 * through UpdateReports and UpdateBanner, which act only once the prefab and its data both exist,
 * so either can arrive first. OnDestroy unloads each prefab that was loaded.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AllianceInfoView : GUIView
{
	// banner
	public GameObject bannerRoot;
	private string mBannerStr;

	// text 
	public UILabel lblName;
	public UILabel lblLevel;
	public UILabel lblMemebers;
	public UILabel lblGold;
	public UILabel lblPower;
	public UILabel lblCaptured;
	public UILabel lblLanguage;
	public UILabel lblLevelTitle;
	public UILabel lblMembersTitle;
	public UILabel lblGoldTitle;
	public UILabel lblPowerTitle;
	public UILabel lblCapturedTitle;
	public UILabel lblLanguagetitle;
	public UILabel lblUpgradingTitle;
	public UILabel lblUpgradingTime;
	public UIButton btnUpgrade;
	public UILabel lblAnnouncementInner;
	public UIInput inpAnnouncementInner;
	public UISprite sprAnnouncementInnerBackground;
	public UILabel lbAllianceMail;
	public GameObject btnAllianceMail;
	public UIButton btnModifyFlag;
	public AllianceBanner objFlag;
	public UILabel lblStatsTitle;
	public UILabel lblAnnounceTitle;
	// 战报
	public UILabel lblReportTitle;
	public ListView listReports;
	private GameObject _itemTemplate;
	public GameObject infoViewRoot;
	private List<proto_structs.AllianceDiary> diaryDataList;

	//军团礼包
	public GameObject btnAllianceGift;
	public UILabel lblAllianceGiftName;
	public Animator allianceGiftAnimatior;

	/// <summary>
	/// Pool of hidden report rows, reused by getItemHandler before any new row is cloned from
	/// _itemTemplate.
	/// </summary>
	private Queue<AllianceReportItem> mPoll = new Queue<AllianceReportItem>();

	public void onAnnouncementInSubmit()
	{
		// input submit callback
		sprAnnouncementInnerBackground.gameObject.SetActive(false);
		inpAnnouncementInner.isSelected = false;
		AllianceManagementStruct allianceManagementStruct = new AllianceManagementStruct ();
		// Newlines become spaces before the text is sent as a change-announcement request.
		allianceManagementStruct.announcement = inpAnnouncementInner.value.Replace("\n", " ");
		App.ProxyMgr.AllianceProxy.AllianceManagement (proto_structs.AllianceManagementType.MANAGEMENT_CHANGE_ANNOUNCEMENT, allianceManagementStruct);
	}

	// reports list
	public void initReportlist()
	{
		listReports.dragEndFromBottom = delegate() {
			// Dragging past the bottom requests the page after nowDiaryPage from the proxy.
			App.ProxyMgr.AllianceProxy.GetAllianceDiaryList ((int)App.ProxyMgr.AllianceProxy.nowDiaryPage + 1);
		};

		listReports.getItemHandler = delegate(int index) {
			GameObject item = null;
			if (mPoll.Count > 0)
			{
				item = mPoll.Dequeue().gameObject;
			}
			else
			{
				AllianceReportItem itemCompoent =  Instantiate(_itemTemplate.gameObject).GetComponent<AllianceReportItem>();
				item = itemCompoent.gameObject;
			}
			Utils.SetActive(item, true);

			return item;
		};
		
		listReports.returnItemHandler = delegate(GameObject item, int index) {
			Utils.SetActive(item, false);
			mPoll.Enqueue(item.GetComponent<AllianceReportItem>());
		};
		
		listReports.getItemCountHandler = delegate() {
			// Only reached after UpdateReports has confirmed diaryDataList is set.
			return diaryDataList.Count;
		};
		
		listReports.getItemHeightHandler = delegate(int index) {
			// Every report row has a fixed height of 60.
			return 60;
		};
		
		listReports.updateItemDataHandler = delegate(GameObject item, int index) {
			AllianceReportItem report = item.GetComponent<AllianceReportItem>();
			proto_structs.AllianceDiary info = diaryDataList [index];
			if (info != null) {
					report.SetData (info);
			}
		};
		
		App.ResMgr.LoadAsync<GameObject>(this, "AllianceReportItem", delegate (GameObject obj) {
			_itemTemplate = obj;
			// Reloads once the template exists, so report data set before the load finished still
			// appears.
			UpdateReports();
		}, delegate(string err) {
			Debug.LogError("###Load AllianceReportItem failed: " + err);
		});
	}
	
	public void SetReportsData(List<proto_structs.AllianceDiary> reportList)
	{
		diaryDataList = reportList;
		UpdateReports();
	}
	
	private void UpdateReports()
	{
		if (_itemTemplate == null || diaryDataList == null) {						
			return;
		}
		listReports.ReloadData ();
	}

	public void initBanner()
	{
		App.ResMgr.LoadAsync<GameObject>(this, "AllianceBanner", delegate (GameObject obj) {
			GameObject itemObj = Instantiate(obj) as GameObject;
			objFlag = itemObj.GetComponent<AllianceBanner>();
			// The loaded instance replaces objFlag and is parented under bannerRoot, then any
			// stored banner string is applied.
			Utils.AddChildAndReset(bannerRoot, objFlag.gameObject, true, true);
			UpdateBanner();
		}, delegate(string err) {
			Debug.LogError("###Load AllianceBanner failed: " + err);
		});
	}
	
	public void SetBanner(string bannerStr)
	{
		mBannerStr = bannerStr;
		UpdateBanner();
	}
	
	private void UpdateBanner()
	{
		// Waits until both the banner object and a non-empty string exist.
		if (objFlag == null || string.IsNullOrEmpty(mBannerStr)) {
			return;
		}
		objFlag.SetFlagStr(mBannerStr);
	}
	
	public void onUpgradeClicked()
	{
		App.GUIMgr.OpenDialog(GUIDialogId.AllianceUpgrade);
	}
	
	void OnDestroy()
	{
		// Each unload depends on its load having produced an object, so a failed or unfinished
		// load is not unloaded.
		if (objFlag != null)
		{
			App.ResMgr.Unload("AllianceBanner", typeof(GameObject));
		}
		if (_itemTemplate != null)
		{
			App.ResMgr.Unload("AllianceReportItem", typeof(GameObject));
		}
	}
}
