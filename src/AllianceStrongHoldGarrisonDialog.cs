/*
 * Drives a three-tab stronghold dialog: garrisoned teams, troops stored in the pool, and a log of
 * troop changes. Each tab is a ListView fed by delegates installed in Init, and each reuses
 * deactivated rows from its own queue before instantiating a template. Callers push data in
 * through SetData, SetTeamData and SetStrongHoldLogData, then RefreshPage reloads only the tab
 * whose index equals currShowIndex. While team or log data is still null, the refresh calls a
 * request handler instead, so the caller fetches, sets the data and refreshes again.
 * OnToggleChange and SwitchPage keep currShowIndex in step with the toggles in tglArray.
 */
using System;
using System.Collections.Generic;
using proto_structs;
using UnityEngine;

public class AllianceStrongHoldGarrisonDialog : GUIDialog
{
	/// <summary>
	/// These values are cast to and from indexes into tglArray and currShowIndex, so their order (0
	/// garrison, 1 troop, 2 log) must match the toggle array and the index checks in the Refresh
	/// methods.
	/// </summary>
	public enum PageType
	{
		Garrision,
		Troop,
		Log,
	}

	public UILabel title_label;
	public UILabel lbNoTeam;
	public UILabel lbNoArmy;
	public UILabel lbNoLog;
	public ListView garrison_list;
	public ListView armyPoolList;
	public ListView logList;
	public GameObject garrisonItem;
	public GameObject armyPoolItemTemp;
	public GameObject logItemTemplate;

	public GameObject garrisonTeamGroup;
	public GameObject armyPollGroup;
	public GameObject logGroup;

	public UIToggle tglTeam;

	public UIToggle tglArmyPool;
	
	public UIToggle tglLog;

	public float teamListItemHeight = 0f;

	public float logItemHeight = 0f;

	public float armyPoolItemHeight = 0f;

	public UIToggle[] tglArray;

	public UILabel lbArmyPoolInfo;

	public Color numberNotFullColor;

	public Color numberFullColor;

	public Action reqGarrisonDataHandler;

	public Action<TransitionTroopLog> viewTroopInfoHandler;

	public Action reqStrongHoldLogDataHandler;

	public Action<TroopVO> disMissHandler;

	private RpAllianceTerritoryReinforceTeamList team_list = null;

	private AllianceTerritoryStrongHold _stronghold = null;

	/// <summary>
	/// Deactivated garrison rows handed back by the list view, reused before a new copy of
	/// garrisonItem is instantiated.
	/// </summary>
	private Queue<GameObject> teamItemPoll = new Queue<GameObject>();

	private Queue<GameObject> armypoolItemPoll = new Queue<GameObject>();

	private Queue<GameObject> logItemPool = new Queue<GameObject>();

	private List<TransitionTroopLog> strongHoldlogList;

	/// <summary>
	/// Flattened rows for the troop tab, one per troop type and level with a non-zero quantity;
	/// SetData rebuilds it.
	/// </summary>
	private List<TroopVO> armyInfoList = new List<TroopVO>();

	/// <summary>
	/// Index of the tab on screen; -1 until a toggle is chosen or SwitchPage runs, so the first
	/// toggle change always triggers a refresh.
	/// </summary>
	private int currShowIndex = -1;

	/// <summary>
	/// Must run before any refresh, because the list views only know what to show through the
	/// delegates installed here.
	/// </summary>
	public void Init()
	{
		this.InitStaticLabel();
		this.InitLogList();
		this.InitGarrisonTeamList();
		this.InitArmyPoolList();
	}

