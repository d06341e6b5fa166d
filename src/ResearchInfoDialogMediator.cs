/*
 * Drives a research info dialog. It opens from a ResearchGraphVO, tracks whether a research job is
 * running for this research, for another research or not at all, and routes the two buttons by
 * that state. Every building, job, city and research data event, and each heartbeat, goes through
 * UpdateView. UpdateView first advances the level data, then reclassifies the job state, then
 * refreshes the view. Upgrade requests go through ResearchProxy, while speed-ups go through
 * JobProxy or the instant-finish dialog, whose completion callbacks call UpdateView again.
 */
using System;
using proto_structs;
using System.Collections.Generic;

public class ResearchInfoDialogMediator : Mediator<ResearchInfoDialog>
{
	/// <summary>
	/// Set only by CheckIsUpgrading; it decides what both button handlers do.
	/// </summary>
	private ResearchInfoDialog.ResearchJobState state;
	/// <summary>
	/// Config entry for the level to research next. FetchNewGDSData sets it to null once the next
	/// level would pass maxLv, and from then on it stays null, so CanResearch and
	/// CanInstanceResearch return false.
	/// </summary>
	private GDSKit.research mdata;

	private string jobId = string.Empty;
	private string researchName = string.Empty;

	/// <summary>
	/// Target level captured at open (current level plus one); FetchNewGDSData compares against it
	/// but never updates it.
	/// </summary>
	private int ResearchLv;
	private int maxLv;

	private JobVO job;

	/// <summary>
	/// Blocks a repeat instant-research request until the completion callback clears it.
	/// </summary>
	private bool isSendInstanceMessage;

	public override void OnRegister()
	{
		base.OnRegister();
		AddListener(EventId.BuildingListReceived, OnBuildingDataChange);
		AddListener(EventId.ResBuildingUpdated, OnBuildingDataChange);
		AddListener(EventId.OneJobAdded, OnJobDataChange);
		AddListener(EventId.OneJobRemoving, OnJobDataChange);
		AddListener(EventId.OneJobUpdated, OnJobDataChange);
		AddListener(EventId.CityReceived, OnCityDataChange);
		AddListener(EventId.ResearchDataReceived, OnResearchDataChange);
		AddListener(EventId.HeartBeat, HeartBeat);
	}

	public override void OnOpen(object param) 
	{
		base.OnOpen(param);
		UIEventListener.Get(View.speedUpBtn).onClick = OnClickSpeedBtn;
		UIEventListener.Get(View.researchBtn).onClick = OnClickRsearchBtn;

		// Assumes param is a ResearchGraphVO; any other type leaves vo null and the next line
		// throws.
		ResearchGraphVO vo = param as ResearchGraphVO;
		mdata = vo.nextLevelGDS;
		jobId = vo.jobId;
		ResearchLv = vo.curLevel + 1;
		maxLv = vo.maxLevel;
		researchName = vo.name;

		// State is computed before SetData so the view receives the current job state on its first
		// draw.
		CheckIsUpgrading();
		View.SetData(vo, state);
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}


	private void HeartBeat(object param)
	{
		UpdateView();
	}

	/// <summary>
	/// Data first, then state, then view, so Refresh gets the level entry and the state from the
	/// same pass.
	/// </summary>
	private void UpdateView()
	{
		FetchNewGDSData();
		CheckIsUpgrading();
		View.Refresh(mdata, state);
	}

	private void FetchNewGDSData()
	{
		// Once null there is no research name left to look up, so the entry is never reloaded.
		if(mdata == null)
		{
			return;
		}

		// Example: opened at level 2 gives ResearchLv 3. If the proxy now reports 3, upgradeTOLev
		// is 4, which differs from 3, so with maxLv 5 the level-4 entry is loaded and with maxLv 3
		// mdata becomes null.
		int nowLv = App.ProxyMgr.ResearchProxy.GetResearchLevel(mdata.research_name);
		int upgradeTOLev = nowLv + 1;
		if(upgradeTOLev == ResearchLv)
		{
			return;
		}
		if(upgradeTOLev > maxLv)
		{
			mdata = null;
			return;
		}

		mdata = GDSKit.research.GetInstance(mdata.research_name, upgradeTOLev);
	}
	private void OnClickSpeedBtn(UnityEngine.GameObject go)
	{
		switch(state)
		{
			case ResearchInfoDialog.ResearchJobState.None:
			case ResearchInfoDialog.ResearchJobState.OtherUpgrading:
				// Instant research skips the resource costs and checks only building and research
				// prerequisites; the flag stops a second request while one is in flight.
				if(!CanInstanceResearch() || isSendInstanceMessage)
				{
					return;
				}

				isSendInstanceMessage = true;
				App.ProxyMgr.ResearchProxy.UpgradeResearch(researchName, true, () =>
					{

						isSendInstanceMessage = false;
						App.GUIMgr.ShowTextToaster(DI18n.T("toaster.research_job_finished"));
					});
			break;
			// Nothing happens while this research is already running.
			case ResearchInfoDialog.ResearchJobState.MyselfUpgrading:
			break;
		}
	}

	private void OnClickRsearchBtn(UnityEngine.GameObject go)
	{
		switch(state)
		{
			case ResearchInfoDialog.ResearchJobState.None:
				if(!CanResearch())
				{
					return;
				}
				App.ProxyMgr.ResearchProxy.UpgradeResearch(mdata.research_name, false);
				break;
			case ResearchInfoDialog.ResearchJobState.MyselfUpgrading:
				// A job flagged for free speed-up is finished directly; otherwise the
				// instant-finish dialog opens.
				if(job != null && job.FreeSpeedup)
				{
					HandFreeSpeedUp();
				}
				else
				{
					HandSpeedUp();
				}
				break;
			case ResearchInfoDialog.ResearchJobState.OtherUpgrading:
				HandJumpToSpeedUp();
			break;
		}
	}

