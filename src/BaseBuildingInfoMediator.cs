/*
 * Shows the city info panel for one building and wires up its buttons. On open, the second element
 * of the object array parameter is taken as the display data and passed to the view. Once the view
 * reports its subviews loaded, the info, upgrade, custom and center buttons are wired. Each click
 * goes through GUIMgr.TriggerSingleClick and mostly opens a dialog or event menu, then closes the
 * city info view. Handler strings name a public method of this mediator, which is invoked by
 * reflection. A heartbeat keeps the city defense block current, but only after AfterLoadSubview
 * has flagged the building as the fortress.
 */
using System;
using System.Collections.Generic;

public class BaseBuildingInfoMediator<T> : Mediator<T> where T : BaseBuildingInfoView
{
    /// <summary>
    /// Display data from the last OnOpen. The customMenuUIID click sends this field, not the
    /// captured parameter, to the event menu.
    /// </summary>
    private BuildingInfoDisplayVO vo;
    /// <summary>
    /// Set by AfterLoadSubview. It gates the heartbeat refresh so UpdateCityDefense runs only after
    /// ShowCityDefense has been called for the fortress.
    /// </summary>
    private bool isExistCityDefense = false;
    public BaseBuildingInfoMediator():base()
    {
    }
    public override void OnRegister()
    {
        base.OnRegister();

		this.AddListener(EventId.BattleDataUpdated, this.OnBattleDataUpdated);
        this.AddListener(EventId.HeartBeat, this.OnHeartBeat);
    }

	private void OnBattleDataUpdated(object param)
	{
		this.View.OnUpdateBattleData();
	}

    public override void OnOpen (object param)
    {
        // The parameter must be an object array with at least two elements. Index 1 holds the
        // display data; any other type there leaves vo null.
        var paramArray = param as object[];
        this.vo = paramArray[1] as BuildingInfoDisplayVO;
        this.View.SetData(this.vo);

		// Button wiring waits until the view reports its subviews loaded, because it uses
		// basicBuildingInfoView.
		this.View.hdlAfterLoadSubViews = delegate
		{
			this.AfterLoadSubview(vo);
		};
    }

	public virtual void AfterLoadSubview(BuildingInfoDisplayVO building)
	{
		// A null centerBtnName passes through as null instead of being translated. The level is
		// shown as its plain decimal string.
		string btnName = building.centerBtnName == null ? null : DI18n.T(building.centerBtnName);
		this.View.basicBuildingInfoView.SetTexts(building.name, building.lv + string.Empty, btnName);

		// Item2 true opens the detail dialog for this slot in info-only mode.
		this.View.hdlInfoClicked = delegate
		{
			App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.BuildingMenuClicked, () =>
			{		
		       	App.GUIMgr.OpenDialog(GUIDialogId.BuildingDetail, new Tupple<uint, bool>
		       	                      { Item1 = building.slot, Item2 = true });
	        	App.GUIMgr.MainChrome.CloseCityInfoView();
			});
		};

