/*
 * Displays one building row in the build dialog and passes its four button clicks to delegates set
 * by the owner. Init must run before SetData, because Init caches the proxies that SetData reads,
 * localizes the speed-up labels and binds the click handlers. SetData loads the config for the
 * building's next level and chooses one of three layouts: capped, upgrading (progress bar and a
 * speed-up button) or idle (build button, duration and requirements). UpdateProgress can then be
 * called again and again to refresh an upgrading row's timer.
 */
using UnityEngine;

/// <summary>
/// 建设对话框显示的条目.
/// </summary>
public class BuildingListItem : MonoBehaviour {
    /// <summary>
    /// Each private click handler calls its delegate directly with the clicked GameObject, so the
    /// owner has to assign these before any click.
    /// </summary>
    public UIEventListener.VoidDelegate CallbackJump;
    public UIEventListener.VoidDelegate CallbackBuild;
    public UIEventListener.VoidDelegate CallbackAccelerate;
    public UIEventListener.VoidDelegate CallbackFreeSpeedUp;

    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelOuterCity;
    public UILabel labelDuration;
    public LoadTexture textureIcon;
    public UIButton buttonJump;
    public UIButton buttonBuild;
    public UIButton buttonAccelrate;
    public UIButton buttonFreeSpeedUp;
    public UIProgressBar progressBuild;
    public UILabel labelRemainingTime;
    public Transform transRequirementRoot;

    /// <summary>
    /// buildingData is the config row for the level after buildingInfo.level, not for the current
    /// level.
    /// </summary>
    private proto_structs.Building buildingInfo;
    private GDSKit.city_building buildingData;

    // Proxy
    private CityProxy cityProxy;
    private JobProxy jobProxy;
    private RequirementProxy requireProxy;

    public void Init() {
        cityProxy = App.ProxyMgr.CityProxy;
        jobProxy = App.ProxyMgr.JobProxy;
        requireProxy = App.ProxyMgr.RequirementProxy;

        // The true argument also finds labels on inactive children, since SetData hides and shows
        // this button.
        var buildingStatusBtnLabel = buttonAccelrate.GetComponentInChildren<UILabel>(true);
        buildingStatusBtnLabel.text = DI18n.T("button.speedup");

        var freeSpeedUpButtonLabel = buttonFreeSpeedUp.GetComponentInChildren<UILabel>(true);
        freeSpeedUpButtonLabel.text = DI18n.T("button.free_speedup");

        UIEventListener.Get(buttonJump.gameObject).onClick = OnJumpClick;
        UIEventListener.Get(buttonBuild.gameObject).onClick = OnBuildClick;
        UIEventListener.Get(buttonAccelrate.gameObject).onClick = OnAccelerateClick;
        UIEventListener.Get(buttonFreeSpeedUp.gameObject).onClick = OnFreeSpeedUpClick;
    }