	/// <summary>
	/// Only the first research job found in the job list is examined, because both branches break.
	/// Its name decides between OtherUpgrading and MyselfUpgrading, and job holds it only in the
	/// MyselfUpgrading case; otherwise job is null.
	/// </summary>
	private void CheckIsUpgrading()
	{
		JobVO otherResearchJobVO = null;
		JobVO myselfResearchJobVO = null;

		foreach (KeyValuePair<string, JobVO> kwp in App.ProxyMgr.JobProxy.Jobs)
		{
			if (kwp.Value.Type == JobVO.JobType.Research)
			{
				string name = kwp.Value.GetResearchName();
				if(!name.Equals(researchName))
				{
					otherResearchJobVO = kwp.Value;
					break;
				}
				else
				{
					myselfResearchJobVO = kwp.Value;
					break;
				}
			}
		}

		if (otherResearchJobVO != null)
		{
			state = ResearchInfoDialog.ResearchJobState.OtherUpgrading;
		}
		else if (myselfResearchJobVO != null)
		{
			state = ResearchInfoDialog.ResearchJobState.MyselfUpgrading;
		}
		else
		{
			state = ResearchInfoDialog.ResearchJobState.None;
		}
		job = myselfResearchJobVO;
	}

	/// <summary>
	/// Checks silver, food and wood stock against the costs, then every required building level,
	/// then every prerequisite research level; the first shortfall returns false. A required
	/// building that does not exist counts as a shortfall.
	/// </summary>
	private bool CanResearch()
	{
		if(mdata == null)
		{
			return false;
		}

		if(App.ProxyMgr.CityProxy.GetResource(CityProxy.ResType.SILVER) < (ulong)mdata.need_silver)
		{
			return false;
		}

		if(App.ProxyMgr.CityProxy.GetResource(CityProxy.ResType.FOOD) < (ulong)mdata.need_food)
		{
			return false;
		}

		if(App.ProxyMgr.CityProxy.GetResource(CityProxy.ResType.WOOD) < (ulong)mdata.need_wood)
		{
			return false;
		}

		if(mdata.need_building != null)
		{
			for(int i = 0; i < mdata.need_building.Length; i++)
			{
				GDSKit.research.composed_need_building nb = mdata.need_building[i];
				proto_structs.Building building = App.ProxyMgr.CityProxy.GetBuilding(nb.name);
				if(building == null || (long)building.level < nb.lv)
				{	
					return false;
				}
			}
		}

		if(mdata.need_research != null)
		{
			for(int i = 0; i < mdata.need_research.Length; i++)
			{
				GDSKit.research.composed_need_research nr = mdata.need_research[i];
				int nowlv = App.ProxyMgr.ResearchProxy.GetResearchLevel(nr.name);
				if( nowlv< nr.lv)
				{	
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Same building and research prerequisite checks as CanResearch, without the resource costs.
	/// </summary>
	private bool CanInstanceResearch()
	{
		if(mdata == null)
		{
			return false;
		}

		if(mdata.need_building != null)
		{
			for(int i = 0; i < mdata.need_building.Length; i++)
			{
				GDSKit.research.composed_need_building nb = mdata.need_building[i];
				proto_structs.Building building = App.ProxyMgr.CityProxy.GetBuilding(nb.name);
				if(building == null || (long)building.level < nb.lv)
				{
					return false;
				}
			}
		}
		
		if(mdata.need_research != null)
		{
			for(int i = 0; i < mdata.need_research.Length; i++)
			{
				GDSKit.research.composed_need_research nr = mdata.need_research[i];
				int nowlv = App.ProxyMgr.ResearchProxy.GetResearchLevel(nr.name);
				if( nowlv < nr.lv)
				{
					return false;
				}
			}
		}
		return true;
	}

	private void OnBuildingDataChange(object param)
	{
		UpdateView();
	}

	private void OnJobDataChange(object param)
	{
		UpdateView();
	}

	private void OnResearchDataChange(object param)
	{
		UpdateView();
	}

	private void OnCityDataChange(object parma)
	{
		UpdateView();
	}

	private void HandSpeedUp()
	{
		if(job != null)
		{
			// The dialog receives the job id plus a callback that refreshes this view when it is
			// done.
			App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish, new Tupple<string,Action>(job.JobID, () =>
						{
						UpdateView();
						}));
		}
	}

	private void HandFreeSpeedUp()
	{
		if(job != null)
		{
			App.ProxyMgr.JobProxy.RequestInstantJob(job.JobID, () =>
						{
							UpdateView();
						});
		}
	}

	/// <summary>
	/// Picks the first research job in the list, the same first-match rule CheckIsUpgrading uses,
	/// and does nothing if there is none.
	/// </summary>
	private void HandJumpToSpeedUp()
	{
		JobVO researchJobVO = null;
		
		foreach (KeyValuePair<string, JobVO> kwp in App.ProxyMgr.JobProxy.Jobs)
		{
			if (kwp.Value.Type == JobVO.JobType.Research)
			{
				researchJobVO = kwp.Value;
				break;
			}
		}
		if (researchJobVO != null)
		{
			App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish, new Tupple<string, Action>(researchJobVO.JobID, () =>
						{
						UpdateView();
						}));
		}
	}
}