	private void InitStaticLabel()
	{
		UILabel[] componentsInChildren = this.tglTeam.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].text = DI18n.T("button.alliance_stronghold_army");
		}
		componentsInChildren = this.tglArmyPool.GetComponentsInChildren<UILabel>();
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			componentsInChildren[j].text = DI18n.T("button.alliance_stronghold_troop_pond");
		}
		componentsInChildren = this.tglLog.GetComponentsInChildren<UILabel>();
		for (int k = 0; k < componentsInChildren.Length; k++)
		{
			componentsInChildren[k].text = DI18n.T("button.alliance_stronghold_troop_pond_log");
		}
		this.title_label.text = DI18n.T("dialog.spec_garrison.title");
		this.lbNoArmy.text = DI18n.T("dialog.troop_pond.empty");
		this.lbNoTeam.text = DI18n.T("dialog.alliance_building.no_garrison");
		this.lbNoLog.text = DI18n.T("dialog.troop_pond_log.empty");
	}

	/// <summary>
	/// Rebuilds armyInfoList from scratch and redraws the count label; the troop list itself is
	/// reloaded only by RefreshTroopData while the troop tab is shown.
	/// </summary>
	public void SetData(AllianceTerritoryStrongHold holdData)
	{
		this._stronghold = holdData;
		this.armyInfoList.Clear();
		this.SetArmyInfo();
		this.SetArmyPoolInfoLabel();
	}

	public void SetTeamData(RpAllianceTerritoryReinforceTeamList teamInfo)
	{
		this.team_list = teamInfo;
	}

	/// <summary>
	/// A null response is kept as null, which the log tab reads as not yet loaded so RefreshLogData
	/// requests it again; strongHoldlogList gets an empty list in that case.
	/// </summary>
	public void SetStrongHoldLogData(RpAllianceStrongHoldTransitionTroopLogList troopLog)
	{
		this.logListData = troopLog;
		if (this.logListData == null)
		{
			this.strongHoldlogList = new List<TransitionTroopLog>();
		}
		else
		{
			this.strongHoldlogList = this.logListData.logList;
		}
	}

	private void InitGarrisonTeamList()
	{
		this.garrison_list.getItemHandler = delegate(int index)
		{
			GameObject gameObject = null;
			if (this.teamItemPoll.Count > 0)
			{
				gameObject = this.teamItemPoll.Dequeue();
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.garrisonItem);
			}
			Utils.SetActive(gameObject, true);
			return gameObject;
		};
		this.garrison_list.getItemCountHandler = delegate
		{
			// Zero rows until SetTeamData has supplied a list.
			if (this.team_list == null)
			{
				return 0;
			}
			return this.team_list.list.Count;
		};
		this.garrison_list.getItemHeightHandler = delegate(int index)
		{
			return this.teamListItemHeight;
		};
		this.garrison_list.updateItemDataHandler = delegate(GameObject item, int index)
		{
			AllianceTerritoryReinforceTeam allianceTerritoryReinforceTeam = this.team_list.list[index];
			item.GetComponent<AllianceBuildingGarrisonItem>().UpdateItem(allianceTerritoryReinforceTeam);
		};
		this.garrison_list.returnItemHandler = delegate(GameObject item, int index)
		{
			Utils.SetActive(item, false);
			this.teamItemPoll.Enqueue(item);
		};
	}

	private void InitArmyPoolList()
	{
		this.armyPoolList.getItemHandler = delegate(int index)
		{
			GameObject gameObject = null;
			if (this.armypoolItemPoll.Count > 0)
			{
				gameObject = this.armypoolItemPoll.Dequeue();
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.armyPoolItemTemp);
			}
			Utils.SetActive(gameObject, true);
			return gameObject;
		};
		this.armyPoolList.getItemCountHandler = delegate
		{
			return this.armyInfoList.Count;
		};
		this.armyPoolList.returnItemHandler = delegate(GameObject item, int index)
		{
			item.SetActive(false);
			this.armypoolItemPoll.Enqueue(item);
		};
		this.armyPoolList.getItemHeightHandler = delegate(int index)
		{
			return this.armyPoolItemHeight;
		};
		this.armyPoolList.updateItemDataHandler = delegate(GameObject item, int index)
		{
			TroopArmyPoolItem component = item.GetComponent<TroopArmyPoolItem>();
			// Rows are recycled, so the dismiss callback is reassigned every time a row is bound.
			component.dismissHandler = this.disMissHandler;
			component.SetData(this.armyInfoList[index]);
		};
	}

	private void InitLogList()
	{
		this.logList.getItemCountHandler = delegate
		{
			// A null log response yields zero rows rather than an exception.
			return (this.logListData == null) ? 0 : this.logListData.logList.Count;
		};
		this.logList.getItemHandler = delegate(int index)
		{
			GameObject gameObject = null;
			if (this.logItemPool.Count > 0)
			{
				gameObject = this.logItemPool.Dequeue();
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate<GameObject>(this.logItemTemplate);
			}
			gameObject.SetActive(true);
			return gameObject;
		};
		this.logList.returnItemHandler = delegate(GameObject item, int index)
		{
			item.SetActive(false);
			this.logItemPool.Enqueue(item);
		};
		this.logList.updateItemDataHandler = delegate(GameObject item, int index)
		{
			// Guards against binding after the log data was reset to null.
			if (this.logListData != null)
			{
				TransitionTroopLog data = this.logListData.logList[index];
				AllianceStrongHoldLogItem component = item.GetComponent<AllianceStrongHoldLogItem>();
				component.viewTroopHandler = this.viewTroopInfoHandler;
				component.SetData(data);
			}
		};
		this.logList.getItemHeightHandler = delegate(int index)
		{
			return this.logItemHeight;
		};
	}

	/// <summary>
	/// Takes the first toggle that is on; nothing happens when none is on or when that tab is
	/// already shown, so each switch refreshes a tab once.
	/// </summary>
	public void OnToggleChange()
	{
		int selectedIndex = -1;
		for (int i = 0; i < this.tglArray.Length; i++)
		{
			if (this.tglArray[i].value)
			{
				selectedIndex = i;
				break;
			}
		}
		if (selectedIndex >= 0 && selectedIndex != this.currShowIndex)
		{
			this.currShowIndex = selectedIndex;
			this.RefreshPage((PageType)this.currShowIndex);
		}
	}

	/// <summary>
	/// For infantry, pikeman, cavalry and archer in that order, copies the level list, sorts it by
	/// ascending level and appends a TroopVO for each level with a quantity above zero. Example:
	/// infantry levels 3:5, 1:0, 2:7 sort to 1, 2, 3 and add rows for level 2 (7) then level 3 (5).
	/// The troop name is the enum name lower-cased, e.g. "archer". Rows are appended, which is why
	/// SetData clears the list first.
	/// </summary>
	private void SetArmyInfo()
	{
		if (this._stronghold == null)
		{
			return;
		}
		proto_structs.Unit infantry = this._stronghold.garrison.Infantry;
		Unit pikeman = this._stronghold.garrison.Pikeman;
		Unit cavalry = this._stronghold.garrison.Cavalry;
		Unit archer = this._stronghold.garrison.Archer;
		List<LevelInfo> list = new List<LevelInfo>();
		list.AddRange(infantry.LevelList);
		// Sorting a copy leaves the level list in the stronghold data in its received order.
		list.Sort(new Comparison<LevelInfo>(this.SortLevelListFunc));
		for (int i = 0; i < infantry.LevelList.Count; i++)
		{
			if (list[i].Quantity > 0UL)
			{
				TroopProxy.TroopType type = TroopProxy.TroopType.Infantry;
				TroopVO item = new TroopVO
				{
					troopType = type,
					ownCount = list[i].Quantity,
					troopLevel = (int)list[i].Level,
					troopName = type.ToString().ToLower()
				};
				this.armyInfoList.Add(item);
			}
		}
		list.Clear();
		list.AddRange(pikeman.LevelList);
		list.Sort(new Comparison<LevelInfo>(this.SortLevelListFunc));
		for (int j = 0; j < pikeman.LevelList.Count; j++)
		{
			if (list[j].Quantity > 0UL)
			{
				TroopProxy.TroopType type2 = TroopProxy.TroopType.PikeMan;
				TroopVO item2 = new TroopVO
				{
					troopLevel = (int)list[j].Level,
					troopType = type2,
					troopName = type2.ToString().ToLower(),
					ownCount = list[j].Quantity
				};
				this.armyInfoList.Add(item2);
			}
		}
		list.Clear();
		list.AddRange(cavalry.LevelList);
		list.Sort(new Comparison<LevelInfo>(this.SortLevelListFunc));
		for (int k = 0; k < cavalry.LevelList.Count; k++)
		{
			if (list[k].Quantity > 0UL)
			{
				TroopProxy.TroopType type3 = TroopProxy.TroopType.Cavalry;
				TroopVO item3 = new TroopVO
				{
					troopType = type3,
					troopName = type3.ToString().ToLower(),
					troopLevel = (int)list[k].Level,
					ownCount = list[k].Quantity
				};
				this.armyInfoList.Add(item3);
			}
		}
		list.Clear();
		list.AddRange(archer.LevelList);
		list.Sort(new Comparison<LevelInfo>(this.SortLevelListFunc));
		for (int l = 0; l < archer.LevelList.Count; l++)
		{
			if (list[l].Quantity > 0UL)
			{
				TroopProxy.TroopType type4 = TroopProxy.TroopType.Archer;
				TroopVO item4 = new TroopVO
				{
					troopType = type4,
					troopName = type4.ToString().ToLower(),
					ownCount = list[l].Quantity,
					troopLevel = (int)list[l].Level
				};
				this.armyInfoList.Add(item4);
			}
		}
	}

	/// <summary>
	/// Builds "count/limit" with NGUI color tags. Below the limit the count uses numberNotFullColor
	/// and "/limit" uses numberFullColor; at or above it the whole text uses numberFullColor.
	/// Example: all = 120, limit = 200 gives 120 in the not-full color followed by "/200" in the
	/// full color.
	/// </summary>
	private void SetArmyPoolInfoLabel()
	{
		int strongHoldGarrisonArmLimit = App.ProxyMgr.AllianceTerritoryProxy.GetStrongHoldGarrisonArmLimit();
		int armyCount = 0;
		string label = string.Empty;
		armyCount = (int)this._stronghold.all;
		if (armyCount < strongHoldGarrisonArmLimit)
		{
			label = Utils.Color2NGUIPrefix(this.numberNotFullColor) + armyCount.ToString() + "[-]" + Utils.Color2NGUIPrefix(this.numberFullColor) + "/" + strongHoldGarrisonArmLimit.ToString() + "[-]";
		}
		else
		{
			label = Utils.Color2NGUIPrefix(this.numberFullColor) + armyCount.ToString() + "/" + strongHoldGarrisonArmLimit.ToString() + "[-]";
		}
		this.lbArmyPoolInfo.text = label;
	}

	/// <summary>
	/// Orders LevelInfo by ascending Level; equal levels compare as 0.
	/// </summary>
	private int SortLevelListFunc(LevelInfo l, LevelInfo r)
	{
		if (l.Level > r.Level)
		{
			return 1;
		}
		if (l.Level == r.Level)
		{
			return 0;
		}
		return -1;
	}

	public void RefreshPage(PageType type)
	{
		// Cases match by enum value, so their order here does not matter.
		switch (type)
		{
		case PageType.Garrision:
			this.RefreshGarrisonData();
			break;
		case PageType.Log:
			this.RefreshLogData();
			break;
		case PageType.Troop:
			this.RefreshTroopData();
			break;
		}
	}

	/// <summary>
	/// Sets currShowIndex before moving the toggles, so if their change event reaches
	/// OnToggleChange it finds the tab already current and skips the refresh; the caller refreshes
	/// with RefreshPage.
	/// </summary>
	public void SwitchPage(PageType type)
	{
		this.currShowIndex = (int)type;
		for (int i = 0; i < this.tglArray.Length; i++)
		{
			if (i == this.currShowIndex)
			{
				this.tglArray[i].value = true;
			}
			else
			{
				this.tglArray[i].value = false;
			}
		}
	}

	/// <summary>
	/// Acts only while the garrison tab (index 0) is shown. Without team data it calls
	/// reqGarrisonDataHandler and leaves the list untouched; otherwise it reloads and shows
	/// lbNoTeam when the team list is empty.
	/// </summary>
	public void RefreshGarrisonData()
	{
		if (this.currShowIndex != 0)
		{
			return;
		}
		if (this.team_list == null)
		{
			if (this.reqGarrisonDataHandler != null)
			{
				this.reqGarrisonDataHandler();
			}
		}
		else
		{
			this.garrison_list.ReloadData();
			int teamCount = (this.team_list == null) ? 0 : this.team_list.list.Count;
			Utils.SetActive(this.lbNoTeam.gameObject, teamCount <= 0);
		}
	}

	/// <summary>
	/// Raw log response; null means not yet received and is what makes RefreshLogData call
	/// reqStrongHoldLogDataHandler.
	/// </summary>
	private RpAllianceStrongHoldTransitionTroopLogList logListData;

	/// <summary>
	/// Log tab (index 2) counterpart of RefreshGarrisonData: requests data while logListData is
	/// null, otherwise reloads and shows lbNoLog for an empty log.
	/// </summary>
	public void RefreshLogData()
	{
		if (this.currShowIndex != 2)
		{
			return;
		}
		if (this.logListData == null)
		{
			if (this.reqStrongHoldLogDataHandler != null)
			{
				this.reqStrongHoldLogDataHandler();
			}
		}
		else
		{
			this.logList.ReloadData();
			int logCount = (this.logListData == null) ? 0 : this.logListData.logList.Count;
			Utils.SetActive(this.lbNoLog.gameObject, logCount <= 0);
		}
	}

	/// <summary>
	/// The troop tab (index 1) never requests data because armyInfoList comes from SetData; an
	/// empty list shows lbNoArmy.
	/// </summary>
	public void RefreshTroopData()
	{
		if (this.currShowIndex != 1)
		{
			return;
		}
		this.armyPoolList.ReloadData();
		Utils.SetActive(this.lbNoArmy.gameObject, this.armyInfoList.Count <= 0);
	}
}
