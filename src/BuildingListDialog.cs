/*
 * Shows a scrollable list of the player's buildings, with tabs for the main city and the outer
 * city. Init fetches the proxies, wires the tab clicks and the four GridView handlers that pool
 * and fill BuildingListItem rows, and starts a half-second update coroutine. SetData then decides
 * whether the grid, the create button or the locked label is visible, and calls RefreshData to
 * rebuild and sort the list for the current tab. isMainCity is the switch that the count, fill and
 * refresh paths all read, so it must be set before SetData or RefreshData runs. Dispose stops the
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class BuildingListDialog : GUIDialog
{
    public Action<bool> CallbackSwitchCity;
    /// <summary>
    /// These four callbacks are copied onto a row only when that row is first instantiated. They
    /// must be assigned before the grid first asks for items, because later reassignment does not
    /// reach rows that already exist.
    /// </summary>
    public UIEventListener.VoidDelegate CallbackJump;
    public UIEventListener.VoidDelegate CallbackBuild;
    public UIEventListener.VoidDelegate CallbackAccelerate;
    public UIEventListener.VoidDelegate CallbackFreeSpeedUp;
    /// <summary>
    /// OnCreateOuterCity calls this directly, so it must be assigned before the create button can
    /// be clicked.
    /// </summary>
    public UIEventListener.VoidDelegate CallbackCreateOuterCity;

    public UILabel lableTitle;
    public UIToggle toggleMainCity;
    public UIToggle toggleOuterCity;
    public UIButton buttonCreateOuterCity;
    public UILabel labelOuterCityLocked;
    /// <summary>
    /// Hidden in Init and used only as the clone source for new rows.
    /// </summary>
    public BuildingListItem itemTemplate;
    public GridView gridView;

    private int outerCityCount;
    private CityProxy cityProxy;
    private JobProxy jobProxy;
    private RequirementProxy requireProxy;
    private OuterCityProxy outerCityProxy;
    private bool isMainCity = true;
    /// <summary>
    /// Rows handed back by the grid wait here, inactive, until the grid asks for a row again.
    /// </summary>
    private Queue<BuildingListItem> mItemPool = new Queue<BuildingListItem>();
    /// <summary>
    /// Holds every row ever instantiated, whether pooled or visible; SlowUpdate walks this list and
    /// skips the inactive ones.
    /// </summary>
    private List<BuildingListItem> itemList = new List<BuildingListItem>();
    /// <summary>
    /// RefreshData rebuilds only the active tab's list, so the other tab's list can be stale until
    /// that tab is refreshed.
    /// </summary>
    private List<Building> mainCityBuildingList = new List<Building>();
    private List<Building> outerCityBuildingList = new List<Building>();
    /// <summary>
    /// Cached yield instruction reused on each SlowUpdate pass, giving one progress sweep every 0.5
    /// seconds.
    /// </summary>
    private readonly WaitForSeconds DELAY = new WaitForSeconds(0.5f);
    private Coroutine slowUpdateCoroutine;

    /// <summary>
    /// Must run before SetData or RefreshData, because it fetches the proxies they use.
    /// </summary>
    public void Init()
    {
        cityProxy = App.ProxyMgr.CityProxy;
        jobProxy = App.ProxyMgr.JobProxy;
        requireProxy = App.ProxyMgr.RequirementProxy;
        outerCityProxy = App.ProxyMgr.OuterCityProxy;
        lableTitle.text = DI18n.T("dialog.joblist.building.title");
        toggleMainCity.GetComponentInChildren<UILabel>().text = DI18n.T("dialog.joblist.building.city");
        toggleOuterCity.GetComponentInChildren<UILabel>().text = DI18n.T("dialog.joblist.building.outpost");
        UIEventListener.Get(toggleMainCity.gameObject).onClick = OnMainCityClick;
        UIEventListener.Get(toggleOuterCity.gameObject).onClick = OnOuterCityClick;
        UIEventListener.Get(buttonCreateOuterCity.gameObject).onClick = OnCreateOuterCity;
        itemTemplate.gameObject.SetActive(false);
        gridView.getItemCountHandler = () => 
        {
            return isMainCity ? mainCityBuildingList.Count : outerCityBuildingList.Count;
        };
        // Reuses a pooled row when one exists; otherwise it clones the template, initialises the
        // clone and records it in itemList.
        gridView.getItemHandler = (row, col) => 
        {
            BuildingListItem itemBuildingList = null;
            if (mItemPool.Count > 0)
            {
                itemBuildingList = mItemPool.Dequeue();
            }
            else
            {
                var newGo = GameObject.Instantiate(itemTemplate.gameObject) as GameObject;
                itemBuildingList = newGo.GetComponent<BuildingListItem>();
                itemBuildingList.Init();
                itemBuildingList.CallbackJump = CallbackJump;
                itemBuildingList.CallbackBuild = CallbackBuild;
                itemBuildingList.CallbackAccelerate = CallbackAccelerate;
                itemBuildingList.CallbackFreeSpeedUp = CallbackFreeSpeedUp;
                itemList.Add(itemBuildingList);
            }
            itemBuildingList.gameObject.SetActive(true);
            return itemBuildingList.gameObject;
        };
        gridView.returnItemHandler = (go, row, col) => 
        {
            go.SetActive(false);
            BuildingListItem buildingListItem = go.GetComponent<BuildingListItem>();
            mItemPool.Enqueue(buildingListItem);
        };
        gridView.updateItemDataHandler = (go, row, col) =>
        {
            // The index goes into whichever list matches the current tab, which is the same list
            // getItemCountHandler counted. It stays in range as long as isMainCity does not change
            // between the count and the fill.
            int index = gridView.RowColToIndex(row, col);
            BuildingListItem buildingListItem = go.GetComponent<BuildingListItem>();
            Building buildingInfo = isMainCity ? mainCityBuildingList[index] : outerCityBuildingList[index];
            buildingListItem.SetData(buildingInfo, isMainCity);
        };
        // The dialog opens on the outer-city tab only when jobProxy.HasMainCityBJ is false and
        // HasSatelliteCBJ is true; every other combination opens on the main city. SetMenuStatus
        // can still override this choice afterwards.
        isMainCity = jobProxy.HasMainCityBJ || !jobProxy.HasSatelliteCBJ;
        if (isMainCity)
        {
            Utils.SetToggleColor("tglMainCity", toggleMainCity, toggleOuterCity);
        }
        else
        {
            Utils.SetToggleColor("tglOuterCity", toggleMainCity, toggleOuterCity);
        }
        slowUpdateCoroutine = StartCoroutine(SlowUpdate());
    }

    /// <summary>
    /// Syncs the toggles to isMainCity and picks the visible content. The main tab always shows the
    /// grid. The outer tab shows exactly one of three things: the grid if an outer city exists, the
    /// create button if none exists but one can be unlocked, or the locked label otherwise.
    /// </summary>
    public void SetData()
    {
        toggleMainCity.value = isMainCity;
        toggleOuterCity.value = !isMainCity;
        bool isOuterCityCreated = outerCityProxy.HasOuterCity();
        bool canUnlockOuterCity = outerCityProxy.CanUnlockOuterCity();
        gridView.gameObject.SetActive(isMainCity || isOuterCityCreated);
        buttonCreateOuterCity.gameObject.SetActive(!isMainCity && !isOuterCityCreated && canUnlockOuterCity);
        buttonCreateOuterCity.GetComponentInChildren<UILabel>(true).text = DI18n.T("dialog.secondary_city.title");
        labelOuterCityLocked.gameObject.SetActive(!isMainCity && !isOuterCityCreated && !canUnlockOuterCity);
        // The lock message quotes the player level from the "secondary_city1" unlock entry, and it
        // is filled in even while the label is hidden.
        int level = GDSKit.function_unlock.GetInstance("secondary_city1").player_level;
        labelOuterCityLocked.text = DI18n.T("dialog.secondary_city.unlock", new Dictionary<string, object>
        {
            { "player_level", level }
        });
        // Rebuilding is skipped while the grid is hidden, so the outer list is not refreshed while
        // no outer city exists.
        if (gridView.gameObject.activeSelf)
        {
            RefreshData();
        }
    }

    public void Dispose()
    {
        if (slowUpdateCoroutine != null)
        {
            StopCoroutine(slowUpdateCoroutine);
            slowUpdateCoroutine = null;
        }
    }

	/// <summary>
	/// Rebuilds only the current tab's list from cityProxy.bdlist and sorts it with
	/// CompareBuilding. It then reloads the grid and scrolls back to the start.
	/// </summary>
	public void RefreshData()
	{
		if (isMainCity)
		{
			mainCityBuildingList.Clear();
			foreach (var buildingInfo in cityProxy.bdlist)
			{
				var slot = buildingInfo.Value.slot;
				// A main-city row needs an UNLOCKED slot and must pass MainCityFilter, which drops
				// buildings whose name belongs to the outer city.
				if (App.ProxyMgr.CityProxy.GetBuildingStatus(slot) != CityProxy.BuildingLockStatus.UNLOCKED)
				{
					continue;
				}
				if (!MainCityFilter(buildingInfo.Value))
				{
					continue;
				}
				mainCityBuildingList.Add(buildingInfo.Value);
			}
			mainCityBuildingList.Sort(CompareBuilding);
		}
		else
		{
			outerCityBuildingList.Clear();
            outerCityCount = outerCityProxy.GetOuterCityCount();
			foreach (var buildingInfo in cityProxy.bdlist)
			{
				// Outer-city rows skip the lock check; OuterCityFilter keeps only slots that map
				// to an outer city in the Created state.
				if (!OuterCityFilter(buildingInfo.Value))
				{
					continue;
				}
				outerCityBuildingList.Add(buildingInfo.Value);
			}
			outerCityBuildingList.Sort(CompareBuilding);
		}
		gridView.ReloadData();
        gridView.ResetPosition();
    }

    /// <summary>
    /// Any status other than MainCity selects the outer tab. This only sets the flag, so SetData
    /// must follow for the view to change.
    /// </summary>
    public void SetMenuStatus(BuildingListMenuStatus status)
    {
        if (status == BuildingListMenuStatus.MainCity)
        {
            isMainCity = true;
        }
        else
        {
            isMainCity = false;
        }
    }

    private bool MainCityFilter(Building buildingInfo)
    {
        if (outerCityProxy.IsBuildNameInOuterCity(buildingInfo.name))
        {
            return false;
        }
		return true;
    }

    private bool OuterCityFilter(Building buildingInfo)
    {
        if (!outerCityProxy.IsSlotInOuterCityByType(buildingInfo.slot))
        {
            return false;
        }
        int cityIndex = outerCityProxy.SlotIDToCityIndex(buildingInfo.slot);
        var state = outerCityProxy.GetOuterCityState(cityIndex);
        if (state != OuterCityProxy.OuterCityState.Created)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The flag is set before SetData so that the toggles and the visible content follow the
    /// clicked tab.
    /// </summary>
    private void OnMainCityClick(GameObject go)
    {
        Utils.SetToggleColor("tglMainCity", toggleMainCity, toggleOuterCity);
        isMainCity = true;
        SetData();
    }

    private void OnOuterCityClick(GameObject go)
    {
        Utils.SetToggleColor("tglOuterCity", toggleMainCity, toggleOuterCity);
        isMainCity = false;
        SetData();
    }

    private void OnCreateOuterCity(GameObject go)
    {
        CallbackCreateOuterCity(go);
    }

    /// <summary>
    /// Another choice is to update it when receive every BUILDING_JOB update stream.
    /// But this will increase server and client load.
    /// </summary>
    private IEnumerator SlowUpdate()
    {
        // Loops for the dialog's lifetime until Dispose stops it. Each pass advances progress on
        // the visible rows. When a visible row's building job has finished, it rebuilds the whole
        // list and ends the pass, because the reload may recycle the rows being walked.
        while (true)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                var item = itemList[i];
                if (!item.gameObject.activeSelf)
                {
                    continue;
                }
                var jobVO = jobProxy.GetJobBySlotId(item.BuildingInfo.slot);
                if (jobVO != null && jobVO.HasFinish)
                {
                    RefreshData();
                    break;
                }
                item.UpdateProgress();
            }
            yield return DELAY;
        }
    }

    /// <summary>
    /// Orders buildings for List.Sort, where a negative result puts infoA first. The keys, in
    /// order, are: whether a building job is running; for two running jobs, the earlier start time;
    /// whether the next-level requirement check passes; CheckAllianceBuilding; lower level; lower
    /// city index; and finally name. Which side true sorts to is decided by
    /// BuildingListUtil.CompareBool.
    /// </summary>
    private int CompareBuilding(Building infoA, Building infoB)
    {
        // Requirements are checked for the level after the current one, which is the upgrade the
        // row would offer.
        RequirementProxy.CheckResult resultA = requireProxy.CheckBuildingReq(infoA.name, BuildingListUtil.GetNextLevel(infoA.level), infoA.slot);
        RequirementProxy.CheckResult resultB = requireProxy.CheckBuildingReq(infoB.name, BuildingListUtil.GetNextLevel(infoB.level), infoB.slot);
        int cityIndexA = outerCityProxy.SlotIDToCityIndex(infoA.slot);
        int cityIndexB = outerCityProxy.SlotIDToCityIndex(infoB.slot);
        bool isAllianceBuildA = CheckAllianceBuilding(infoA.name);
        bool isAllianceBuildB = CheckAllianceBuilding(infoB.name);
        int compareResultInBuilding = 0;
        bool inBuildingA = cityProxy.IsInBuilding(infoA.slot);
        bool inBuildingB = cityProxy.IsInBuilding(infoB.slot);

        /// <summary>
        /// 0. is in building
        /// </summary>
        compareResultInBuilding = BuildingListUtil.CompareBool(inBuildingA, inBuildingB);
        if (compareResultInBuilding != 0)
        {
            return compareResultInBuilding;
        }
        if (inBuildingA && inBuildingB)
        {
            JobVO jobVOA = cityProxy.GetBuildingJob(infoA.slot);
            JobVO jobVOB = cityProxy.GetBuildingJob(infoB.slot);
            // Start time is end time minus duration. With end 1000 and duration 300, A starts at
            // 700, so it sorts before a job that starts at 800.
            ulong startTimeA = jobVOA.EndTime - jobVOA.Duration;
            startTimeA = startTimeA < 0 ? 0 : startTimeA;
            ulong startTimeB = jobVOB.EndTime - jobVOB.Duration;
            startTimeB = startTimeB < 0 ? 0 : startTimeB;
            if (startTimeA < startTimeB)
            {
                compareResultInBuilding = -1;
            }
            else if (startTimeA > startTimeB)
            {
                compareResultInBuilding = 1;
            }
            else
            {
                compareResultInBuilding = 0;
            }
        }
        if (compareResultInBuilding != 0)
        {
            return compareResultInBuilding;
        }

        /// <summary>
        /// 1. can build
        /// </summary>
        compareResultInBuilding = BuildingListUtil.CompareBool(resultA.isOk, resultB.isOk);
        if (compareResultInBuilding != 0)
        {
            return compareResultInBuilding;
        }
        /// <summary>
        /// 2. is alliance building
        /// </summary>
        compareResultInBuilding = BuildingListUtil.CompareBool(isAllianceBuildA, isAllianceBuildB);
        if (compareResultInBuilding != 0)
        {
            return compareResultInBuilding;
        }

        if (infoA.level != infoB.level)
        {
            // Lower levels come first: levels 3 and 5 give -2, so A precedes B.
            return (int)(infoA.level - infoB.level);
        }
        if (cityIndexA != cityIndexB)
        {
            return cityIndexA - cityIndexB;
        }
        if (infoA.name != infoB.name)
        {
            return string.Compare(infoA.name, infoB.name);
        }
        return 0;
    }

    /// <summary>
    /// Returns false only when the player has no alliance and the building is "rallypoint" or
    /// "market"; every other case returns true.
    /// </summary>
    private bool CheckAllianceBuilding(string buildingName)
    {
        return !(!App.ProxyMgr.AllianceProxy.HasAlliance()
            && (buildingName == "rallypoint" || buildingName == "market"));
    }
}