		this.View.hdlUpgradeClicked = delegate 
		{ 
			App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.BuildingMenuClicked, () =>
	        {
				// Level 25 is the cap here. At 25 or above only a limit notice appears; below it
				// the detail dialog opens for the slot with Item2 false, i.e. in its normal build
				// or upgrade mode.
				if (building.lv >= 25u)
				{
					App.GUIMgr.OpenConfirmation(DI18n.T("popup.building_level_limit"));
				}
				else
				{
					App.GUIMgr.OpenDialog(GUIDialogId.BuildingDetail, new Tupple<uint, bool>
					              {Item1 = building.slot, Item2 = false});
					App.GUIMgr.MainChrome.CloseCityInfoView();
				}
			});
		};

        // The three custom-button branches each assign hdlCustomClicked, so when several apply the
        // last one wins: handler over customMenuDID over customMenuUIID.
        if (building.customMenuUIID != 0)
        {
            this.View.hdlCustomClicked = delegate 
            { 
				App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.BuildingMenuClicked, () =>
                {
                    App.GUIMgr.MainChrome.OpenEventMenu(new object[] { building.customMenuUIID, vo });
                    App.GUIMgr.MainChrome.CloseCityInfoView();
                });
            };
        }

        if (building.customMenuDID != 0)
        {
            this.View.hdlCustomClicked = delegate
            {
				App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.BuildingMenuClicked, () =>
                {
                    App.GUIMgr.OpenDialog(building.customMenuDID);
                    App.GUIMgr.MainChrome.CloseCityInfoView();
                });
            };
        }

        if (!string.IsNullOrEmpty(building.handler))
        {
            this.View.hdlCustomClicked = delegate
            {
				App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.BuildingMenuClicked, () =>
                {
                    // The handler string is split on '.', and the second piece must name a public
                    // parameterless method of the runtime type. For example "X.OpenResearchView"
                    // invokes OpenResearchView on this mediator.
                    var strArray = building.handler.Split('.');
                    this.GetType().GetMethod(strArray[1]).Invoke(this, null);
                });
            };
        }

        if (!string.IsNullOrEmpty(building.centerBtnHandler))
        {
            this.View.basicBuildingInfoView.hdlCenterBtnClicked = delegate 
            {
                App.GUIMgr.TriggerSingleClick(GUIMgr.SingleClickTriggerType.BuildingMenuClicked, () =>
                    {
                        var strArray = building.centerBtnHandler.Split('.');
                        this.GetType().GetMethod(strArray[1]).Invoke(this, null);
                    });
            };
        }
		// 判断是否存在 城防详情界面
        if (!string.IsNullOrEmpty(building.name) && building.name == "fortress")
        {
            // Only a building named "fortress" gets the city defense block. Every other building
            // clears the flag, so heartbeat updates from an earlier open don't continue.
            this.View.basicBuildingInfoView.ShowCityDefense();

            isExistCityDefense = true;
        }
        else
        {
            isExistCityDefense = false;
        }
    }

    private void OnHeartBeat(object param)
    {
        if (isExistCityDefense)
        {
            this.View.basicBuildingInfoView.UpdateCityDefense();
        }
    }


    public void OpenSquardCenter()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.SquadCenter, (uint)0, App.GUIMgr.MainChrome.Hide(), App.GUIMgr.MainChrome.Show());
    }

    public void OpenGeneralManageView()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.GeneralView, null, false});
    }

    public void OpenAllianceMembersView()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();

        // The info view is closed first in both cases. Players in an alliance get the members
        // menu; others are sent to the join-alliance guide.
        if (App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.AllianceView, null, false, AllianceFuncMenuId.Members });
        }
        else
        {
            App.ProxyMgr.PlayerProxy.GuideToJoinAlliance();
        }
    }

    public void OpenResearchView()
    {
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.MainChrome.OpenEventMenu(new object[] { GUIViewId.ResearchView });
    }

    public void OpenDefenseView()
    { 
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.OpenDialog(GUIDialogId.CityDefense);

    }

    //重建二级城市
    public void ReconstructionOutCity()
    {
        // Acts only in the outer city scene. Any satellite-city building job whose slot maps to
        // the current outer city index blocks the reset dialog and shows a notice instead. For
        // example, with current index 2, a job on a slot that maps to 2 blocks it.
        if (App.SceneMgr.IsInOuterCityScene)
        {
            List<JobVO> jubList = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.SatelliteCityBuilding);
            bool CanOpenDialog = true;
            int outCityIndex = OuterCityView.Current.outerCityIndex;
            for (int index = 0; index < jubList.Count; ++index)
            {
                JobVO job = jubList[index];
                uint slotindex = job.GetSlotId();
                int casetleIndex = App.ProxyMgr.OuterCityProxy.SlotIDToCityIndex(slotindex);
                if(casetleIndex == outCityIndex)
                {
                    CanOpenDialog = false;
                }

            }

            if(CanOpenDialog)
            {
                App.GUIMgr.OpenDialog(GUIDialogId.OuterCityReset, outCityIndex);
            }
            else
            {
                App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.cannot_rebuild_buidling_secondarycity"));
            }

        }
    }

    // 部队详情
    public void OpenMassInfoView()
    { 
        App.GUIMgr.MainChrome.CloseCityInfoView();
        App.GUIMgr.OpenDialog(GUIDialogId.MassList);
    }
}
