/*
 * Connects the building list dialog to the game's proxies. On open it assigns five click
 * callbacks, initializes the view, applies an optional menu status and fills the view; on removal
 * it clears the callbacks and disposes the view. Row handlers find their BuildingListItem from the
 * clicked object. They then jump to the building's slot, start an upgrade, open the instant-finish
 * dialog or request a free speed-up, refreshing the view when those requests call back. A listener
 * for removed building jobs also refreshes the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GDSKit;

public class BuildingListMediator : Mediator<BuildingListDialog> {

    private CityProxy cityProxy;
    private JobProxy jobProxy;
    private OuterCityProxy outerCityProxy;

    public override void OnRegister () {
        base.OnRegister ();
        cityProxy = App.ProxyMgr.CityProxy;
        jobProxy = App.ProxyMgr.JobProxy;
        outerCityProxy = App.ProxyMgr.OuterCityProxy;

        AddListener (EventId.OneJobRemoving, OnJobRemoving);
    }

    public override void OnOpen (object param) {
        base.OnOpen (param);

        View.CallbackJump = OnJumpClick;
        View.CallbackBuild = OnBuildClick;
        View.CallbackAccelerate = OnAccelerateClick;
        View.CallbackFreeSpeedUp = OnFreeSpeedUpClick;
        View.CallbackCreateOuterCity = OnCreateOuterCityClick;

        View.Init ();

        if (param != null) {
            // param is unboxed to int before the enum cast; for example, a boxed 2 selects the
            // menu status whose value is 2.
            var menuStatus = (BuildingListMenuStatus)(int)param;
            View.SetMenuStatus (menuStatus);
        }

        View.SetData ();
    }

    public override void OnRemove () {
        base.OnRemove ();
        View.CallbackJump = null;
        View.CallbackBuild = null;
        View.CallbackAccelerate = null;
        View.CallbackFreeSpeedUp = null;
        View.CallbackCreateOuterCity = null;
        View.Dispose ();
    }

    #region Action

    private void OnJumpClick(GameObject go) {
        var item = go.GetComponentInParent<BuildingListItem>();
        // The item is found before the dialogs close, and its slot is read inside the close
        // callback.
        App.GUIMgr.CloseAllDialogs(() => {
            var slot = item.BuildingInfo.slot;

            // A main-city slot switches to the city scene first when another scene is active. An
            // outer-city slot switches only when another scene is active or the current outer-city
            // view shows a different index. In every path the slot click is posted, from the
            // switch callback when a switch happens.
            if (outerCityProxy.IsSlotInMainCity(slot) && !App.SceneMgr.IsInCityScene) {
                // 本次需要切换到主城场景
                GameUtils.SwitchToCityScene(null, () => {
                    App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, (int)slot);
                });

            } else if (outerCityProxy.IsSlotInOuterCityByType(slot)) {
                var outerCityIndex = outerCityProxy.SlotIDToCityIndex(slot);

                if (!App.SceneMgr.IsInOuterCityScene || OuterCityView.Current.outerCityIndex != outerCityIndex) {
                    // 目标slot为外城slot。若与目标场不一致，则切换到外城，否则直接点击相应slot
                    GameUtils.SwitchToOuterCity(outerCityIndex, null, () => {
                        App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, (int)slot);
                    });
                } else {
                    App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, (int)slot);
                }
            } else {
                App.EventMgr.Post(EventId.CityViewInteractiveClickTheSlot, (int)slot);
            }
        });
    }

    private void OnBuildClick(GameObject go) {
        var item = go.GetComponentInParent<BuildingListItem>();
        List<JobVO> buildingJob = App.ProxyMgr.JobProxy.GetBuildingJob();
        // A null job list, or fewer jobs than BuildingMaxJobCount, means a queue place is free.
        // With a maximum of 2 and one running job the upgrade is requested; with two jobs the
        // instant-finish dialog opens for the job chosen by GetMinFinshTimeJob.
        if (buildingJob == null || buildingJob.Count < App.ProxyMgr.JobProxy.BuildingMaxJobCount ) {
            cityProxy.UpgradeBuilding(item.BuildingInfo.slot, View.RefreshData, View.RefreshData);
        } else {
            JobVO job = App.ProxyMgr.JobProxy.GetMinFinshTimeJob (buildingJob);
            Tupple<string,Action> data = new Tupple<string,Action>(job.JobID, () => {
                View.RefreshData();
            });
            // Unlike OnAccelerateClick, the dialog param here is a two-element array holding the
            // job tuple and true.
            App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish,new object[2]{data,true});
        }       
    }

    private void OnAccelerateClick(GameObject go) {
        var item = go.GetComponentInParent<BuildingListItem>();
        JobVO job = jobProxy.GetJobBySlotId(item.BuildingInfo.slot);
        if (job != null)
        {
            Tupple<string,Action> data = new Tupple<string,Action>(job.JobID, () => {
                View.RefreshData();
            });
            App.GUIMgr.OpenDialog(GUIDialogId.InstantFinish,data);
        }
    }

    private void OnFreeSpeedUpClick(GameObject go) {
        var item = go.GetComponentInParent<BuildingListItem>();
        JobVO job = jobProxy.GetJobBySlotId(item.BuildingInfo.slot);
        if (job != null) {
            // Requests the instant finish directly without opening a dialog.
            App.ProxyMgr.JobProxy.RequestInstantJob(job.JobID, () => {
                View.RefreshData();
            });
        }
    }

    private void OnCreateOuterCityClick(GameObject go) {
        App.GUIMgr.CloseAllDialogs(() => {
            App.GUIMgr.OpenDialog(GUIDialogId.OuterCityCreate, 1);
        });
    }

    #endregion

    private void OnJobRemoving(object param) {
        JobVO job = param as JobVO;
        if (job != null && job.IsBuildingJob) {
            View.RefreshData(); // 通过刷新数据，让已建造完成的条目消失，改为建造中
        }
    }

    /// <summary>
    /// 根据slot信息判断是否为主城/城外，并取相应类型job返回，没有则返回null
    /// </summary>
    private JobVO GetSameTypeBuildingJob(uint slot) {
        // The order of GetBuildingJob decides which job is returned when several jobs match the
        // slot's location.
        bool isMainCity = outerCityProxy.IsSlotInMainCity(slot);
        var jobs = jobProxy.GetBuildingJob();
        for (int i = 0; i < jobs.Count; i++) {
            var job = jobs[i];
            if (isMainCity && job.Type == JobVO.JobType.Building) {
                return job;
            }
            if (!isMainCity && job.Type == JobVO.JobType.SatelliteCityBuilding) {
                return job;
            }
        }
        return null;
    }
}
