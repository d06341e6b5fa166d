/*
 * Shows a building's info panel and fills the shared city info menu for it.
 * LoadSubBuildingInfoViewCor loads and instantiates the basic view prefab, then the preface prefab
 * named by prefaceViewPrefabName as its child. It then calls hdlAfterLoadSubViews and builds the
 * menu entries from the building data. SetData must run before that coroutine reaches
 * SetMenuItems, which reads the building's level. OnDestroy unloads whichever prefabs were loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class BaseBuildingInfoView : GUIView, ICityInfoView
{
    [UnityEngine.HideInInspector]
    public Action hdlInfoClicked;
    [UnityEngine.HideInInspector]
    public Action hdlUpgradeClicked;
    [UnityEngine.HideInInspector]
    public Action hdlCustomClicked;
    [UnityEngine.HideInInspector]
    public BasicBuildingInfoView basicBuildingInfoView;
    [UnityEngine.HideInInspector]
    public IBuildingPrefaceView prefaceView;
    public Action hdlAfterLoadSubViews;
    private BuildingInfoDisplayVO building;
    public string prefaceViewPrefabName = "BasePrefaceView";//子界面预设名字
    public void SetData(BuildingInfoDisplayVO building)
    {
        this.building = building;
    }

    public void OnUpdateBattleData()
    {
        // The view closes only when the own city is in battle and the building is in slot 5; a
        // null building keeps it open.
        if (App.ProxyMgr.BattleProxy.IsSelfCityInBattle())
        {
            if (this.building != null && this.building.slot == 5u)
            {
                App.GUIMgr.MainChrome.CloseCityInfoView();
            }
        }
    }

    private void SetMenuItems()
    {
        List<CityInfoMenu.CityInfoMenuItemInfo> menuItems = new List<CityInfoMenu.CityInfoMenuItemInfo>();
        menuItems.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.info", "icon_btn_info", null, this.hdlInfoClicked, null, true));
        // Level 0 gets the build label and higher levels the upgrade label; both entries invoke
        // hdlUpgradeClicked.
        if (this.building.lv > 0)
        {
            menuItems.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.upgrade", "icon_btn_update", null, this.hdlUpgradeClicked, null, true));
        }
        else
        {
            menuItems.Add(new CityInfoMenu.CityInfoMenuItemInfo("button.build", "icon_btn_build", null, this.hdlUpgradeClicked, null, true));
        }
        // The custom entry is added only when a handler is set, and its text and icon come from
        // the building data.
        if (this.hdlCustomClicked != null)
        {
            menuItems.Add(new CityInfoMenu.CityInfoMenuItemInfo(this.building.customMenuName, this.building.customMenuImg, null, this.hdlCustomClicked, "CityInfoViewCustomButton", true));
        }
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItems);
    }

    public UnityEngine.Object GetMenuItemTemplate()
    {
        return this.basicBuildingInfoView.menuItemTemplate;
    }

    public UnityEngine.GameObject GetMenuGo()
    {
        return this.basicBuildingInfoView.menuGo;
    }

    private IEnumerator LoadBasicBuildingInfoViewCor()
    {
        var viewLoader = new GoLoader("BasicBuildingInfoView");
        yield return viewLoader.Load();
        var view = (UnityEngine.GameObject)UnityEngine.MonoBehaviour.Instantiate(viewLoader.go);
        Utils.AddChildAndReset(this.gameObject, view, true, true);
        this.basicBuildingInfoView = view.GetComponent<BasicBuildingInfoView>();
    }

    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        // The basic view must exist first, because the preface view is parented under it.
        yield return this.LoadBasicBuildingInfoViewCor();

        var viewLoader = new GoLoader(prefaceViewPrefabName);
        yield return viewLoader.Load();
        var view = (UnityEngine.GameObject)UnityEngine.MonoBehaviour.Instantiate(viewLoader.go);
        Utils.AddChildAndReset(this.basicBuildingInfoView.gameObject, view, true, true);
        this.prefaceView = view.GetComponent<IBuildingPrefaceView>();
        // Called without a null check, so it must be assigned before loading.
        hdlAfterLoadSubViews();

        this.SetMenuItems();

    }
    #region ICityInfoView members
    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
    }
    #endregion

    void OnDestroy()
    {
		// Each prefab is unloaded only if its view component was assigned, using the name it was
		// loaded under.
		if (prefaceView != null)
        {
            //加载子界面已加载
			App.ResMgr.Unload(this.prefaceViewPrefabName, typeof(UnityEngine.GameObject));
        }

		if (this.basicBuildingInfoView != null)
        {
            App.ResMgr.Unload("BasicBuildingInfoView", typeof(UnityEngine.GameObject));
        }

    }
}
