/*
 * Drives a ranking screen with a Player tab and an Alliance tab, each holding several sub-rankings
 * whose PlayerFilterType value indexes parallel arrays of list views and list roots. Init writes
 * the fixed texts and connects every list view to the shared rank lists held by RankListProxy.
 * Choosing a tab rebuilds the sub-filter buttons and then picks a sub-filter. Choosing a
 * sub-filter shows its list root and requests data through OnSelectCampFilter, using whichever
 * camp filter is current. UpdateList, called once data has arrived, reloads the active list and
 * fills the row with the player's own rank or their alliance's rank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using proto_structs;

public class RankListView : GUIView
{
	/// <summary>
	/// Holds the sub-filter buttons. UpdateFilterItem destroys them and rebuilds them each time the
	/// tab changes.
	/// </summary>
	public UIScrollView scrFilterList;
	/// <summary>
	/// Indexed by the PlayerFilterType value (Power 0 through Feats 6), so this array and
	/// listRootList each need an entry for all seven non-NONE values.
	/// </summary>
	public ListView[] listRankList;
	public GameObject[] listRootList;
	public UIToggle tglPlayer;
	public UIToggle tglAlliance;
	public UILabel lblToggleTextPlayerUncheck;
	public UILabel lblToggleTextPlayerCheck;
	public UILabel lblToggleTextAllianceUncheck;
	public UILabel lblToggleTextAllianceCheck;

	/// <summary>
	/// Row showing the player's own rank. Only the three player rankings use it.
	/// </summary>
	public GameObject myRankRoot1;
	public UILabel lblMyRank1;
	public UILabel lblMyPlayer1;
	public UILabel lblMyCamp1;
	public UILabel lblMyAlliance1;
	public UILabel lblMyInfo1;
	public UISprite sprMyCamp1;
	public GameObject myBannerRoot1;
	/// <summary>
	/// Created once by initBanner under myBannerRoot1 and refilled from the player's alliance flag
	/// in UpdateList.
	/// </summary>
	private AllianceBanner objMyBanner1;

	/// <summary>
	/// Row showing the rank of the player's alliance. Only the four alliance rankings use it.
	/// </summary>
	public GameObject allianceRankRoot1;
	public UILabel lblAllianceRank1;
	public UILabel lblAllianceName1;
	public UILabel lblAllianceCamp1;
	public UILabel lblAllianceInfo1;
	public UISprite sprAllianceCamp1;
	public GameObject allianceBannerRoot1;
	private AllianceBanner objAllianceBanner1;

	/// <summary>
	/// Column headers for the seven list layouts, in the order Init fills them: 1 team power, 2
	/// level, 3 to 6 the alliance rankings, 7 honor.
	/// </summary>
	public UILabel lblList1Rank;
	public UILabel lblList1Player;
	public UILabel lblList1Camp;
	public UILabel lblList1Alliance;
	public UILabel lblList1Info;
	public UILabel lblList2Rank;
	public UILabel lblList2Player;
	public UILabel lblList2Camp;
	public UILabel lblList2Alliance;
	public UILabel lblList2Info;
	public UILabel lblList3Rank;
	public UILabel lblList3Alliance;
	public UILabel lblList3Camp;
	public UILabel lblList3Info;
	public UILabel lblList4Rank;
	public UILabel lblList4Alliance;
	public UILabel lblList4Camp;
	public UILabel lblList4Info;
	public UILabel lblList5Rank;
	public UILabel lblList5Alliance;
	public UILabel lblList5Camp;
	public UILabel lblList5Info;
	public UILabel lblList6Rank;
	public UILabel lblList6Alliance;
	public UILabel lblList6Camp;
	public UILabel lblList6Info;
	public UILabel lblList7Rank;
	public UILabel lblList7Player;
	public UILabel lblList7Camp;
	public UILabel lblList7Alliance;
	public UILabel lblList7Info;

	/// <summary>
	/// Toggle 0 stands for all camps. Toggle i stands for camp i-1, which matches the labels Init
	/// gives them.
	/// </summary>
	public UIToggle[] tglCampFilter;

	public GameObject filterItemTemplate;
	public GameObject allianceItemTemplate;
	public GameObject itemTemplate;
	public GameObject allianceBannerTemplate;

	public enum FilterTitleType
	{
		Player = 0,
		Alliance = 1,
	}

	public enum PlayerFilterType
	{

		NONE = -1,
		Power = 0,
		Level = 1,
		AlliancePower = 2,
		AlliancePlaced = 3,
		TerritoryArea = 4,
		TerritoryScore = 5,
		Feats = 6,
	}

	/// <summary>
	/// Sub-filter requested through SelectTitleType. The next OnSelectTitle applies it once and
	/// then resets it to NONE.
	/// </summary>
	private PlayerFilterType curTargetFilterType = PlayerFilterType.NONE;
	/// <summary>
	/// Sub-filter currently shown. UpdateList uses it as an index into listRankList, so it must not
	/// be NONE when UpdateList runs.
	/// </summary>
	public PlayerFilterType curfilterType;
	public FilterTitleType curTitleType;
	/// <summary>
	/// -1 means all camps. A value of 0 or more is a camp number, sent to the proxy as a string.
	/// </summary>
	public int curCampFilter = -1;
	/// <summary>
	/// Shared by both tab toggles. The callback must therefore check itself which toggle is on.
	/// </summary>
	Action hdlOnToggleChg;
	/// <summary>
	/// The buttons built by UpdateFilterItem, kept so OnSelectSubFilter can highlight the chosen
	/// one.
	/// </summary>
	private List<RankFilterItem> filterItemList = new List<RankFilterItem>();

	/// <summary>
	/// Must run before any tab or filter selection. It stores the tab callback, creates both
	/// banners, writes all header and toggle texts and installs the item handlers on every list
	/// view.
	/// </summary>
	public void Init(System.Action hdlOnTitleTglChg)
	{
		this.hdlOnToggleChg = hdlOnTitleTglChg;
		EventDelegate.Add(this.tglPlayer.onChange, delegate() {

			this.hdlOnToggleChg();

		});
		EventDelegate.Add(this.tglAlliance.onChange, delegate () {

			this.hdlOnToggleChg();

		});
		// Clicking the name in the own-rank row opens that player's info dialog.
		UIEventListener.Get(lblMyPlayer1.gameObject).onClick = OnSelfNameClicked;
		initBanner();
		lblList1Rank.text = DI18n.T("common.order");
		lblList1Player.text = DI18n.T("common.player_name");
		lblList1Camp.text = DI18n.T("common.camp");
		lblList1Alliance.text = DI18n.T("common.alliance");
		lblList1Info.text = DI18n.T("common.team_power");

		// 玩家等级排行
		lblList2Rank.text = DI18n.T("common.order");
		lblList2Player.text = DI18n.T("common.player_name");
		lblList2Camp.text = DI18n.T("common.camp");
		lblList2Alliance.text = DI18n.T("common.alliance");
		lblList2Info.text = DI18n.T("common.level");

		// 联盟实力排行
		lblList3Rank.text = DI18n.T("common.order");
		lblList3Alliance.text = DI18n.T("common.alliance");
		lblList3Camp.text = DI18n.T("common.camp");
		lblList3Info.text = DI18n.T("alliance.power");

		// 联盟旗帜数排行
		lblList4Rank.text = DI18n.T("common.order");
		lblList4Alliance.text = DI18n.T("common.alliance");
		lblList4Camp.text = DI18n.T("common.camp");
		lblList4Info.text = DI18n.T("alliance.flag_count");

		// 联盟领地面积排行
		lblList5Rank.text = DI18n.T("common.order");
		lblList5Alliance.text = DI18n.T("common.alliance");
		lblList5Camp.text = DI18n.T("common.camp");
		lblList5Info.text = DI18n.T("dialog.territory_area");

		// 联盟领地积分排行
		lblList6Rank.text = DI18n.T("common.order");
		lblList6Alliance.text = DI18n.T("common.alliance");
		lblList6Camp.text = DI18n.T("common.camp");
		lblList6Info.text = DI18n.T("dialog.territory_score");

		// 玩家荣誉排行
		lblList7Rank.text = DI18n.T("common.order");
		lblList7Player.text = DI18n.T("common.player_name");
		lblList7Camp.text = DI18n.T("common.camp");
		lblList7Alliance.text = DI18n.T("common.alliance");
		lblList7Info.text = DI18n.T("common.honor");
		lblToggleTextPlayerCheck.text = DI18n.T("common.player");
		lblToggleTextPlayerUncheck.text = DI18n.T("common.player");
		lblToggleTextAllianceCheck.text = DI18n.T("common.alliance");
		lblToggleTextAllianceUncheck.text = DI18n.T("common.alliance");
		// Labels each camp toggle: index 0 gets "all", and index i gets CampText[i-1], so toggle 2
		// shows CampText[1]. Each toggle needs sprcheck and spruncheck children, and each of those
		// needs a Label child.
		int ojbIndex = 0;
		foreach (UIToggle uiToggle in tglCampFilter)
		{
			GameObject check = Utils.FindChild(uiToggle.gameObject, "sprcheck");
			GameObject labelCheck = Utils.FindChild(check, "Label");
			GameObject unCheck = Utils.FindChild(uiToggle.gameObject, "spruncheck");
			GameObject labelUnCheck = Utils.FindChild(unCheck, "Label");
			UILabel labCheck = labelCheck.GetComponent<UILabel>();
			UILabel labUnCheck = labelUnCheck.GetComponent<UILabel>();
			if (ojbIndex != 0)
			{
				labCheck.text = DI18n.T(RankListProxy.CampText[ojbIndex - 1]);
				labUnCheck.text = DI18n.T(RankListProxy.CampText[ojbIndex - 1]);
			}
			else
			{
				labCheck.text = DI18n.T("common.all");
				labUnCheck.text = DI18n.T("common.all");
			}
			ojbIndex++;
		}
		// Each call first clears the proxy's shared list. The three player lists share
		// PlayerRankList and mPlayerItemPool; the four alliance lists share AllianceRankList and
		// mAllianceItemPool.
		InitPlayerList(PlayerFilterType.Power);
		InitPlayerList(PlayerFilterType.Level);
		InitPlayerList(PlayerFilterType.Feats);
		InitAllianceList(PlayerFilterType.AlliancePower);
		InitAllianceList(PlayerFilterType.AlliancePlaced);
		InitAllianceList(PlayerFilterType.TerritoryArea);
		InitAllianceList(PlayerFilterType.TerritoryScore);
		// Starts with all camps selected, so the first request sends "all".
		curCampFilter = -1;
	}

	/// <summary>
	/// 选择大类页签（Player/Alliance）
	/// </summary>
	/// <param name="titleType">Title type.</param>
	/// <param name="detailFilterType">Detail filter type.</param>
	public void SelectTitleType(FilterTitleType titleType, PlayerFilterType detailFilterType)
	{
		// Stored so that OnSelectTitle, reached through the tab callback, opens this sub-filter
		// instead of the tab's default.
		curTargetFilterType = detailFilterType;
		if (titleType == FilterTitleType.Player)
		{
			// If the toggle is already on, setting it again would not raise its change event, so
			// the callback is called directly. Otherwise, switching the toggle on raises the event
			// that leads to the callback.
			if (tglPlayer.value)
			{
				hdlOnToggleChg();
			}
			else
			{
				tglPlayer.value = true;
			}
		}
		else if (titleType == FilterTitleType.Alliance)
		{
			if (tglAlliance.value)
			{
				hdlOnToggleChg();
			}
			else
			{
				tglAlliance.value = true;
			}
		}
	}
	/// <summary>
	/// Rebuilds the sub-filter buttons for curTitleType, stacking them downward. Each button's
	/// anchor is placed at offsetY, which then drops by that button's height. With 60-unit buttons
	/// they sit at 0, -60 and -120.
	/// </summary>
	public void UpdateFilterItem()
	{
		Utils.DestroyAllChildren(scrFilterList.gameObject);
		float offsetY = 0f;
		filterItemList.Clear();
		if ((int)curTitleType == (int)FilterTitleType.Player)
		{
			GameObject itemPower = GameObject.Instantiate(filterItemTemplate);
			RankFilterItem rankFilterPower = itemPower.GetComponent<RankFilterItem>();
			rankFilterPower.SetData(DI18n.T("common.team_power"), PlayerFilterType.Power, this);
			GUIAnchor GuiAnchorPower = itemPower.GetComponent<GUIAnchor>();
			GuiAnchorPower.Position = new Vector2(0f, offsetY);
			offsetY -= GuiAnchorPower.Height;
			Utils.AddChildAndReset(scrFilterList.gameObject, rankFilterPower.gameObject);
			filterItemList.Add(rankFilterPower);

			GameObject itemLevel = GameObject.Instantiate(filterItemTemplate);
			RankFilterItem rankFilterLevel = itemLevel.GetComponent<RankFilterItem>();
			rankFilterLevel.SetData(DI18n.T("common.level"), PlayerFilterType.Level, this);
			GUIAnchor GuiAnchorLevel = itemLevel.GetComponent<GUIAnchor>();
			GuiAnchorLevel.Position = new Vector2(0f, offsetY);
			offsetY -= GuiAnchorLevel.Height;
			Utils.AddChildAndReset(scrFilterList.gameObject, rankFilterLevel.gameObject);
			filterItemList.Add(rankFilterLevel);

			GameObject itemFeat = GameObject.Instantiate(filterItemTemplate);
			RankFilterItem rankFilterFeat = itemFeat.GetComponent<RankFilterItem>();
			rankFilterFeat.SetData(DI18n.T("common.honor"), PlayerFilterType.Feats, this);
			GUIAnchor GuiAnchorFeat = itemFeat.GetComponent<GUIAnchor>();
			GuiAnchorFeat.Position = new Vector2(0f, offsetY);
			offsetY -= GuiAnchorFeat.Height;
			Utils.AddChildAndReset(scrFilterList.gameObject, rankFilterFeat.gameObject);
			filterItemList.Add(rankFilterFeat);
		}
		else if (curTitleType == FilterTitleType.Alliance)
		{
			GameObject itemAlliancePower = GameObject.Instantiate(filterItemTemplate);
			RankFilterItem rankFilterAlliancePower = itemAlliancePower.GetComponent<RankFilterItem>();
			rankFilterAlliancePower.SetData(DI18n.T("alliance.power"), PlayerFilterType.AlliancePower, this);
			GUIAnchor GuiAnchorAlliancePower = itemAlliancePower.GetComponent<GUIAnchor>();
			GuiAnchorAlliancePower.Position = new Vector2(0f, offsetY);
			offsetY -= GuiAnchorAlliancePower.Height;
			Utils.AddChildAndReset(scrFilterList.gameObject, rankFilterAlliancePower.gameObject);
			filterItemList.Add(rankFilterAlliancePower);

			GameObject itemManageCount = GameObject.Instantiate(filterItemTemplate);
			RankFilterItem rankFilterManageCount = itemManageCount.GetComponent<RankFilterItem>();
			rankFilterManageCount.SetData(DI18n.T("alliance.flag_count"), PlayerFilterType.AlliancePlaced, this);
			GUIAnchor GuiAnchorManageCount = itemManageCount.GetComponent<GUIAnchor>();
			GuiAnchorManageCount.Position = new Vector2(0f, offsetY);
			offsetY -= GuiAnchorManageCount.Height;
			Utils.AddChildAndReset(scrFilterList.gameObject, rankFilterManageCount.gameObject);
			filterItemList.Add(rankFilterManageCount);

			GameObject itemTerrirotyArea = GameObject.Instantiate(filterItemTemplate);
			RankFilterItem rankFilterTerrirotyArea = itemTerrirotyArea.GetComponent<RankFilterItem>();
			rankFilterTerrirotyArea.SetData(DI18n.T("dialog.territory_area"), PlayerFilterType.TerritoryArea, this);
			GUIAnchor GuiAnchorTerrirotyArea = itemTerrirotyArea.GetComponent<GUIAnchor>();
			GuiAnchorTerrirotyArea.Position = new Vector2(0f, offsetY);
			offsetY -= GuiAnchorTerrirotyArea.Height;
			Utils.AddChildAndReset(scrFilterList.gameObject, rankFilterTerrirotyArea.gameObject);
			filterItemList.Add(rankFilterTerrirotyArea);

			GameObject itemTerrirotyScore = GameObject.Instantiate(filterItemTemplate);
			RankFilterItem rankFilterTerrirotyScore = itemTerrirotyScore.GetComponent<RankFilterItem>();
			rankFilterTerrirotyScore.SetData(DI18n.T("dialog.territory_score"), PlayerFilterType.TerritoryScore, this);
			GUIAnchor GuiAnchorTerrirotyScore = itemTerrirotyScore.GetComponent<GUIAnchor>();
			GuiAnchorTerrirotyScore.Position = new Vector2(0f, offsetY);
			offsetY -= GuiAnchorTerrirotyScore.Height;
			Utils.AddChildAndReset(scrFilterList.gameObject, rankFilterTerrirotyScore.gameObject);
			filterItemList.Add(rankFilterTerrirotyScore);
		}
		// Scrolls back to the top after the rebuild, so the new buttons are not left at the old
		// scroll offset.
		scrFilterList.ResetPosition();
	}
	/// <summary>
	/// Makes filterType the current tab, rebuilds its buttons and selects a sub-filter. That
	/// selection in turn sends a data request.
	/// </summary>
	public void OnSelectTitle(FilterTitleType filterType)
	{
		curTitleType = filterType;
		UpdateFilterItem();
		// 特指跳转排行榜类型处理
		if (curTargetFilterType != PlayerFilterType.NONE)
		{
			// A sub-filter stored by SelectTitleType takes priority and is used only once. A later
			// plain tab switch falls back to Power or AlliancePower.
			OnSelectSubFilter(curTargetFilterType);
			curTargetFilterType = PlayerFilterType.NONE;
			return;
		}
		switch (filterType)
		{
			case FilterTitleType.Player:
				OnSelectSubFilter(PlayerFilterType.Power);
				break;
			case FilterTitleType.Alliance:
				OnSelectSubFilter(PlayerFilterType.AlliancePower);
				break;
		}
	}

	/// <summary>
	/// Hides both own-rank rows until UpdateList refills them. It then highlights the matching
	/// button and shows only the list root whose index equals the filter. NONE (-1) is skipped by
	/// the index check. Finally it requests fresh data with the camp filter already chosen.
	/// </summary>
	public void OnSelectSubFilter(PlayerFilterType filter)
	{
		Utils.SetActive(myRankRoot1, false);
		Utils.SetActive(allianceRankRoot1, false);
		curfilterType = filter;
		foreach (RankFilterItem item in filterItemList)
		{
			item.Select(filter == item.filterType);
		}
		foreach (PlayerFilterType type in Enum.GetValues(typeof(PlayerFilterType)))
		{
			int mIndex = (int)type;
			if (mIndex >= 0)
			{
				listRootList[mIndex].gameObject.SetActive(filter == type);
			}
		}
		OnSelectCampFilter(curCampFilter);
	}

	/// <summary>
	/// Stores the camp filter and asks the proxy for the list, passing the lowercased enum names.
	/// For example, Alliance, TerritoryArea and camp 2 give ("alliance", "territoryarea", "2"), and
	/// -1 sends "all" as the camp. No request is sent while curfilterType is NONE.
	/// </summary>
	public void OnSelectCampFilter(int campFilter)
	{
		curCampFilter = campFilter;
		if (curfilterType != PlayerFilterType.NONE)
		{
			string campFilterStr = "all";
			if (curCampFilter >= 0)
			{
				campFilterStr = curCampFilter.ToString();
			}
			App.ProxyMgr.RankListProxy.GetRankList(curTitleType.ToString().ToLower(), curfilterType.ToString().ToLower(), campFilterStr);
		}
	}
	/// <summary>
	/// Reloads only the active list view from the proxy's shared list, then fills the matching
	/// own-rank row. Player rankings use MyRank. Alliance rankings use MyAllianceRankInfo and also
	/// require the player to be in an alliance.
	/// </summary>
	public void UpdateList()
	{
		listRankList[(int)curfilterType].ReloadData();
		listRankList[(int)curfilterType].ResetPosition();
		if (curfilterType == PlayerFilterType.Power)
		{
			RpPlayerRankInfo item = App.ProxyMgr.RankListProxy.MyRank;
			if (item != null)
			{
				Utils.SetActive(myRankRoot1, true);
				// An unranked player (rank 0 or below) is shown as "--".
				lblMyRank1.text = FormatMyRank(item.rank);
				lblMyPlayer1.text = item.name;
				lblMyInfo1.text = item.info.ToString();
				lblMyAlliance1.text = App.ProxyMgr.RankListProxy.GetAllianceText(item.allianceTag, item.allianceName);
				lblMyCamp1.text = DI18n.T(RankListProxy.CampText[item.camp]);
				objMyBanner1.SetFlagStr(item.allianceFlag);
				sprMyCamp1.spriteName = RankListProxy.CampIcon[item.camp];
				// Final visibility of the row: shown under "all", or when the filter equals the
				// player's camp. With filter 1 and camp 2 the row is filled but stays hidden.
				Utils.SetActive(myRankRoot1, curCampFilter == -1 || curCampFilter == (int)item.camp);
			}
			else
			{
				Utils.SetActive(myRankRoot1, false);
			}
		}
		else if (curfilterType == PlayerFilterType.Level)
		{
			RpPlayerRankInfo item = App.ProxyMgr.RankListProxy.MyRank;
			if (item != null)
			{
				Utils.SetActive(myRankRoot1, true);
				lblMyRank1.text = FormatMyRank(item.rank);
				lblMyPlayer1.text = item.name;
				lblMyInfo1.text = item.info.ToString();
				lblMyAlliance1.text = App.ProxyMgr.RankListProxy.GetAllianceText(item.allianceTag, item.allianceName);
				lblMyCamp1.text = DI18n.T(RankListProxy.CampText[item.camp]);
				objMyBanner1.SetFlagStr(item.allianceFlag);
				sprMyCamp1.spriteName = RankListProxy.CampIcon[item.camp];
				Utils.SetActive(myRankRoot1, curCampFilter == -1 || curCampFilter == (int)item.camp);
			}
			else
			{
				Utils.SetActive(myRankRoot1, false);
			}
		}
		else if (curfilterType == PlayerFilterType.Feats)
		{
			RpPlayerRankInfo item = App.ProxyMgr.RankListProxy.MyRank;
			if (item != null)
			{
				Utils.SetActive(myRankRoot1, true);
				lblMyRank1.text = FormatMyRank(item.rank);
				lblMyPlayer1.text = item.name;
				lblMyInfo1.text = item.info.ToString();
				lblMyAlliance1.text = App.ProxyMgr.RankListProxy.GetAllianceText(item.allianceTag, item.allianceName);
				lblMyCamp1.text = DI18n.T(RankListProxy.CampText[item.camp]);
				objMyBanner1.SetFlagStr(item.allianceFlag);
				sprMyCamp1.spriteName = RankListProxy.CampIcon[item.camp];
				Utils.SetActive(myRankRoot1, curCampFilter == -1 || curCampFilter == (int)item.camp);
			}
			else
			{
				Utils.SetActive(myRankRoot1, false);
			}
		}
		else if (curfilterType == PlayerFilterType.AlliancePower)
		{
			AllianceRankInfo item = App.ProxyMgr.RankListProxy.MyAllianceRankInfo;
			// The alliance row needs both a rank record and current alliance membership. Its camp
			// check uses the player's campType, not the camp in the record.
			if (item != null && App.ProxyMgr.AllianceProxy.HasAlliance())
			{
				// 联盟仅显示己方阵营
				if (curCampFilter == -1 || curCampFilter == (int)App.ProxyMgr.PlayerProxy.player.campType)
				{
					Utils.SetActive(allianceRankRoot1, true);
					// Unlike the player row, the alliance rank is printed as is, without
					// FormatMyRank.
					lblAllianceRank1.text = item.rank.ToString();
					lblAllianceInfo1.text = item.info.ToString();
					lblAllianceName1.text = App.ProxyMgr.RankListProxy.GetAllianceText(item.tag, item.name);
					lblAllianceCamp1.text = DI18n.T(RankListProxy.CampText[item.camp]);
					sprAllianceCamp1.spriteName = RankListProxy.CampIcon[item.camp];
					objAllianceBanner1.SetFlagStr(item.flag);
				}
				else
				{
					Utils.SetActive(allianceRankRoot1, false);
				}
			}
			else
			{
				Utils.SetActive(allianceRankRoot1, false);
			}
		}
		else if (curfilterType == PlayerFilterType.AlliancePlaced)
		{
			AllianceRankInfo item = App.ProxyMgr.RankListProxy.MyAllianceRankInfo;
			if (item != null && App.ProxyMgr.AllianceProxy.HasAlliance())
			{
				// 联盟仅显示己方阵营
				if (curCampFilter == -1 || curCampFilter == (int)App.ProxyMgr.PlayerProxy.player.campType)
				{
					Utils.SetActive(allianceRankRoot1, true);
					lblAllianceRank1.text = item.rank.ToString();
					lblAllianceInfo1.text = item.info.ToString();
					lblAllianceName1.text = App.ProxyMgr.RankListProxy.GetAllianceText(item.tag, item.name);
					lblAllianceCamp1.text = DI18n.T(RankListProxy.CampText[item.camp]);
					sprAllianceCamp1.spriteName = RankListProxy.CampIcon[item.camp];
					objAllianceBanner1.SetFlagStr(item.flag);
				}
				else
				{
					Utils.SetActive(allianceRankRoot1, false);
				}
			}
			else
			{
				Utils.SetActive(allianceRankRoot1, false);
			}
		}
		else if (curfilterType == PlayerFilterType.TerritoryArea)
		{
			AllianceRankInfo item = App.ProxyMgr.RankListProxy.MyAllianceRankInfo;
			if (item != null && App.ProxyMgr.AllianceProxy.HasAlliance())
			{
				// 联盟仅显示己方阵营
				if (curCampFilter == -1 || curCampFilter == (int)App.ProxyMgr.PlayerProxy.player.campType)
				{
					Utils.SetActive(allianceRankRoot1, true);
					lblAllianceRank1.text = item.rank.ToString();
					lblAllianceInfo1.text = item.info.ToString();
					lblAllianceName1.text = App.ProxyMgr.RankListProxy.GetAllianceText(item.tag, item.name);
					lblAllianceCamp1.text = DI18n.T(RankListProxy.CampText[item.camp]);
					sprAllianceCamp1.spriteName = RankListProxy.CampIcon[item.camp];
					objAllianceBanner1.SetFlagStr(item.flag);
				}
				else
				{
					Utils.SetActive(allianceRankRoot1, false);
				}
			}
			else
			{
				Utils.SetActive(allianceRankRoot1, false);
			}
		}
		else if (curfilterType == PlayerFilterType.TerritoryScore)
		{
			AllianceRankInfo item = App.ProxyMgr.RankListProxy.MyAllianceRankInfo;
			if (item != null && App.ProxyMgr.AllianceProxy.HasAlliance())
			{
				// 联盟仅显示己方阵营
				if (curCampFilter == -1 || curCampFilter == (int)App.ProxyMgr.PlayerProxy.player.campType)
				{
					Utils.SetActive(allianceRankRoot1, true);
					lblAllianceRank1.text = item.rank.ToString();
					lblAllianceInfo1.text = item.info.ToString();
					lblAllianceName1.text = App.ProxyMgr.RankListProxy.GetAllianceText(item.tag, item.name);
					lblAllianceCamp1.text = DI18n.T(RankListProxy.CampText[item.camp]);
					sprAllianceCamp1.spriteName = RankListProxy.CampIcon[item.camp];
					objAllianceBanner1.SetFlagStr(item.flag);
				}
				else
				{
					Utils.SetActive(allianceRankRoot1, false);
				}
			}
			else
			{
				Utils.SetActive(allianceRankRoot1, false);
			}
		}
	}

	/// <summary>
	/// Hidden alliance rows returned by any of the four alliance list views. They are reused before
	/// new ones are instantiated.
	/// </summary>
	Queue<GameObject> mAllianceItemPool = new Queue<GameObject>();
	/// <summary>
	/// Clears the shared alliance list, then wires the list view for filterType. Rows come from the
	/// pool or are new instances. Returned rows are hidden and queued. Count and row data are read
	/// from AllianceRankList at call time, and every row is 66 units tall.
	/// </summary>
	public void InitAllianceList(PlayerFilterType filterType)
	{
		App.ProxyMgr.RankListProxy.AllianceRankList.rankList.Clear();
		ListView mListView = listRankList[(int)filterType];
		// Unity's object test, so a list view slot that is unassigned or destroyed is skipped.
		if (mListView)
		{
			mListView.getItemHandler = delegate (int index)
			{
				GameObject item = null;
				if (mAllianceItemPool.Count > 0)
				{
					item = mAllianceItemPool.Dequeue();
				}
				else
				{
					// A banner is set up only when a row is first created. Pooled rows keep
					// theirs.
					item = GameObject.Instantiate(allianceItemTemplate);
					RankAllianceInfoItem tmpScript = item.GetComponent<RankAllianceInfoItem>();
					tmpScript.InitBanner();
				}
				item.SetActive(true);
				return item;
			};
			mListView.returnItemHandler = delegate (GameObject item, int index)
			{
				item.SetActive(false);
				mAllianceItemPool.Enqueue(item);
			};
			mListView.getItemCountHandler = delegate ()
			{
				return App.ProxyMgr.RankListProxy.AllianceRankList.rankList.Count;
			};
			mListView.getItemHeightHandler = delegate (int index)
			{
				return 66f;
			};
			mListView.updateItemDataHandler = delegate (GameObject item, int index)
			{
				RankAllianceInfoItem tmpScript = item.GetComponent<RankAllianceInfoItem>();
				// Assumes index is below the count the list view just read from the same list.
				tmpScript.SetData(App.ProxyMgr.RankListProxy.AllianceRankList.rankList[index]);
			};
			mListView.ReloadData();
		}
	}

	/// <summary>
	/// Creates each banner only while its field is still null, so repeated calls add no duplicates.
	/// </summary>
	public void initBanner()
	{
		if (objMyBanner1 == null)
		{
			var bannerItem = GameObject.Instantiate(allianceBannerTemplate);
			objMyBanner1 = bannerItem.GetComponent<AllianceBanner>();
			Utils.AddChildAndReset(myBannerRoot1, bannerItem);
		}
		if (objAllianceBanner1 == null)
		{
			var bannerItem = GameObject.Instantiate(allianceBannerTemplate);
			objAllianceBanner1 = bannerItem.GetComponent<AllianceBanner>();
			Utils.AddChildAndReset(allianceBannerRoot1, bannerItem);
		}
	}

	/// <summary>
	/// Hidden player rows returned by any of the three player list views, reused ahead of new
	/// instances.
	/// </summary>
	Queue<GameObject> mPlayerItemPool = new Queue<GameObject>();
	/// <summary>
	/// Same wiring as InitAllianceList, but for PlayerRankList and RankInfoItem rows. A new row
	/// gets the name-click callback and its listeners once, so pooled rows are never subscribed
	/// twice.
	/// </summary>
	public void InitPlayerList(PlayerFilterType filterType)
	{
		App.ProxyMgr.RankListProxy.PlayerRankList.rankList.Clear();
		ListView mListView = listRankList[(int)filterType];
		if (mListView)
		{
			mListView.getItemHandler = delegate (int index)
			{
				GameObject item = null;
				if (mPlayerItemPool.Count > 0)
				{
					item = mPlayerItemPool.Dequeue();
				}
				else
				{
					item = GameObject.Instantiate(itemTemplate);
					RankInfoItem tmpScript = item.GetComponent<RankInfoItem>();
					tmpScript.hdlOnPlayerNameClicked = OnPlayerNameClicked;
					tmpScript.AddListener();
				}
				item.SetActive(true);
				return item;
			};
			mListView.returnItemHandler = delegate (GameObject item, int index)
			{
				item.SetActive(false);
				mPlayerItemPool.Enqueue(item);
			};
			mListView.getItemCountHandler = delegate ()
			{
				return App.ProxyMgr.RankListProxy.PlayerRankList.rankList.Count;
			};
			mListView.getItemHeightHandler = delegate (int index)
			{
				return 66f;
			};
			mListView.updateItemDataHandler = delegate (GameObject item, int index)
			{
				RankInfoItem tmpScript = item.GetComponent<RankInfoItem>();
				tmpScript.SetData(App.ProxyMgr.RankListProxy.PlayerRankList.rankList[index]);
			};
			mListView.ReloadData();
		}
	}

	/// <summary>
	/// Turns a rank into display text: 0 or below gives "--" and 12 gives "12".
	/// </summary>
	private string FormatMyRank(int rank)
	{
		if (rank <= 0)
		{
			return "--";
		}
		else
		{
			return rank.ToString();
		}
	}

	/// <summary>
	/// Opens the self-info dialog when the clicked id is the current player's and the general info
	/// dialog otherwise. The id is passed in both cases.
	/// </summary>
	private void OnPlayerNameClicked(string playerId)
	{
		GUIDialogId guiId;
		if (App.ProxyMgr.PlayerProxy.player.id == playerId)
		{
			guiId = GUIDialogId.PlayerInfoSelf;
		}
		else
		{
			guiId = GUIDialogId.PlayerInfo;
		}
		App.GUIMgr.OpenDialog(guiId, playerId);
	}

	/// <summary>
	/// Opens the general PlayerInfo dialog with the current player's id.
	/// </summary>
	private void OnSelfNameClicked(GameObject obj)
	{
		App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, App.ProxyMgr.PlayerProxy.playerId);
	}
}