    public void SetData(proto_structs.Building buildingInfo, bool isMainCity) {
        // Both the level label and the config lookup use the next level, so the row describes what
        // the upgrade will produce.
        var nextLevel = BuildingListUtil.GetNextLevel(buildingInfo.level);
        this.buildingInfo = buildingInfo;
        buildingData = GDSKit.city_building.GetInstance(buildingInfo.name, nextLevel);

        labelName.text = DI18n.T("building." + buildingData.name + ".name");
        labelLevel.text = string.Format("[c4b596]{0}[-]:[f0c067]{1}[-]", DI18n.T("common.level"), nextLevel);
        textureIcon.spriteName = "building_icon_" + buildingData.name;

        // The outer-city label appears only for buildings outside the main city. It shows the
        // localized name for the city index derived from the slot.
        labelOuterCity.gameObject.SetActive(!isMainCity);

        if (!isMainCity) {
            var outerCityIndex = App.ProxyMgr.OuterCityProxy.SlotIDToCityIndex(buildingInfo.slot);
            labelOuterCity.text = DI18n.T(string.Format("building.secondarycity_{0}.name", outerCityIndex));
        }

        // A building whose current level equals this cap gets a visible but disabled build button
        // and no other controls. The early return skips the job and requirement checks.
        var buildingLimitLevel = 25u;
        if (buildingInfo.level == buildingLimitLevel) {
            buttonBuild.gameObject.SetActive(true);
            buttonBuild.isEnabled = false;

            buttonAccelrate.gameObject.SetActive(false);
            buttonFreeSpeedUp.gameObject.SetActive(false);
            labelDuration.gameObject.SetActive(false);
            transRequirementRoot.gameObject.SetActive(false);
            progressBuild.gameObject.SetActive(false);
            return;
        }

        if (cityProxy.IsInBuilding(buildingInfo.slot)) {
            // 正在升级中
            buttonBuild.gameObject.SetActive(false);
            JobVO job = jobProxy.GetJobBySlotId(buildingInfo.slot);
            // Exactly one of the two speed-up buttons is visible, chosen by the job's FreeSpeedup
            // flag.
            buttonAccelrate.gameObject.SetActive(!job.FreeSpeedup);
            buttonFreeSpeedUp.gameObject.SetActive(job.FreeSpeedup);
            labelDuration.gameObject.SetActive(false);
            transRequirementRoot.gameObject.SetActive(false);
            progressBuild.gameObject.SetActive(true);

            UpdateProgress();
        } else {
            // 可以开始升级
            buttonBuild.gameObject.SetActive(true);
            buttonBuild.isEnabled = true;
            var buildingStatusBtnLabel = buttonBuild.GetComponentInChildren<UILabel>();
            buildingStatusBtnLabel.text = nextLevel == 1 ? DI18n.T("button.build") : DI18n.T("button.upgrade");

            buttonAccelrate.gameObject.SetActive(false);
            buttonFreeSpeedUp.gameObject.SetActive(false);
            labelDuration.gameObject.SetActive(true);
            // Shows cityProxy.GetNeedTime for the config's need_time, the same figure
            // UpdateProgress divides by.
            labelDuration.text = TimeFormatter.FormatH2M2S2Trim(cityProxy.GetNeedTime(buildingData.need_time));
            transRequirementRoot.gameObject.SetActive(true);
            progressBuild.gameObject.SetActive(false);

            var checkResult = requireProxy.CheckBuildingReq(buildingInfo.name, nextLevel, buildingInfo.slot);
            // The alliance check below runs after this assignment. For rallypoint and market, the
            // button is enabled only when the requirements pass and the player has an alliance.
            buttonBuild.isEnabled = checkResult.isOk;
            SetRequirementData(checkResult);

            // rallypoint & market 需要检查是否在联盟中
            if (buildingInfo.name == "rallypoint" || buildingInfo.name == "market") {
                buttonBuild.isEnabled = buttonBuild.isEnabled && App.ProxyMgr.AllianceProxy.HasAlliance();
            }
        }
    }

    /// <summary>
    /// 若正在排队中，更新进度信息。
    /// </summary>
    public void UpdateProgress() {
        if (cityProxy.IsInBuilding(buildingInfo.slot)) {
            var job = jobProxy.GetJobBySlotId(buildingInfo.slot);

            // This is the ratio of remaining time to total time, so the bar falls toward 0 as the
            // job ends; for example, 30 s left of 120 s gives 0.25.
            progressBuild.value = job.TimeRemain * 1.0f / cityProxy.GetNeedTime(buildingData.need_time);
            labelRemainingTime.text = TimeFormatter.FormatH2M2S2Trim(job.TimeRemain);

            // Swaps the paid button for the free one once the job becomes eligible; the reverse
            // swap is never made here.
            if (buttonAccelrate.gameObject.activeSelf && job.FreeSpeedup) {
                buttonFreeSpeedUp.gameObject.SetActive(true);
                buttonAccelrate.gameObject.SetActive(false);
            }
        }
    }

    public proto_structs.Building BuildingInfo {
        get {
            return buildingInfo;
        }
    }

    /// <summary>
    /// 设置升级建筑依赖项数据
    /// </summary>
    /// <param name="checkResult">升级依赖数据</param>
    private void SetRequirementData(RequirementProxy.CheckResult checkResult) {
        // The requirement views are the existing children, each expected to carry a
        // RequirementViewItem. Child i shows dependency i and extra children are hidden, so with 3
        // children and 2 dependencies the third is hidden. Dependencies beyond the child count get
        // no view.
        for (int i = 0; i < transRequirementRoot.childCount; i++) {
            var child = transRequirementRoot.GetChild(i);
            var view = child.GetComponent<RequirementViewItem>();

            if (i < checkResult.dependencies.Count) {
                var r = checkResult.dependencies[i];
                view.gameObject.SetActive(true);
                view.SetData(r);
            } else {
                view.gameObject.SetActive(false);
            }
        }
    }

    private void OnJumpClick(GameObject go) {
        CallbackJump(go);
    }

    private void OnBuildClick(GameObject go) {
        CallbackBuild(go);
    }

    private void OnAccelerateClick(GameObject go) {
        CallbackAccelerate(go);
    }

    private void OnFreeSpeedUpClick(GameObject go) {
        CallbackFreeSpeedUp(go);
    }
}
