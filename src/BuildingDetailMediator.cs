/*
 * Runs the building detail dialog for one slot. OnOpen reads the slot and an info-only flag, binds
 * the view's buttons and calls RefreshData. RefreshData reloads the building, picks a view type
 * and fills a ViewModel for the view. Job events and heartbeats call UpdateView, which rebuilds
 * the whole model when the level or type changes and otherwise only refreshes the speed-up state
 * and remaining time. Build, instant and speed-up actions go through CityProxy and JobProxy, and
 * their callbacks call RefreshData again. A job belongs to this building when its type for the
 * slot and its slot id both match.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using proto_structs;
using GDSKit;

// 显示建造
public partial class BuildingDetailMediator : Mediator<BuildingDetailView>
{
	private Building building;
	private uint slotId;
	/// <summary>
	/// Item2 of the open parameter; true forces the Info type whatever the level or jobs.
	/// </summary>
	private bool showInfo;
	/// <summary>
	/// True only during the first RefreshData in OnOpen, so unmet requirements at open still show
	/// the dialog instead of closing it.
	/// </summary>
	private bool isInitializing;
	/// <summary>
	/// Blocks repeated instant-upgrade requests until the success, failure or cancel callback
	/// clears it.
	/// </summary>
	private bool isRequesting;
	private BuildingDetailView.ViewModel curVM;
	
	/// <summary>
	/// Dialog size for every type except Info, which uses smallSize.
	/// </summary>
	private Vector2 largeSize = new Vector2(1310f, 782f);
	private Vector2 smallSize = new Vector2(1310f, 670f);
	
	public BuildingDetailMediator() : base()
	{
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
		
		this.AddListener(EventId.OneJobAdded, this.UpdateBuildingJob);
		this.AddListener(EventId.OneJobUpdated, this.UpdateBuildingJob);
        this.AddListener(EventId.HeartBeat, this.OnHeartBeat);
        this.AddListener(EventId.PlayerItemsUpdated, this.HandleItemUpdated);
	}
	
	/// <summary>
	/// Refreshes only for building jobs still present in JobProxy.Jobs, and for any such job, not
	/// only one on this slot.
	/// </summary>
	private void UpdateBuildingJob(object param)
	{
		string jobId = param as string;
		if (App.ProxyMgr.JobProxy.Jobs.ContainsKey(jobId))
		{
			JobVO job = App.ProxyMgr.JobProxy.Jobs[jobId];
			if (job.IsBuildingJob)
			{
				UpdateView();
			}
		}
	}
	
	private void OnHeartBeat(object param)
	{
		this.UpdateView();
	}

    private void HandleItemUpdated(object param)
    {
        // Re-initialises RequirementProxy data; the view is not redrawn here.
        App.ProxyMgr.RequirementProxy.DoInit();
    }

	public override void OnOpen(object param)
	{
		base.OnOpen(param);
		isInitializing = true;
		
		// An explicit cast, so the parameter must be a Tupple<uint, bool>: Item1 is the slot and
		// Item2 is the info-only flag.
		var data = (Tupple<uint, bool>)param;
		this.slotId = data.Item1;
		this.showInfo = data.Item2;
		
		// 事件
		this.View.hdlBtnBuildClicked = this.OnBtnBuildClicked;
		this.View.hdlInstantClicked = this.OnBtnInstanceClicked;
		this.View.hdlSpeedUpClicked = this.OnBtnSpeedUpClicked;
		this.View.hdlFreeSpeedUpClicked = this.OnBtnFreeSpeedUpClicked;
		this.View.hdlCancelClicked = this.OnBtnCancelClicked;
		this.View.hdlMoreInfoClicked = this.OnBtnMoreInfoClicked;
		
		// 显示
		RefreshData(true);

		isInitializing = false;
	}
	
	private void OnBtnBuildClicked()
	{
		//============================判断 是主城还是二级城市操作============================
		JobVO.JobType type = OuterCityProxy.GetSlotJobType(building.slot);
		
		// Counts jobs of this slot's job type on other slots. Below BuildingMaxJobCount the
		// upgrade starts; at the limit the player is offered to finish a queued job instead. For
		// example, with a limit of 2, one other job lets the upgrade start, while two open the
		// finish dialog.
		List<JobVO> curBuildingJobList = new List<JobVO>();
		foreach (var item in App.ProxyMgr.JobProxy.Jobs)
		{
			if (item.Value.Type == type && item.Value.GetSlotId() != building.slot)
			{
				curBuildingJobList.Add(item.Value);
			}
		}
		if (curBuildingJobList.Count < App.ProxyMgr.JobProxy.BuildingMaxJobCount)
		{
            DoUpgradeBuilding(false, delegate
			{
				RefreshData(true);
			});
		}
		else
		{
			uint maxFinshTimeSlotId = 0;
            // GetMinFinshTimeJob picks from the other slots' jobs. When it returns one, the
            // InstantFinish dialog opens for it with no completion callback and a trailing true.
            JobVO maxFinshTimeJob = App.ProxyMgr.JobProxy.GetMinFinshTimeJob(curBuildingJobList);
			if (maxFinshTimeJob != null)
			{
                maxFinshTimeSlotId = maxFinshTimeJob.GetSlotId();
                if (maxFinshTimeSlotId != this.building.slot)
				{
					object[] parameter = new object[] { new Tupple<string, Action>(maxFinshTimeJob.JobID, null), true };
                    App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish, parameter);
				}
			}
		}
	}

    private void DoUpgradeBuilding(bool isInstant,
                                   SocketMgr.SuccessCallback successCallback = null,
                                   SocketMgr.FailCallbak failCallback = null,
                                   Action cancelCallback = null)
    {
        // Fortress upgrades warn when the current level is one below the
        // new_player_protection_fortress_level parameter while the city is under protection. For
        // example, a parameter of 6 and level 5 asks for double confirmation first.
        var showWarning = false;

        if (this.building.name == BuildingType.Fortress.ToString().ToLower()) 
        {
            var fortressLevelLimit = uint.Parse(parameter.GetInstance("new_player_protection_fortress_level").parameter_value);
            showWarning = this.building.level == fortressLevelLimit - 1 
                && App.ProxyMgr.CityProxy.IsUnderProtection();
        }

        var doUpgrade = new Action(() =>
        {
            if (isInstant)
            {
                App.ProxyMgr.CityProxy.InstanceUpgradeBuilding(this.building.slot, 
                    successCallback: successCallback, 
                    failCallback: failCallback);
            }
            else
            {
                App.ProxyMgr.CityProxy.UpgradeBuilding(building.slot, 
                    successCallback: successCallback, 
                    failCallback: failCallback);
            }
        });

        // A no-op default so the confirmation dialog always gets a cancel action.
        if (cancelCallback == null)
        {
            cancelCallback = ()=> { };
        }

        // Without a warning the request is sent at once; with one it is sent only if the player
        // confirms.
        if (showWarning)
        {
			
			App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, 
			                              new Tupple<string, Action, Action>(DI18n.T("popup.beginner_protection.fortress_level_limit"),
			                                                       doUpgrade,
			                                                       cancelCallback));
        }
        else
        {
            doUpgrade();
        }
    }
	
	private void OnBtnInstanceClicked()
	{
		if (isRequesting)
		{
			return;
		}
		
		var building = this.building;
		// Checks requirements for the next level. When they can't be exchanged, the click does
		// nothing and isRequesting stays false.
		var result = App.ProxyMgr.RequirementProxy.CheckBuildingReq(building.name,
		                                                         (int)building.level + 1,
		                                                         building.slot);
        if (!result.IsExchangeable)
        {
            return;
        }
		
		isRequesting = true;
		
        // Every exit path clears isRequesting so the button works again: success, failure, or
        // cancelling the protection warning.
        DoUpgradeBuilding(true, successCallback: () =>
		{
            App.GUIMgr.ShowTextToaster(DI18n.T("toaster.upgrade_job_finish"));
            App.SoundMgr.Play("se_other_instant", -1f, 0);
			RefreshData(true);
			isRequesting = false;
		},
		failCallback: () => 
		{
			isRequesting = false;
		},
		cancelCallback: () => 
		{
			isRequesting = false;
		});
	}
	
	private void OnBtnSpeedUpClicked()
	{
		var job = this.GetAssociatedJob();
		if (null != job)
		{
			// The dialog gets the job id and a callback that rebuilds the whole view model.
			var parameter = new Tupple<string, Action>(job.JobID, new Action(() => {
				this.RefreshData(true);
				}));
			App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish,parameter);
		}
	}
	
	private void OnBtnFreeSpeedUpClicked()
	{
		var job = this.GetAssociatedJob();
		if (null != job)
		{
            // Requests instant completion directly, without a dialog, then rebuilds the model.
            App.ProxyMgr.JobProxy.RequestInstantJob(job.JobID, () =>
			{
                if (this != null)
                {
                    RefreshData(true);
                }
			});
		}
	}
	
	/// <summary>
	/// The view keeps the cancel button disabled and the protocol has no request to cancel a
	/// job, so a click changes nothing.
	/// </summary>
	private void OnBtnCancelClicked()
	{
	}
	
	private void OnBtnMoreInfoClicked()
	{
        App.GUIMgr.OpenDialog(GUIDialogId.BuildingLevelInfo, this.building.slot);
	}
	
	#region 显示逻辑
	
	private void UpdateView()
	{
		// Events can arrive after the dialog's object is gone; nothing is done then.
		if (null == this.gameObject)
		{
			return;
		}
		
		if (null == this.curVM)
		{
			RefreshData(true);
			return;
		}
		
		// A level change or a new view type needs a full rebuild with resize. Otherwise only the
		// CancelOrSpeedUp type is refreshed in place.
		if (this.curVM.buildingLevel != this.building.level)
		{
			RefreshData(true);
			return;
		}
		
		var type = GetViewModelType();
		if (type != this.curVM.type)
		{
			RefreshData(true);
			return;
		}
		
		if (this.curVM.type == BuildingDetailView.Type.CancelOrSpeedUp)
		{
			// The partial refresh keeps the unlock tips. The timer then shows the slot's remaining
			// job time, or stays empty when no job is found.
			RefreshData(false);
			
			if (null != App.ProxyMgr && null != App.ProxyMgr.JobProxy)
			{
				JobVO job = App.ProxyMgr.JobProxy.GetJobBySlotId(this.curVM.building.slot);
				if (null != job)
				{
					this.View.lblTime.text = TimeFormatter.FormatH2M2S2Trim(job.TimeRemain);
				}
				else
				{
					this.View.lblTime.text = string.Empty;
				}
			}
		}
	}
	
	/// <summary>
	/// Order matters. Info mode and the level cap of 25 win over a running job. Next, a job on this
	/// slot gives CancelOrSpeedUp, level 0 gives Build, and anything else gives Upgrade. For
	/// example, level 0 with a job queued shows CancelOrSpeedUp.
	/// </summary>
	private BuildingDetailView.Type GetViewModelType()
	{
		Utils.AssertNotNull(this.building);
		if (this.showInfo)
		{
			return BuildingDetailView.Type.Info;
        }
        if (this.building.level >= 25u)
        {
            return BuildingDetailView.Type.Info;
        }
		if (IsSelfUpgrading())
		{
			return BuildingDetailView.Type.CancelOrSpeedUp;
		}
		if (this.building.level == 0)
		{
			return BuildingDetailView.Type.Build;
		}
		return BuildingDetailView.Type.Upgrade;
	}
	
	// 状态为维持，搜索自己是否排队
	private bool IsSelfUpgrading()
	{	//============================判断 是主城还是二级城市操作============================
		// The job type for the slot separates main city from outer city jobs, so both type and
		// slot id must match.
		JobVO.JobType type = OuterCityProxy.GetSlotJobType(building.slot);
		
		foreach (var job in App.ProxyMgr.JobProxy.Jobs)
		{
			if (type == job.Value.Type)
			{
				uint index = job.Value.GetSlotId();
				if (index == building.slot)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	// FreeSpeedUp 这类操作经过相关性转移到 Job 上
	private JobVO GetAssociatedJob()
	{	//============================判断 是主城还是二级城市操作============================
		// Uses the same type and slot test as IsSelfUpgrading and returns the first matching job,
		// or null.
		JobVO.JobType type = OuterCityProxy.GetSlotJobType(building.slot);
		
		foreach (var job in App.ProxyMgr.JobProxy.Jobs)
		{
			if (type == job.Value.Type)
			{
				uint index = job.Value.GetSlotId();
				if (index == building.slot)
				{
					return job.Value;
				}
			}
		}
		return null;
	}
	
	private void RefreshData(bool recreateAll)
	{
		// The building is reloaded on every refresh so level and state follow CityProxy.
		this.building = App.ProxyMgr.CityProxy.GetBuilding(slotId);
		int levelMax = 25; // 等级上限

		int curLevel = (int)this.building.level; // 当前等级
		// The next level is capped at 25: level 3 gives 4, level 25 gives 25.
		int nextLevel = Mathf.Clamp(curLevel + 1, 0, levelMax); // 下一等级
		if (recreateAll)
		{
			// A full refresh starts a new model and records the level that UpdateView compares
			// against. A partial one resets only the flags and ruby cost, keeping level, unlock
			// tips and requirement.
			curVM = new BuildingDetailView.ViewModel();
			curVM.building = building;
			curVM.buildingLevel = building.level;
		}
		else
		{
			this.ResetVM(this.curVM);
		}
		
		curVM.recreateAll = recreateAll;
		curVM.type = this.GetViewModelType();
		// Info shows unlocks of the current level. Build shows what level 1 unlocks plus
		// requirements and cost. Upgrade shows next-level benefits with requirements and cost.
		if (curVM.type == BuildingDetailView.Type.Info)
		{		
			SetShowUnlock(recreateAll, curLevel);
			SetShowBuildingIcon(); 
		}
		else if (curVM.type == BuildingDetailView.Type.Build)
		{
			SetShowUnlock(recreateAll, nextLevel);
			SetShowRequirement(recreateAll, nextLevel);
			SetShowBuildActions(nextLevel);
			SetShowBuildingIcon();
		}
		else if (curVM.type == BuildingDetailView.Type.Upgrade)
		{
			SetShowNextLevelBenefit(recreateAll, curLevel);
			SetShowRequirement(recreateAll, nextLevel);
			SetShowBuildActions(nextLevel);
		}
		else if (curVM.type == BuildingDetailView.Type.CancelOrSpeedUp)
		{
			// A job on a level-0 slot is the first build, so it shows what level 1 unlocks instead
			// of upgrade benefits.
			if (curLevel > 0)
			{
				SetShowNextLevelBenefit(recreateAll, curLevel);
			}
			else
			{	
				SetShowUnlock(recreateAll,nextLevel);
				SetShowBuildingIcon();
			}
			SetShowJobActions();
		}
		else
		{
			throw new NotSupportedException();
		}
		
		// After opening, a full refresh whose requirements can no longer be exchanged closes the
		// dialog instead of updating it.
		if (false == isInitializing && recreateAll && curVM.showRequirement && false == curVM.requirement.IsExchangeable)
		{
			CloseSelf();
		}
		else
		{
			this.View.SetData(curVM);
		}
		
		// Size changes only on full refreshes: smallSize for Info, largeSize for every other type.
		if (recreateAll)
		{
			if (curVM.type == BuildingDetailView.Type.Info)
			{
                this.ResizeSelf(smallSize);
			}
			else
			{
				this.ResizeSelf(largeSize);
			}
		}
	}
	
	private void ResizeSelf(Vector2 newSize)
	{
		var anchor = this.gameObject.GetComponent<GUIAnchor>();
		if (null != anchor)
		{
			anchor.Size = newSize;
			anchor.ForceUpdateLayouts();
		}
		
		var t = App.GUIMgr.GetCurrentDialog();
		if (t != null)
		{
			App.GUIMgr.GetCurrentDialog().template.UpdateContentSize();
		}
	}
	
	private void ResetVM(BuildingDetailView.ViewModel vm)
	{
		vm.freeSpeedUp = false;
		vm.showRequirement = false;
		vm.showUnlock = false;
		vm.showBuildingIcon = false;
		vm.ruby = 0;
	}
	
	private void SetShowUnlock(bool recreateAll,int level)
	{	
		this.curVM.showUnlock = true;
		// Tips are built only on a full refresh or when missing: game data tips for the level,
		// followed by function-unlock tips.
		if (recreateAll || null == curVM.unlocktips)
		{
			List<UnlockTipVO> unlockTips = new List<UnlockTipVO>();
			//游戏db
			var gdsTips = BuildingDetailUtils.GetGDSTips(building.name,level);
			unlockTips.AddRange(gdsTips);
			//功能解锁db
			var unlockGDSTips = BuildingDetailUtils.GetUnlockTips(building.name,level);
			unlockTips.AddRange(unlockGDSTips);
			curVM.unlocktips = unlockTips;
		}
	}
	
	/// <summary>
	/// Combines next-level game data tips for the current level with unlock tips for curLevel+1.
	/// For example, at level 4 the unlock tips are those of level 5.
	/// </summary>
	private void SetShowNextLevelBenefit(bool recreateAll, int curLevel)
	{	
		this.curVM.showUnlock = true;
		if (recreateAll || null == curVM.unlocktips)
		{
			List<UnlockTipVO> unlockTips = new List<UnlockTipVO>();
			//游戏db当前等级
			var gdsTips = BuildingDetailUtils.GetNextLvGDSTips(building.name,curLevel);
			unlockTips.AddRange(gdsTips);
			//功能解锁db下一级
			var unlockGDSTips = BuildingDetailUtils.GetUnlockTips(building.name,curLevel+1);
			unlockTips.AddRange(unlockGDSTips);
			curVM.unlocktips = unlockTips;
		}
	}
	
	private void SetShowRequirement(bool recreateAll, int nextLevel)
	{
        this.curVM.showRequirement = true;

		if (recreateAll || null == this.curVM.requirement)
		{
			var requirement = App.ProxyMgr.RequirementProxy.CheckBuildingReq(building.name,
			                                                                 nextLevel,
			                                                                 building.slot);
			// The jump hooks keep the slot's outer city index, so a missing building is looked up
			// in the same city.
			int outerCityIndexmain = App.ProxyMgr.OuterCityProxy.SlotIDToCityIndex(building.slot);
			this.curVM.requirement = requirement;
			this.curVM.jumpHooks = CreateJumpHooks(requirement,outerCityIndexmain);
		}
	}
	
	private void SetShowBuildingIcon()
	{
		this.curVM.showBuildingIcon = true;
	}
	
	private void SetShowBuildActions(int nextLevel)
	{
		city_building city = App.GDSMgr.Getcity_building(building.name, nextLevel);
		double buildbuff = App.ProxyMgr.BuffDataProxy.GetBuff("build");
		// The level's need_time is divided by one plus the build buff, then by 1000, rounded up,
		// with a minimum of 1. For example, need_time 60000 with buff 0.5 gives 40, and need_time
		// 500 with no buff gives 1.
		this.curVM.time = Mathf.Max((int)Math.Ceiling(city.need_time/(1 + buildbuff) / 1000d), 1);
        this.curVM.ruby = App.ProxyMgr.CityProxy.GetInstantBuildRuby(building.name, nextLevel);
	}
	
	private void SetShowJobActions()
	{
		var job = this.GetAssociatedJob();
		if (null != job)
		{
			this.curVM.freeSpeedUp = job.FreeSpeedup;
		}
	}

    private List<Tupple<bool, EventDelegate.Callback>> CreateJumpHooks(RequirementProxy.CheckResult result,
                                                                       int outerCityIndex)
    {
        var hooks = new List<Tupple<bool, EventDelegate.Callback>>();
        foreach (var dependency in result.dependencies)
        {
            // One hook per dependency, in the same order. Item1 is true only for an unmet BUILDING
            // dependency, whose callback jumps to the highest-level building of that name.
            var hook = new Tupple<bool, EventDelegate.Callback>(false, null);
            if (!dependency.isOk)
            {
                switch (dependency.dependency.type)
                {
                    case RequirementProxy.Dependency.DepType.BUILDING:
                        hook.Item1 = true;
                        // Copied to locals so each delegate keeps its own building name and city
                        // index.
                        var name = dependency.dependency.name;
                        var cityIndex = outerCityIndex;
                        hook.Item2 = delegate
                        {
                            // The jump works only in the city or outer city scene and when such a
                            // building exists. It closes this dialog and posts a click on that
                            // building's slot.
                            if (App.SceneMgr.IsInCityScene || App.SceneMgr.IsInOuterCityScene)
                            {
                                var building = App.ProxyMgr.CityProxy.MaxSelfBuildingLevel(name, cityIndex);
                                if (building != null)
                                {
                                    CloseSelf();
                                    App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, Convert.ToInt32(building.slot));
                                }
                            }
                        };
                        break;
                    case RequirementProxy.Dependency.DepType.PLAYER_LEVEL:
                        break;
                    case RequirementProxy.Dependency.DepType.RESEARCH:
                        break;
                    case RequirementProxy.Dependency.DepType.RESOURCE:
                        break;
                    case RequirementProxy.Dependency.DepType.TROOP:
                        break;
                    case RequirementProxy.Dependency.DepType.ITEM:
                        break;
                    default:
                        // Any dependency type not listed throws, even though the listed
                        // non-building types get no hook.
                        throw new NotImplementedException();
                }
            }
            hooks.Add(hook);
        } 
        return hooks;
    }

	private void CloseSelf()
	{
		// Closes without animation, waiting only for the animation lock.
		var request = new GUIMgr.GUIDialogCloseRequest();
        request.dialogId = GUIDialogId.BuildingDetail;
		request.waitOption = GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly;
		request.playAnim = false;
		App.GUIMgr.CloseDialog(request);
	}
	#endregion
}
