/*
 * Client-side cache and request layer for the player's alliance. Request methods send protobuf
 * messages through App.SocketMgr. Handlers registered in RegisterNetworkHandlers store each reply
 * in fields and announce it through App.EventMgr, so screens read this state after the matching
 * event. Paged lists (diary, raids, raid history) are merged into growing lists without
 * duplicates. Donation point and rank replies are routed to per-call callbacks through FIFO
 * queues. Permission checks read a per-title boolean table built in DoInit, which must run before
 * any purview query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;
using GDSKit;

public class AllianceProxy : Proxy
{
	/// <summary>
	/// Keys into pretendHttp. Each selects the callback queue for one of the two donation reply
	/// types.
	/// </summary>
	private const string DONATION_POINT = "donation_point";
	private const string DONATION_LIST = "donation_list";

	/// <summary>
	/// Set by OnRpAllianceValidateFailed and read and cleared by the CreateAlliance success
	/// callback, so a failed validation suppresses the success event and toaster.
	/// </summary>
	public bool createAllianceValidateFlag = false;
	public bool cancelInputFlag { get; set; }

	/// <summary>
	/// Static, but rebuilt on every DoInit. Maps each of the five titles to 23 flags indexed by
	/// (int)AlliancePurview.
	/// </summary>
	private static Dictionary<AllianceTitle, bool[]> mAlliancePurview;
	private AllianceInfo _allianceInfo;
	private uint _totalDiaryPage = 0;
	
	private uint _nowDiaryPage = 0;
	
	public uint totalDiaryPage {
		get {
			return _totalDiaryPage;
		}
	}
	public uint nowDiaryPage {
		get {
			return _nowDiaryPage;
		}
	}

	public AllianceInfo allianceInfo {
		get {
			return _allianceInfo;			
		}
	}
	
	/// <summary>
	/// int.MinValue marks "not read yet"; the getter parses the config parameter once and then
	/// reuses the cached value.
	/// </summary>
	private int _alliancePlayerLimitedLevel = int.MinValue;
	public int alliancePlayerLimitedLevel {
		get {
			// int.Parse throws if the parameter value is not an integer, so the first read can
			// fail while later reads cannot.
			if (_alliancePlayerLimitedLevel == int.MinValue) {
				_alliancePlayerLimitedLevel = int.Parse(GDSKit.parameter.GetInstance("join_alliance_guide_level").parameter_value);
			}
			return _alliancePlayerLimitedLevel;
		}
	}	

	/// <summary>
	/// Accumulates diary entries across pages. OnRpDiaryList appends unseen ids and keeps the list
	/// ordered newest first; nothing here clears it.
	/// </summary>
	public List<AllianceDiary> diaryDataList = new List<AllianceDiary>();
	
	private RpAllianceApplicationList _applicationList;
	
	/// <summary>
	/// False both when no alliance info has arrived yet and when the server reports zero pending
	/// applications.
	/// </summary>
	public bool HasApplications()
	{
		return _allianceInfo != null && _allianceInfo.applicationCount != 0;
	}
	
	public List<AllianceRaid> raidDataList = new List<AllianceRaid> ();
	public uint raidCount { get; private set; }
	public uint totalRaidPage { get; private set; }
	public uint nowRaidPage { get; private set; }
	
	public Dictionary<AllianceTitle, uint> titleCount = new Dictionary<AllianceTitle, uint> ();
	public List<AllianceRaidHistory> raidHistroyDataList = new List<AllianceRaidHistory> ();
	public uint totalRaidHistroyPage { get; private set; }
	public uint nowRaidHistroyPage { get; private set; }

	private RpAllianceHelp _allianceHelp;

	/// <summary>
	/// Reads otherJobsCount from the last ALLIANCE_HELP reply. When the player has no alliance it
	/// also drops that cached reply, so a later alliance starts from 0 instead of an old count.
	/// </summary>
	public int GetAllianceHelpCount() {
		int allianceHelpCount = 0;
		if (this.HasAlliance()) {
			if (_allianceHelp != null) {
				allianceHelpCount = (int)_allianceHelp.otherJobsCount;
			}
		} else {
			_allianceHelp = null;
		}
		return allianceHelpCount;
	}

	public List<AllianceMemberShortcut> memberShortCutList = new List<AllianceMemberShortcut>();
	public List<AllianceMainHall> mainHallShortCutList = new List<AllianceMainHall>();
	public List<AllianceMember> allianceMemberList = new List<proto_structs.AllianceMember>();

	public bool isShouldLevelupCheck=false;

	/// <summary>
	/// Handlers are registered first so replies arriving right after init find listeners.
	/// titleCount is filled with Add, so a second DoInit on the same instance would throw on
	/// duplicate keys.
	/// </summary>
	public override void DoInit()
	{
		RegisterNetworkHandlers();
		
		// Each row below is indexed by purview value. hasPurView reads a cell directly, so every
		// array must stay long enough for the highest AlliancePurview value.
		mAlliancePurview = new Dictionary<AllianceTitle, bool[]>();
		
		//盟主
		mAlliancePurview[AllianceTitle.ALLIANCE_TITLE_LEADER] = new bool[]{ 
			true, true, true, true, true, 
			true, true, true, true, true, 
			true, true, true, true, true,
			true, false, true, true, true,
			true, true, true, };
		
		//副盟主
		mAlliancePurview[AllianceTitle.ALLIANCE_TITLE_VICE_LEADER] = new bool[]{ 
			false, false, false, true, true, 
			true, true, true, true, true, 
			true, true, true, true, true,
			true, true, true, true, true,
			true, true, true, };
		
		//将军
		mAlliancePurview[AllianceTitle.ALLIANCE_TITLE_OFFICER] = new bool[]{ 
			false, false, false, false, false, 
			false, false, false, false, false, 
			true, true, true, true, true,
			true, true, false, false, true,
			false, false, true,  };
		
		//精英
		mAlliancePurview[AllianceTitle.ALLIANCE_TITLE_ELITE] = new bool[]{ 
			false, false, false, false, false, 
			false, false, false, false, false, 
			false, false, false, false, true,
			true, true, false, false, true,
			false, false, false, };
		
		//成员
		mAlliancePurview[AllianceTitle.ALLIANCE_TITLE_MEMBER] = new bool[]{ 
			false, false, false, false, false,
			false, false, false, false, false,
			false, false, false, false, false,
			true, true, false, false, true,
			false, false, false, };
		
		// Defaults before the first ALLIANCE_TITLE_COUNT reply: one leader and no other ranks.
		// OnRpTitleCount overwrites these per title.
		titleCount.Add(AllianceTitle.ALLIANCE_TITLE_LEADER, 1);
		titleCount.Add (AllianceTitle.ALLIANCE_TITLE_VICE_LEADER, 0);
		titleCount.Add (AllianceTitle.ALLIANCE_TITLE_OFFICER, 0);
		titleCount.Add (AllianceTitle.ALLIANCE_TITLE_ELITE, 0);
		titleCount.Add (AllianceTitle.ALLIANCE_TITLE_MEMBER, 0);
	}

	public override void DoDestroy()
	{
		UnRegisterNetworkHandlers();
	}
	
	/// <summary>
	/// Must stay in step with UnRegisterNetworkHandlers. Every response id added here needs the
	/// same handler removed there, or DoDestroy leaves a listener pointing at this proxy.
	/// </summary>
	public void RegisterNetworkHandlers()
	{
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_LIST, OnRqAllianceList);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_INFO, OnRpAllianceInfo);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_APPLICATION_LIST, OnRqApplicationList);
		App.SocketMgr.AddListener(common.ResponseId.APPLY_ALLIANCE, OnRqApplyAlliance);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_DIARY_LIST, OnRpDiaryList);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_MEMBER_LIST, OnRqAllianceMemberList);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_VALIDATE_FAILED, OnRpAllianceValidateFailed);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_RAID_COUNT, OnRpRaidCount);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_RAID_LIST, OnRpRaidList);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_RAID_HISTORY, OnRpRaidHistroy);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_TITLE_COUNT, OnRpTitleCount);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_HELP, OnRpAllianceHelp);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_HELPER, OnRpAllianceHelper);
		App.SocketMgr.AddListener(common.ResponseId.TRANSPORT_NOTIFY, OnRpTransportNotify);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_PLAYER_DONATE_POINTS, OnRpDonatePoint);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_DONATE_LIST, OnRpDonateList);
		App.SocketMgr.AddListener(common.ResponseId.PUSH_ALLIANCE_UPGRADE, OnAllianceUpgradeComplete);
		App.SocketMgr.AddListener(common.ResponseId.ALLIANCE_MEMBERS_SHORTCUTS, OnRpAllianceMemberShortCut);
	}
	
	/// <summary>
	/// Called from DoDestroy. Removes exactly the listener pairs added in RegisterNetworkHandlers.
	/// </summary>
	public void UnRegisterNetworkHandlers()
	{
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_LIST, OnRqAllianceList);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_INFO, OnRpAllianceInfo);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_APPLICATION_LIST, OnRqApplicationList);
		App.SocketMgr.RmListener(common.ResponseId.APPLY_ALLIANCE, OnRqApplyAlliance);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_DIARY_LIST, OnRpDiaryList);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_MEMBER_LIST, OnRqAllianceMemberList);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_VALIDATE_FAILED, OnRpAllianceValidateFailed);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_RAID_COUNT, OnRpRaidCount);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_RAID_LIST, OnRpRaidList);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_RAID_HISTORY, OnRpRaidHistroy);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_TITLE_COUNT, OnRpTitleCount);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_HELP, OnRpAllianceHelp);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_HELPER, OnRpAllianceHelper);
		App.SocketMgr.RmListener(common.ResponseId.TRANSPORT_NOTIFY, OnRpTransportNotify);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_PLAYER_DONATE_POINTS, OnRpDonatePoint);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_DONATE_LIST, OnRpDonateList);
		App.SocketMgr.RmListener(common.ResponseId.PUSH_ALLIANCE_UPGRADE, OnAllianceUpgradeComplete);
		App.SocketMgr.RmListener(common.ResponseId.ALLIANCE_MEMBERS_SHORTCUTS, OnRpAllianceMemberShortCut);
	}
	
	/// <summary>
	/// Resets only the raid count; the raid, diary and history lists and their page numbers are
	/// kept.
	/// </summary>
	public void ClearCacheData(){
		raidCount = 0;
	}

	/// <summary>
	/// The receiver flag chooses the message. When the player is not the receiver, the name is
	/// passed as target_playername for the arrived text; when the player is the receiver, it is
	/// passed as playername for the received text.
	/// </summary>
	public void OnRpTransportNotify(object rp) {
		RpTransportNotify rqTransportNotify = rp as RpTransportNotify;
		if (rqTransportNotify != null) {
			if(!rqTransportNotify.receiver){
				Dictionary<string, object> dict = new Dictionary<string, object> ();
				dict.Add ("target_playername", rqTransportNotify.playerName);
				App.GUIMgr.ShowTextToaster (DI18n.T ("toaster.trasport_arrived", dict), -1, false);
			}else{
				Dictionary<string, object> dict = new Dictionary<string, object> ();
				dict.Add ("playername", rqTransportNotify.playerName);
				App.GUIMgr.ShowTextToaster (DI18n.T ("toaster.trasport_received", dict), -1, false);
			}
		}
	}

	/// <summary>
	/// Replaces the cached info only when the reply carries one, so a reply without info leaves the
	/// previous alliance data and posts no event.
	/// </summary>
	public void OnRpAllianceInfo(object rp) {
		RpAllianceInfo rpAllianceInfo = rp as RpAllianceInfo;
		if (rpAllianceInfo.allianceInfo != null) {
			_allianceInfo = rpAllianceInfo.allianceInfo;
			App.EventMgr.Post(EventId.AllianceInfoReceived);
		}
	}
	
	private void OnRqAllianceList(object vo)
	{
		RpAllianceList response = vo as RpAllianceList;
		App.EventMgr.Post(EventId.AllianceListReceived, response);
	}
	
	private void OnRqApplicationList(object vo)
	{
		_applicationList = vo as RpAllianceApplicationList;
		
		App.EventMgr.Post(EventId.AllianceApplicationstReceived, _applicationList);
	}

	private void OnRqApplyAlliance(object vo)
	{
		RpApplyAlliance rsp = vo as RpApplyAlliance;
		App.EventMgr.Post(EventId.AllianceApplyResult, rsp);
	}

	/// <summary>
	/// Merges one diary page into diaryDataList. Total pages always update, but the current page
	/// advances only when the page had entries, so an empty past-the-end page does not move the
	/// cursor.
	/// </summary>
	private void OnRpDiaryList(object vo)
	{
		RpAllianceDiaryList list = vo as RpAllianceDiaryList;
		if (list == null) {
			return;
		}
		
		_totalDiaryPage = list.totalPage;
		if (list.diaryList.Count > 0) {
			_nowDiaryPage = list.page;
		}
		// Linear de-duplication by Id. Re-requesting a page, or overlapping pages, never adds the
		// same entry twice.
		foreach(AllianceDiary data in list.diaryList) {
			bool known = false;
			foreach(AllianceDiary old_data in diaryDataList) {
				if (old_data.Id == data.Id) { known = true;break;}
			}
			if (!known) diaryDataList.Add(data);
		}
		// Comparator is newer-minus-older CreatedAt, giving newest first. Example: entries at 100
		// and 200 return 200-100=100 > 0, so the one at 200 sorts first. The stable sort keeps
		// arrival order for equal times.
		Utils.StableSort(diaryDataList, (AllianceDiary data1, AllianceDiary data2) => { 
			return (int)data2.CreatedAt - (int)data1.CreatedAt;
		});
		App.EventMgr.Post(EventId.AllianceDiaryList);
	}
	
	private void OnRpRaidCount(object vo)
	{
		RpAllianceRaidCount rp = vo as RpAllianceRaidCount;
		if(rp != null){
			raidCount = rp.raidCount;
		}
		App.EventMgr.Post(EventId.AllianceRaidCount);
	}
	
	/// <summary>
	/// Same merge as the diary list, but raidDataList is left in arrival order. raidCount is also
	/// refreshed from totalCount, which is why the raid-count event is posted too.
	/// </summary>
	private void OnRpRaidList (object vo)
	{
		RpAllianceRaidList list = vo as RpAllianceRaidList;
		
		if (list != null) {
			raidCount = list.totalCount;
			totalRaidPage = list.totalPage;

			if (list.raidList.Count > 0) {
				nowRaidPage = list.page;
			}
			
			foreach (AllianceRaid data in list.raidList) {
				bool known = false;
				
				foreach (AllianceRaid old_data in raidDataList) {
					if (old_data.id == data.id) {
						known = true;
						
						break;
					}
				}
				
				if (!known) {
					raidDataList.Add (data);
				}
			}
			
			App.EventMgr.Post (EventId.AllianceRaidList);
			App.EventMgr.Post (EventId.AllianceRaidCount);
		}
	}
	
	/// <summary>
	/// Merges a page of raid history like the diary list: page cursor moves only on non-empty
	/// pages, duplicates by id are skipped, and the list is re-sorted newest first by createdAt.
	/// </summary>
	private void OnRpRaidHistroy (object vo)
	{
		RpAllianceRaidHistoryList list = vo as RpAllianceRaidHistoryList;

		if (list == null) {
			return;
		}

		totalRaidHistroyPage = list.totalPage;	

		if (list.historyList.Count > 0) {
			nowRaidHistroyPage = list.page;
		}

		foreach (AllianceRaidHistory data in list.historyList) {
			bool known = false;

			foreach (AllianceRaidHistory old_data in raidHistroyDataList) {
				if (old_data.id == data.id) {
					known = true;
					
					break;
				}
			}
			
			if (!known) {
				raidHistroyDataList.Add (data);
			}
		}

		Utils.StableSort (raidHistroyDataList, (AllianceRaidHistory value1, AllianceRaidHistory value2) => { 
			return (int)value2.createdAt - (int)value1.createdAt;
		});

		App.EventMgr.Post (EventId.AllianceRaidHistroyList);		
	}
	
	/// <summary>
	/// Unlike the paged lists, this replaces allianceMemberList wholesale with the reply's members
	/// before posting the full reply object.
	/// </summary>
	private void OnRqAllianceMemberList(object vo)
	{
		RpAllianceMemberList list = vo as RpAllianceMemberList;
		
		allianceMemberList.Clear ();
		
		for (int i = 0; i < list.memberList.Count; i++) {
			AllianceMember member = list.memberList [i];
			allianceMemberList.Add (member);
		}
		App.EventMgr.Post(EventId.AllianceMemberReceived, list);
	}
	
	
	
	/// <summary>
	/// Posts the failure and raises createAllianceValidateFlag. The create-success callback relies
	/// on this reply being handled before it runs.
	/// </summary>
	private void OnRpAllianceValidateFailed(object vo)
	{
		RpAllianceValidateFailed resp = vo as RpAllianceValidateFailed;
		if (resp != null) {
			App.EventMgr.Post (EventId.AllianceValidateFailed, resp);
			createAllianceValidateFlag = true;
		}
	}
	
	/// <summary>
	/// Only titles present in the reply are overwritten; titles missing from the list keep their
	/// previous or default counts.
	/// </summary>
	private void OnRpTitleCount(object vo)
	{
		RpAllianceTitleCount rp = vo as RpAllianceTitleCount;
		
		for (int i = 0; i < rp.titleList.Count; i++) {
			AllianceTitleCount count = rp.titleList [i];
			titleCount [count.title] = count.count;
		}
		
		App.EventMgr.Post (EventId.AllianceTitleCount);
	}
	
	/// <summary>
	/// Stores the reply even when the cast yields null, which makes GetAllianceHelpCount return 0
	/// until the next reply.
	/// </summary>
	private void OnRpAllianceHelp(object vo) {
		RpAllianceHelp reply = vo as RpAllianceHelp;
		_allianceHelp = reply;

		App.EventMgr.Post(EventId.AllianceHelpUpdated);
	}

	/// <summary>
	/// Shows a toaster only when the reply, its helper info and its job are all present. The job
	/// text comes from wrapping the job in a JobVO.
	/// </summary>
	private void OnRpAllianceHelper(object vo)
	{
		RpAllianceHelper reply = vo as RpAllianceHelper;
		if (reply != null
		    && reply.helperInfo != null
		    && reply.job != null)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("player_name", reply.helperInfo.playerName);
			dict.Add("reduce_time", reply.cutDuration/60);
			JobVO jobVo = new JobVO(reply.job);
			dict.Add("job_name", jobVo.JobDesc);
			string str_toaster = DI18n.T("toaster.alliance_help",dict);

			App.GUIMgr.ShowTextToaster(str_toaster, -1, true);
		}
	}

	#region Alliance-Member-Shortcut
	/// <summary>
	/// Replaces both shortcut lists with the reply's lists rather than merging.
	/// RequestMembersShortCutInfo empties them while the request is pending.
	/// </summary>
	private void OnRpAllianceMemberShortCut(object vo) {
		RpAllianceMembersShortcut rp = vo as RpAllianceMembersShortcut;
		memberShortCutList = rp.memberList;
		mainHallShortCutList = rp.mainHallList;

		App.EventMgr.Post(EventId.AllianceMemberShortCutChanged);
	}
	#endregion

	public void QuiteAlliance()
	{
		RqData arg = RequestVO.CreateEmpty ();
		
		App.SocketMgr.SendProto (common.RequestId.H_LEAVE_ALLIANCE, arg.seqNum, arg, true);
	}
	
	public void GetAllianceList (AllianceListType listType, uint page, string searchTag = "")
	{
		RqAllianceList arg = RequestVO.Create<RqAllianceList>();
		arg.type = listType;
		arg.page = page;
		arg.searchTag = searchTag;
		
		App.SocketMgr.SendProto (common.RequestId.H_ALLIANCE_LIST, arg.rqData.seqNum, arg, true);
	}
	
	public void GetAllianceInfo()
	{
		RqData arg = RequestVO.CreateEmpty ();
		
		App.SocketMgr.SendProto (common.RequestId.H_ALLIANCE_INFO, arg.seqNum, arg, true);
	}
	
	
	public void CreateAlliance(string name, string tag, string flag)
	{
		RqCreateAlliance arg = RequestVO.Create<RqCreateAlliance>();
		arg.name = name;
		arg.tag = tag;
		arg.flag = flag;
		
		// The success callback checks the flag set by OnRpAllianceValidateFailed. If validation
		// failed, it clears the flag for the next attempt instead of announcing success.
		App.SocketMgr.SendProto(common.RequestId.H_CREATE_ALLIANCE, arg.rqData.seqNum, arg, true, () => {
			if(!createAllianceValidateFlag) {
				App.EventMgr.Post(EventId.AllianceCreateSuccess);
				App.GUIMgr.ShowTextToaster(DI18n.T("toaster.create_alliance_successfully"), -1, false);
			}else {
				createAllianceValidateFlag = false;
			}
		});
	}
	
	public void ApplyAlliance(string allianceId, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
	{
		RqApplyAlliance arg = RequestVO.Create<RqApplyAlliance>();
		arg.id = allianceId;
		
		App.SocketMgr.SendProto(common.RequestId.H_APPLY_ALLIANCE, arg.rqData.seqNum, arg, true, sc, fc);
		
	}
	
	public void GetAllianceDiaryList(int page)
	{
		RqAllianceDiaryList arg = RequestVO.Create<RqAllianceDiaryList>();
		arg.page = (uint)page;
		
		App.SocketMgr.SendProto(common.RequestId.H_ALLIANCE_DIARY_LIST, arg.rqData.seqNum, arg, true);
	}
	
	public void GetAllianceApplicationList(uint page)
	{
		RqAllianceApplicationList arg = RequestVO.Create<RqAllianceApplicationList>();
		arg.page = page;
		
		App.SocketMgr.SendProto(common.RequestId.H_ALLIANCE_APPLICATION_LIST, arg.rqData.seqNum, arg, true);
	}
	
	/// <summary>
	/// All ids in playerIds are sent in one request with the same management type.
	/// </summary>
	public void AllianceApplicationManagement(ApplicationManagementType managementType, string[] playerIds, SocketMgr.SuccessCallback sc = null)
	{
		RqAllianceApplicationManagement arg = RequestVO.Create<RqAllianceApplicationManagement>();
		
		arg.type = managementType;
		
		arg.playerIds.AddRange(playerIds);
		
		App.SocketMgr.SendProto(common.RequestId.H_ALLIANCE_APPLICATION_MANAGEMENT, arg.rqData.seqNum, arg, true, sc);
	}
	
	public void GetAllianceMemberList(uint page)
	{
		RqAllianceMemberList arg = RequestVO.Create<RqAllianceMemberList>();
		
		arg.page = page;
		
		App.SocketMgr.SendProto(common.RequestId.H_ALLIANCE_MEMBER_LIST, arg.rqData.seqNum, arg, true);
	}
	
	/// <summary>
	/// title defaults to enum value 0 and is always copied into the request, even for management
	/// types that do not use it.
	/// </summary>
	public void AllianceMemberManagement(MemberManagementType managementType, string playerId, AllianceTitle title = 0, SocketMgr.SuccessCallback sc = null)
	{
		RqAllianceMemberManagement arg = RequestVO.Create<RqAllianceMemberManagement>();
		
		arg.type = managementType;
		arg.playerId = playerId;
		arg.title = title;
		
		App.SocketMgr.SendProto(common.RequestId.H_ALLIANCE_MEMBER_MANAGEMENT, arg.rqData.seqNum, arg, true, sc);
	}
	
	/// <summary>
	/// Only the field matching managementType is copied from allianceManagement. Dismiss,
	/// cancel-dismiss and any type not listed, such as the upgrade sent by DoUpgrade, send the type
	/// alone.
	/// </summary>
	public void AllianceManagement(AllianceManagementType managementType, AllianceManagementStruct allianceManagement, SocketMgr.SuccessCallback sc = null)
	{
		RqAllianceManagement arg = RequestVO.Create<RqAllianceManagement>();
		
		arg.type = managementType;
		
		switch (managementType) {
		case AllianceManagementType.MANAGEMENT_DISMISS:
		case AllianceManagementType.MANAGEMENT_CANCEL_DISMISS:
			break;
		case AllianceManagementType.MANAGEMENT_CHANGE_OPEN_APPLICATION:
			arg.openApplication = allianceManagement.openApplication;
			break;
		case AllianceManagementType.MANAGEMENT_CHANGE_FLAG:
			arg.flag = allianceManagement.flag;
			break;
		case AllianceManagementType.MANAGEMENT_CHANGE_DESC:
			arg.desc = allianceManagement.desc;
			break;
		case AllianceManagementType.MANAGEMENT_CHANGE_ANNOUNCEMENT:
			arg.announcement = allianceManagement.announcement;
			break;
		case AllianceManagementType.MANAGEMENT_CHANGE_OPEN_ENROLLMENT:
			arg.openEnrollment = allianceManagement.openEnrollment;
			break;
		case AllianceManagementType.MANAGEMENT_CHANGE_REQUIRED_LEVEL:
			arg.requiredLevel = allianceManagement.requiredLevel;
			break;
		}
		
		App.SocketMgr.SendProto(common.RequestId.H_ALLIANCE_MANAGEMENT, arg.rqData.seqNum, arg, true, sc);
	}
	
	public void GetRaidList(uint page)
	{
		RqAllianceRaidList arg = RequestVO.Create<RqAllianceRaidList>();
		
		arg.page = page;
		
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_RAID_LIST, arg.rqData.seqNum, arg, true);
	}
	
	public void GetRaidHistroy(uint page)
	{
		RqAllianceRaidHistoryList arg = RequestVO.Create<RqAllianceRaidHistoryList>();
		
		arg.page = page;
		
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_RAID_HISTORY_LIST, arg.rqData.seqNum, arg, true);
	}

	public void GetAllianceHelp() {
		RqData rqAllianceHelp = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_HELP, rqAllianceHelp.seqNum, rqAllianceHelp, true);
	}

	public void DoAllianceHelp() {
		RqData arg = RequestVO.CreateEmpty();
		App.SocketMgr.SendProto(common.RequestId.H_PUT_DO_ALLIANCE_HELP, arg.seqNum, arg, false);
	}
	
	/// <summary>
	/// Coordinates are cast to uint for the request, and the sender's alliance id is filled from
	/// the player record rather than passed in.
	/// </summary>
	public void RequestTransport(Coord from, Coord to, ulong silver, ulong food, ulong wood, SocketMgr.SuccessCallback sc = null)
	{
		RqTransportMarch arg = RequestVO.Create<RqTransportMarch>();

		arg.fromX = (uint)from.x;
		arg.fromY = (uint)from.y;
		arg.toX = (uint)to.x;
		arg.toY = (uint)to.y;
		arg.silver = silver;
		arg.food = food;
		arg.wood = wood;
		arg.allianceId = App.ProxyMgr.PlayerProxy.player.allianceId;
		
		App.SocketMgr.SendProto (common.RequestId.H_PUT_TRANSPORT_MARCH, arg.rqData.seqNum, arg, true, sc);
	}

	/// <summary>
	/// soldierList must contain the keys infantry, archer, cavalry and pikeman; a missing key
	/// throws KeyNotFoundException before anything is sent.
	/// </summary>
	public void RequestSoldierTransport(Coord from, Coord to, Dictionary<string, Unit> soldierList, SocketMgr.SuccessCallback sc = null)
	{
		RqTransportTroopMarch arg = RequestVO.Create<RqTransportTroopMarch>();
		
		arg.fromX = (uint)from.x;
		arg.fromY = (uint)from.y;
		arg.toX = (uint)to.x;
		arg.toY = (uint)to.y;
		arg.infantry = soldierList["infantry"];
		arg.archer = soldierList["archer"];
		arg.cavalry = soldierList["cavalry"];
		arg.pikeman=  soldierList["pikeman"];
		
		App.SocketMgr.SendProto (common.RequestId.H_POST_CREATE_ALLIANCE_TERRITORY_TRANSPORT_TROOP_MARCH, arg.rqData.seqNum, arg, true, sc);
	}

	#region Alliance-Member-Shortcut
	/// <summary>
	/// Clears both shortcut lists and posts the change event right after sending, so listeners show
	/// empty lists until OnRpAllianceMemberShortCut fills them.
	/// </summary>
	public void RequestMembersShortCutInfo() {
		RqAllianceMembersShortcut arg = RequestVO.Create<RqAllianceMembersShortcut>();
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_MEMBERS_SHORTCUT, arg.rqData.seqNum, arg, false);

		memberShortCutList.Clear();
		mainHallShortCutList.Clear();
		App.EventMgr.Post(EventId.AllianceMemberShortCutChanged);
	}
	#endregion

	/// <summary>
	/// One-shot prompt: fires only when isShouldLevelupCheck is set and the new level equals the
	/// join-guide level exactly, then clears the flag so later level-ups do not repeat it.
	/// </summary>
	public void checkAllianceGuideWhenLevelup() {
		if (App.ProxyMgr.PlayerProxy.IsInAllianceSanction()) {
			return;
		}

		// Equality rather than >= means only the level-up that lands on the threshold opens the
		// guide.
		if (isShouldLevelupCheck &&
			App.ProxyMgr.PlayerProxy.player.level == alliancePlayerLimitedLevel
			&& string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId)) {
			App.GUIMgr.OpenDialog(GUIDialogId.AllianceGuide);
			isShouldLevelupCheck=false;
		}						
	}
		
	/// <summary>
	/// Unlike the level-up check, any level at or above the threshold qualifies, so a player
	/// without an alliance sees the guide on every login unless under sanction.
	/// </summary>
	public void checkAllianceGuideWhenLogin() {
		if (App.ProxyMgr.PlayerProxy.IsInAllianceSanction()) {
			return;
		}

		if (App.ProxyMgr.PlayerProxy.player.level >= alliancePlayerLimitedLevel
			&& string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId)) {
			App.GUIMgr.OpenDialog(GUIDialogId.AllianceGuide);
		}	
	}
	
	/// <summary>
	/// Same test as the login check, but reports whether the guide dialog was opened so the caller
	/// can react to a failed city move.
	/// </summary>
	public bool checkAllianceGuideWhenMoveCityFail() {
		if (App.ProxyMgr.PlayerProxy.IsInAllianceSanction()) {
			return false;
		}

		if (App.ProxyMgr.PlayerProxy.player.level >= alliancePlayerLimitedLevel
		    && string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId)) {
			App.GUIMgr.OpenDialog(GUIDialogId.AllianceGuide);
			return true;
		}	
		return false;
	}
	
	public bool isPlayerHasPurView (AlliancePurview purview)
	{
		return hasPurView (App.ProxyMgr.PlayerProxy.player.allianceTitle, purview);
	}
	
	/// <summary>
	/// A smaller enum value is the higher rank. For example, isTitleHigher(LEADER, MEMBER) is true
	/// if LEADER's value is the smaller one. Both titles must not be NONE.
	/// </summary>
	public static bool isTitleHigher (AllianceTitle title1, AllianceTitle title2)
	{
		Utils.Assert(title1 != AllianceTitle.ALLIANCE_TITLE_NONE && title2 != AllianceTitle.ALLIANCE_TITLE_NONE,"Input none title");
		
		return (int)title1 < (int)title2;
	}
	
	/// <summary>
	/// Titles without a row, such as NONE, return false instead of throwing. A purview value past
	/// the row length would throw IndexOutOfRangeException.
	/// </summary>
	public bool hasPurView (AllianceTitle title, AlliancePurview purview)
	{
		if (!mAlliancePurview.ContainsKey (title)) {
			return false;
		}
		return mAlliancePurview [title] [(int)purview];
	}
	
	/// <summary>
	/// Array length is the number of titles in the table, five after DoInit. Slots run leader, vice
	/// leader, officer, elite, member, regardless of enum values.
	/// </summary>
	public bool[] getPurviewTitleData (AlliancePurview purview)
	{
		bool[] flag = new bool[mAlliancePurview.Count];
		
		flag [0] = hasPurView (AllianceTitle.ALLIANCE_TITLE_LEADER, purview);
		flag [1] = hasPurView (AllianceTitle.ALLIANCE_TITLE_VICE_LEADER, purview);
		flag [2] = hasPurView (AllianceTitle.ALLIANCE_TITLE_OFFICER, purview);
		flag [3] = hasPurView (AllianceTitle.ALLIANCE_TITLE_ELITE, purview);
		flag [4] = hasPurView (AllianceTitle.ALLIANCE_TITLE_MEMBER, purview);
		
		return flag;
	}
	
	/// <summary>
	/// Two boss-related purviews have dedicated dialog keys. Every other purview builds its key
	/// from its enum name, so renaming an enum member changes the text key.
	/// </summary>
	public static string getPurviewKey (AlliancePurview purview)
	{
		if (purview == AlliancePurview.boss_summon) {
			return "dialog.alliance_boss_summon_right";
		} else if (purview == AlliancePurview.distribute_boss_drop) {
			return "dialog.alliance_boss_distribute_right";
		}
		return "alliance.rank_desc." + purview.ToString();
	}
	
	/// <summary>
	/// Builds the localization key from the numeric title value. A title with value 3 looks up
	/// alliance.rank_3.
	/// </summary>
	public static string getTitle (AllianceTitle title)
	{
		return DI18n.T("alliance.rank_" + ((int)title).ToString());
	}
	
	public static string getTitleIcon (AllianceTitle title)
	{
		return "rank_icon_" + ((int)title).ToString ();
	}
	
	/// <summary>
	/// Reads the per-rank cap from the alliance config row for the current alliance level, so
	/// allianceInfo must already be loaded. Titles outside the five listed return 0.
	/// </summary>
	public int getTitleLimitCount (AllianceTitle title)
	{
		alliance allianceInfoById = alliance.GetInstance((int)allianceInfo.level);
		int count = 0;

		switch (title) {
		case AllianceTitle.ALLIANCE_TITLE_LEADER:
			count = allianceInfoById.rank_1_limit;
			break;
		case AllianceTitle.ALLIANCE_TITLE_VICE_LEADER:
			count = allianceInfoById.rank_2_limit;
			break;
		case AllianceTitle.ALLIANCE_TITLE_OFFICER:
			count = allianceInfoById.rank_3_limit;
			break;
		case AllianceTitle.ALLIANCE_TITLE_ELITE:
			count = allianceInfoById.rank_4_limit;
			break;
		case AllianceTitle.ALLIANCE_TITLE_MEMBER:
			count = allianceInfoById.rank_5_limit;
			break;
		}

		return count;
	}
	
	/// <summary>
	/// Passes either by VIP level or by gold. The VIP check runs first, and the gold parameter is
	/// only parsed when the VIP level falls short.
	/// </summary>
	public bool isHaveEnoughMoneyCreateAlliance()
	{
		int requiredVipLevel;
		// Falls back to a VIP requirement of 2 when the parameter is absent from config.
		if (GDSKit.parameter.HasInstance("create_alliance_need_vip_level")) {
			requiredVipLevel = int.Parse (GDSKit.parameter.GetInstance("create_alliance_need_vip_level").parameter_value);
		} else {
			requiredVipLevel = 2;
		}

		int playerVip = App.ProxyMgr.VIPProxy.VIPLevel();
		
		if(playerVip >= requiredVipLevel) {
			return true;
		}
		
		return App.ProxyMgr.PlayerProxy.player.gold >= ulong.Parse (GDSKit.parameter.GetInstance("creat_alliance_need_gold").parameter_value);
	}
	
	public bool isLevelEnoughToCreateAlliance()
	{
		return App.ProxyMgr.PlayerProxy.player.level >= int.Parse(GDSKit.parameter.GetInstance("creat_alliance_need_level").parameter_value);
	}
	
	public bool HasAlliance()
	{
		return HasAlliance(App.ProxyMgr.PlayerProxy.player == null ? null : App.ProxyMgr.PlayerProxy.player.allianceId);
	}

	/// <summary>
	/// Null and empty ids both mean no alliance. The instance overload maps a missing player to
	/// null, so it returns false.
	/// </summary>
	public static bool HasAlliance(string allianceId)
	{
		return !string.IsNullOrEmpty(allianceId);
	}

	/// <summary>
	/// A player with no alliance never matches, even when allianceId is also empty.
	/// </summary>
	public bool IsSameAlliance(string allianceId)
	{
		return !string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId) && App.ProxyMgr.PlayerProxy.player.allianceId == allianceId;
	}

	/// <summary>
	/// Empty or null name yields an empty string. Otherwise the tag is wrapped in brackets ahead of
	/// the name, for example tag ABC and name Foo give [ABC]Foo.
	/// </summary>
	public static string GetAllianceShowNameText(string name, string tag)
	{
		if (string.IsNullOrEmpty(name))
			return string.Empty;
		
		return "[" + tag + "]" + name;
	}

	public int LatestAllianceGift { get; set; }
	public int allianceGiftCanClaimEndTime { get; set; }

	private static string ReadLatestAllianceGift = "ReadLatestAllianceGift";

	/// <summary>
	/// In-memory copy of the saved value. -1 means it has not been loaded from PlayerPrefs yet.
	/// </summary>
	private int readLatestAllianceGift = -1;

	/// <summary>
	/// Updates the cache and persists the value under a per-user key, the user id joined to
	/// ReadLatestAllianceGift with an underscore.
	/// </summary>
	public void SaveReadLatestAllianceGift(int time)
	{
		readLatestAllianceGift = time;
		
		var userId = App.ProxyMgr.PlayerProxy.player == null ? string.Empty : App.ProxyMgr.PlayerProxy.player.userId;
		
		PlayerPrefs.SetInt(userId + "_" + ReadLatestAllianceGift, time);
	}

	/// <summary>
	/// Loads from PlayerPrefs only on the first call. A missing key yields 0, so a new user counts
	/// as having read nothing, and the cache then short-circuits later calls.
	/// </summary>
	public int GetReadLatestAllianceGift()
	{
		if (readLatestAllianceGift >= 0)
			return readLatestAllianceGift;
		
		var userId = App.ProxyMgr.PlayerProxy.player == null ? string.Empty : App.ProxyMgr.PlayerProxy.player.userId;
		
		var key = userId + "_" + ReadLatestAllianceGift;
		
		if (PlayerPrefs.HasKey(key))
			readLatestAllianceGift = PlayerPrefs.GetInt(key);
		else
			readLatestAllianceGift = 0;
		
		return readLatestAllianceGift;
	}

	/// <summary>
	/// One donation line: a config entry plus an amount. The constructor asserts the amount is a
	/// whole multiple of that entry's contribute_quantity.
	/// </summary>
	public class DonateWhat
	{
		public int donateId;
		public alliance_contribute gds;
		public ulong howmany;
		
		public DonateWhat(int id, ulong howmany)
		{
			gds = alliance_contribute.GetInstance(id);
			var step = (ulong) gds.contribute_content.contribute_quantity;
			// Example: with a quantity of 1000, an amount of 3000 passes and 2500 fails the
			// assert.
			Utils.Assert(0 == howmany % step, string.Empty);

			donateId = id;
			this.howmany = howmany;
		}
	}

	/// <summary>
	/// Folds every line into one request by item type, so two food lines of 1000 and 2000 send
	/// food=3000. The list must be non-empty.
	/// </summary>
	public void AllianceDonate(List<DonateWhat> what, SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
	{
		Utils.Assert(0 < what.Count, string.Empty);

		RqDonate arg = RequestVO.Create<RqDonate>();

		foreach (var i in what) {
			var itype = (proto_structs.ItemType) i.gds.contribute_content.contribute_type;
			switch (itype) {
			case ItemType.ITEM_NORMAL:
				arg.item += i.howmany;
				break;
			case ItemType.ITEM_FOOD:
				arg.food += i.howmany;
				break;
			case ItemType.ITEM_SILVER:
				arg.silver += i.howmany;
				break;
			case ItemType.ITEM_WOOD:
				arg.wood += i.howmany;
				break;
			default:
				// Any contribute_type outside the four handled kinds aborts the whole donation
				// before the request is sent.
				throw new System.NotSupportedException();
			}
		}

		App.SocketMgr.SendProto(common.RequestId.H_POST_ALLIANCE_DONATE, arg.rqData.seqNum, arg, true, sc, fc);
	}

	/// <summary>
	/// Estimated points are capped by what remains of today's allowance. Example: limit 500 and
	/// dailyExist 200 leave 300; a line of 3000 with quantity 1000 and contribute 50 estimates
	/// 3×50=150, so 150 is returned.
	/// </summary>
	public ulong EstimateDonateGain(List<DonateWhat> what, ulong dailyExist)
	{
		// The subtraction is unsigned, so it wraps when dailyExist exceeds the limit; the next
		// check resets the cap to 0 in that case.
		var gainLimit = DailyDonateLimit() - dailyExist;
		if (DailyDonateLimit() < dailyExist)
			gainLimit = 0;

		ulong estimate = 0;
		// Units are amount divided by quantity, using integer division. This is exact because
		// DonateWhat asserts divisibility.
		foreach (var i in what) {
			// unit count
			estimate += i.howmany / (ulong) i.gds.contribute_content.contribute_quantity * (ulong) i.gds.contribute;
		}

		return Math.Min(gainLimit, estimate);
	}

	public ulong GetMaxTotalDonateAllianceResource()
	{
		// Read from the config row for the current alliance level, so allianceInfo must be loaded.
		var AllianceMaxPoints = (ulong) GDSKit.alliance.GetInstance((int)allianceInfo.level).contribute_obtain_alliance_gold;
		return AllianceMaxPoints;
	}

	/// <summary>
	/// Returns 0 without an alliance. Otherwise it reads the cap for the current alliance level,
	/// which requires allianceInfo to be loaded.
	/// </summary>
	public ulong DailyDonateLimit()
	{
		if (!HasAlliance())
			return 0;
		return (ulong) GDSKit.alliance.GetInstance((int)allianceInfo.level).contribute_limit;
	}

	/// <summary>
	/// Pairs each donation request with its reply. A request enqueues its callback, and the
	/// matching reply handler dequeues the oldest one, which assumes replies of each type arrive in
	/// request order.
	/// </summary>
	private Dictionary<string, Queue<System.Action<object>>> pretendHttp = new Dictionary<string, Queue<System.Action<object>>> {
		{ DONATION_POINT, new Queue<System.Action<object>>() },
		{ DONATION_LIST, new Queue<System.Action<object>>() },
	};
	/// <summary>
	/// The wrapped fail callback removes one queued entry so a failed request does not leave a
	/// callback waiting for a reply that will never arrive.
	/// </summary>
	public void GetDonationPoint(System.Action<object> onData, 
		SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
	{
		pretendHttp[DONATION_POINT].Enqueue(onData);
		var arg = RequestVO.Create<RqDonatePoints>();
		// Dequeues before calling the caller's fc, so the queue is already balanced when fc runs.
		SocketMgr.FailCallbak errorCallback = () => {
			if (0 < pretendHttp[DONATION_POINT].Count)
				pretendHttp[DONATION_POINT].Dequeue();
			if (null != fc)
				fc();
		};
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_PLAYER_DONATE_POINTS, arg.rqData.seqNum, arg, true, sc, errorCallback);
	}

	public void GetDonationRankList(System.Action<object> onData, DonateListType tp,
		SocketMgr.SuccessCallback sc = null, SocketMgr.FailCallbak fc = null)
	{
		pretendHttp[DONATION_LIST].Enqueue(onData);
		SocketMgr.FailCallbak errorCallback = () => {
			if (0 < pretendHttp[DONATION_LIST].Count)
				pretendHttp[DONATION_LIST].Dequeue();
			if (null != fc)
				fc();
		};
		var arg = RequestVO.Create<RqDonateList>();
		arg.type = tp;
		App.SocketMgr.SendProto(common.RequestId.H_GET_ALLIANCE_DONATE_LIST, arg.rqData.seqNum, arg, true, sc, errorCallback);
	}

	/// <summary>
	/// A reply arriving with an empty queue is dropped; a null callback is dequeued but not called.
	/// </summary>
	private void InvokePretendedHttp(string str, object obj)
	{
		var q = pretendHttp[str];
		if (0 < q.Count) {
			var callback = q.Dequeue();
			if (null != callback)
				callback(obj);
		}
	}

	private void OnRpDonatePoint(object obj)
	{
		InvokePretendedHttp(DONATION_POINT, obj);
	}

	private void OnRpDonateList(object obj)
	{
		InvokePretendedHttp(DONATION_LIST, obj);
	}

	/// <summary>
	/// Sends a management request of type upgrade with an empty struct, since AllianceManagement
	/// copies no fields for that type.
	/// </summary>
	public void DoUpgrade(SocketMgr.SuccessCallback sc = null)
	{
		AllianceManagementStruct parm = new AllianceManagementStruct();
		AllianceManagement(AllianceManagementType.MANAGEMENT_UPGRADE, parm, sc);
	}
	
	public bool CanDoUpgradeIgnoreCost()
	{
		if (!HasAlliance())
			return false;

		if (IsUpgrading())
			return false;

		if (IsAlreadyMaxLevel())
			return false;
		
		if (!isPlayerHasPurView(AlliancePurview.upgrade_alliance))
			return false;

		return true;
	}

	/// <summary>
	/// Runs the non-cost checks first. Those already exclude the no-alliance and max-level cases
	/// where GetUpgradeNeedGold returns -1, so the ulong cast below never sees -1.
	/// </summary>
	public bool CanDoUpgrade()
	{
		if (!CanDoUpgradeIgnoreCost())
			return false;

		if (allianceInfo.gold < (ulong) GetUpgradeNeedGold())
			return false;

		return true;
	}

	/// <summary>
	/// -1 signals that no upgrade is possible. Otherwise the fund cost comes from the config row of
	/// the current level.
	/// </summary>
	public int GetUpgradeNeedGold()
	{
		if (!HasAlliance() || IsAlreadyMaxLevel())
			return -1;

		return alliance.GetInstance((int)allianceInfo.level).need_fund;
	}

	public int GetUpgradeNeedSecond()
	{
		if (!HasAlliance() || IsAlreadyMaxLevel())
			return -1;
		
		return alliance.GetInstance((int)allianceInfo.level).need_time;
	}

	/// <summary>
	/// Scans every alliance config row on each call to find the highest alliance_level, then
	/// compares it with the cached level. Requires allianceInfo to be loaded.
	/// </summary>
	public bool IsAlreadyMaxLevel()
	{
		var allList = alliance.Find(obj => true);
		int maxLevel = 0;
		foreach (var i in allList)
			maxLevel = Math.Max(maxLevel, i.alliance_level);
		return allianceInfo.level >= maxLevel;
	}

	/// <summary>
	/// An upgrade counts as running while its finish time upgradeAt is at or after the current
	/// server time.
	/// </summary>
	public bool IsUpgrading()
	{
		if (!HasAlliance())
			return false;
		var servTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
		return allianceInfo.upgradeAt >= servTime;
	}

	/// <summary>
	/// Shows the completion toaster only when the GUI manager exists.
	/// </summary>
	private void OnAllianceUpgradeComplete(object param)
	{
		if (null == App.GUIMgr)
			return;

		App.GUIMgr.ShowTextToaster(DI18n.T("toaster.alliance_upgrade"), -1);
	}
}
