/*
 * Drives the bottom chrome menu: it shows or hides a set of scene buttons depending on which scene
 * is active, and acts on their clicks. InitMenu sets the labels and slide animations, applies the
 * first layout through SetState, and sets the map button's tint. After that, SetState picks a
 * button layout on each scene change, keyed by scene ID and, for battles, by the battle's run
 * type. The _switchSceneEnabled flag blocks repeated scene-switch clicks: a click clears it, and
 * only EnableSwitchSceneButton or the below-unlock-level branch sets it back. is_unlock_color
 * records whether the map button has its unlocked tint, which stops later heartbeat checks from
 * changing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapMenu : ChromeIconsMenu
{
    /// <summary>
    /// Per-resource snapshot used by OnCollectAll: the amount before collecting, the amount after,
    /// the storage cap and the collectable amount, kept across the asynchronous collect call.
    /// </summary>
    public class ResStatus
    {
        public int collectable;
        public ulong pre;
        public ulong cur;
        public ulong capacity;
    }

    public GameObject btnSwitchSceneBG;
    public UIButton btnSwitchSceneMap;
    public UIButton btnSwitchSceneCity;
    public UIButton btnResource;
    public UIToggle tglBookmark;
    public UILabel lblBookmark;
    public UIButton btnTopMap;
    public UIButton btnBaseMap;
    public UIButton btnAlliance;
    public GameObject goAllianceNotify;
    public GameObject goAllianceGiftNotify;
    public GameObject goEnterAllianceNotify;
    public GameObject enter_map_effect_template;
    public UIButton btnGeneral;
    public GameObject goGeneralNotify;
    public Color color_hover;
    public Color color_pressed;
    private GameObject obj_map_effect;
    private bool is_unlock_color = false;

    /// <summary>
    /// Cleared by each accepted scene-switch click, so further clicks are ignored until something
    /// sets it true again.
    /// </summary>
    private bool _switchSceneEnabled = true;
    
    public override void InitMenu(Chrome chrome)
    {
        base.InitMenu(chrome);

        // Applies the layout for the scene already current when the menu is built; later changes
        // arrive through SetState from outside.
        SetState(new Tupple<SceneId, object>(App.SceneMgr.CurrentSceneId, null));

        var anchor = GetComponent<GUIAnchor>();
        // The menu slides up from one anchor height below its rest position when opening, and back
        // down by the same amount when closing.
        openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(0, -anchor.Height), new Vector2(), openDuration);
        closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(), new Vector2(0, -anchor.Height), closeDuration);

        btnSwitchSceneCity.title.text = DI18n.T("button.citymap");
        btnSwitchSceneMap.title.text = DI18n.T("button.worldmap");
        lblBookmark.text = DI18n.T("button.bookmark");
        btnResource.title.text = DI18n.T("button.collect");
        btnTopMap.title.text = DI18n.T("button.top_map");
        btnBaseMap.title.text = DI18n.T("button.worldmap");
        btnAlliance.title.text = DI18n.T("button.alliance");
        btnGeneral.title.text = DI18n.T("button.general");

        // Marks the bookmark label's anchor dirty after its text is replaced, so its layout is
        // recomputed.
        lblBookmark.gameObject.GetComponent<GUIAnchor>().SetDirty();
        FTEMask.AddTrigger("MapButton", btnSwitchSceneMap.gameObject);
        FTEMask.AddTrigger("CityButton", btnSwitchSceneCity.gameObject);

        // The first tint depends only on level. If it picks the unlocked tint, is_unlock_color is
        // already true and the UpdateMapButtonState call below returns without checking the FTE
        // record.
        if (App.ProxyMgr.PlayerProxy.player.level < App.ProxyMgr.MapProxy.unlock_level)
        {
            SetLockColor();
        }
        else
        {
            SetUnlockColor();
        }
        UpdateMapButtonState();
    }

    public void DisableSwitchSceneButton()
    {
        _switchSceneEnabled = false;
    }

    public void EnableSwitchSceneButton()
    {
        _switchSceneEnabled = true;
    }

    /// <summary>
    /// Expects Item1 to be the scene ID. For the three wild and PvP-city battle scenes, Item2 must
    /// be that scene's argument object carrying retp. Scene IDs not listed here leave the button
    /// layout as it was.
    /// </summary>
    public void SetState(Tupple<SceneId, object> arg)
    {
        if (arg.Item1 == SceneId.scn_map)
        {
            SwitchToMapStyle();
        }
        else if (arg.Item1 == SceneId.scn_city)
        {
            SwitchToCityStyle();
        }
        else if (arg.Item1 == SceneId.scn_pvp_city)
        {
            // REALTIME shows the button that leads to the world map; PLAYBACK hides every scene
            // button. Any other run type leaves the layout untouched.
            var type = (arg.Item2 as ScenePvP_CITY.PVPCityArg).retp;
            if (type == BattleV3.RunType.REALTIME)
            {
                SwitchToBattleRealtimeStyle();
            }
            else if (type == BattleV3.RunType.PLAYBACK)
            {
                SwitchToBattlePlaybackStyle();
            }
        }
        else if (arg.Item1 == SceneId.scn_pve_wild)
        {
            var type = (arg.Item2 as ScenePvE.PVEWildArg).retp;
            if (type == BattleV3.RunType.REALTIME)
            {
                SwitchToBattleRealtimeStyle();
            }
            else if (type == BattleV3.RunType.PLAYBACK)
            {
                SwitchToBattlePlaybackStyle();
            }
        }
        else if (arg.Item1 == SceneId.scn_pvp_wild)
        {
            var type = (arg.Item2 as ScenePvP_Wild.PVPWildArg).retp;
            if (type == BattleV3.RunType.REALTIME)
            {
                SwitchToBattleRealtimeStyle();
            }
            else if (type == BattleV3.RunType.PLAYBACK)
            {
                SwitchToBattlePlaybackStyle();
            }
        }
        else if (arg.Item1 == SceneId.scn_outer_city)
        {
            SwitchToOuterCityStyle();
        }
        else if (arg.Item1 == SceneId.scn_pvp_arena)
        {
            // Alway playback for arena
            SwitchToBattlePlaybackStyle();
        }

        // Runs after every branch, so the bookmark toggle ends up hidden even in the map and
        // outer-city styles that had just shown it.
        tglBookmark.gameObject.SetActive(false);
    }


    /// <summary>
    /// Each style sets every scene button explicitly, so the result does not depend on the style
    /// that came before.
    /// </summary>
    private void SwitchToCityStyle()
    {
        btnSwitchSceneBG.gameObject.SetActive(true);
        btnSwitchSceneMap.gameObject.SetActive(true);
        btnSwitchSceneCity.gameObject.SetActive(false);
        tglBookmark.gameObject.SetActive(false);
        btnResource.gameObject.SetActive(true);
        btnTopMap.gameObject.SetActive(false);
        btnBaseMap.gameObject.SetActive(false);
        btnAlliance.gameObject.SetActive(true);
        btnGeneral.gameObject.SetActive(true);
    }

    private void SwitchToOuterCityStyle()
    {
        btnSwitchSceneBG.gameObject.SetActive(true);
        btnSwitchSceneMap.gameObject.SetActive(false);
        btnSwitchSceneCity.gameObject.SetActive(true);
        tglBookmark.gameObject.SetActive(true);
        btnResource.gameObject.SetActive(true);
        btnTopMap.gameObject.SetActive(false);
        btnBaseMap.gameObject.SetActive(false);
        btnAlliance.gameObject.SetActive(true);
        btnGeneral.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// In the map scene the top-map button starts visible and the base-map button hidden; the
    /// mediator swaps the two as the map changes LOD.
    /// </summary>
    private void SwitchToMapStyle()
    {
        btnSwitchSceneBG.gameObject.SetActive(true);
        btnSwitchSceneMap.gameObject.SetActive(false);
        btnSwitchSceneCity.gameObject.SetActive(true);
        tglBookmark.gameObject.SetActive(true);
        btnResource.gameObject.SetActive(false);
        btnTopMap.gameObject.SetActive(true);
        btnBaseMap.gameObject.SetActive(false);
        btnAlliance.gameObject.SetActive(true);
        btnGeneral.gameObject.SetActive(true);
    }

    private void SwitchToBattleRealtimeStyle()
    {
        btnSwitchSceneBG.gameObject.SetActive(true);
        btnSwitchSceneMap.gameObject.SetActive(true);
        btnSwitchSceneCity.gameObject.SetActive(false);
        tglBookmark.gameObject.SetActive(false);
        btnResource.gameObject.SetActive(false);
        btnTopMap.gameObject.SetActive(false);
        btnBaseMap.gameObject.SetActive(false);
        btnAlliance.gameObject.SetActive(false);
        btnGeneral.gameObject.SetActive(false);
    }

    /// <summary>
    /// Used for replays and the arena, where no scene-switch, resource, alliance or general button
    /// is shown.
    /// </summary>
    private void SwitchToBattlePlaybackStyle()
    {
        btnSwitchSceneBG.gameObject.SetActive(false);
        btnSwitchSceneMap.gameObject.SetActive(false);
        btnSwitchSceneCity.gameObject.SetActive(false);
        tglBookmark.gameObject.SetActive(false);
        btnResource.gameObject.SetActive(false);
        btnAlliance.gameObject.SetActive(false);
        btnGeneral.gameObject.SetActive(false);
        btnTopMap.gameObject.SetActive(false);
        btnBaseMap.gameObject.SetActive(false);
        btnAlliance.gameObject.SetActive(false);
        btnGeneral.gameObject.SetActive(false);
    }

    /// <summary>
    /// Asserts that a battle scene is active and that a battle view exists before ending the
    /// current battle with that view's own data.
    /// </summary>
    public void OnBtnExitReplayClicked()
    {
        Utils.Assert(App.SceneMgr.IsInBattleScene, string.Empty);
        // exit replay
        Utils.AssertNotNull(BattleV3.BattleViewNew.Instance);
        BattleV3.BattleViewNew.Instance.EndBattle(BattleV3.BattleViewNew.Instance.BattleData, true);
    }

    /// <summary>
    /// The same button leads to the world map from city or battle scenes, and back to the city from
    /// the map or outer-city scenes. In a scene outside these, the flag stays cleared and no switch
    /// happens.
    /// </summary>
    public void OnBtnSwitchSceneClicked()
    {
        if (!_switchSceneEnabled)
        {
            return;
        }

        DisableSwitchSceneButton();

        // In city or battle scene.
        if (App.SceneMgr.IsInCityScene || App.SceneMgr.IsInBattleScene)
        {
            // In a realtime battle that has data, the map opens focused on the battle's tile, with
            // x and y converted by int casts; otherwise the map opens with default arguments.
            if (null != BattleV3.BattleViewNew.Instance
                && BattleV3.BattleViewNew.Instance.RunType == BattleV3.RunType.REALTIME
                && BattleV3.BattleViewNew.Instance.BattleData != null)
            {
                var arg = new SceneMap.EnterArg();
                arg.action = SceneMap.EnterArg.Action.FocusOnTile;
                var x = BattleV3.BattleViewNew.Instance.BattleData.x;
                var y = BattleV3.BattleViewNew.Instance.BattleData.y;
                arg.coord = new Coord((int)x, (int)y);
                GameUtils.SwitchToMapScene(arg);
            }
            else
            {
                GameUtils.SwitchToMapScene();
            }

            // Below the map unlock level the flag is set back at once, so the next click is
            // accepted without waiting for EnableSwitchSceneButton.
            if (App.ProxyMgr.PlayerProxy.player.level < App.ProxyMgr.MapProxy.unlock_level)
            {
                _switchSceneEnabled = true;
            }
        }
        else if (App.SceneMgr.IsInMapScene)
        {
            GameUtils.SwitchToCityScene();
        }
        else if (App.SceneMgr.IsInOuterCityScene)
        {
            GameUtils.SwitchToCityScene();
        }
    }

    /// <summary>
    /// Goes straight to SceneMgr instead of GameUtils. It does nothing when switching is blocked or
    /// the map is already showing.
    /// </summary>
    public void Switch2Map()
    {
        if (!_switchSceneEnabled || App.SceneMgr.IsInMapScene)
        {
            return;
        }

        DisableSwitchSceneButton();
        App.SceneMgr.SwitchToScene(SceneId.scn_map);
    }

    /// <summary>
    /// Follows the toggle's current value: checked opens the bookmark view, unchecked closes it.
    /// </summary>
    public void OnToggleBookmarkValueChanged()
    {
        if (tglBookmark.value)
        {
            App.GUIMgr.MainChrome.OpenBookmarkView(GUIViewId.BookmarkView);
        }
        else
        {
            App.GUIMgr.MainChrome.CloseBookmarkView();
        }
    }

    /// <summary>
    /// Players with an alliance get the alliance view on its info page; others are sent through the
    /// join-alliance guide.
    /// </summary>
    public void OnAllianceClick()
    {
        if (App.ProxyMgr.AllianceProxy.HasAlliance())
        {
            App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.AllianceView, null, false, AllianceFuncMenuId.Info);
        }
        else
        {
            App.ProxyMgr.PlayerProxy.GuideToJoinAlliance();
        }
    }

    public void OnGeneralClick()
    {
        // Only Item1 is set; the tuple goes to the general view as its parameter, with
        // "general_level" in its first slot.
        var hat = new Tupple<string, string, string>();
        hat.Item1 = "general_level";
        App.GUIMgr.MainChrome.OpenEventMenu(GUIViewId.GeneralView, hat, false);
    }
    /// <summary>
    /// The mediator calls this on each heartbeat; each badge shows exactly when its UpgradeHintFunc
    /// check returns true.
    /// </summary>
    public void UpdateNotifyFlag()
    {
        var allianceTip = UpgradeHintFunc.HasAllianceUpgradableFlag();
        var generalTip = UpgradeHintFunc.HasUpgradableGeneral();
        var allianceGiftTip = UpgradeHintFunc.HasAllianceGiftFlag();

        goAllianceNotify.SetActive(allianceTip);
        goGeneralNotify.SetActive(generalTip);
        goAllianceGiftNotify.SetActive(allianceGiftTip);
    }

    /// <summary>
    /// Returns at once while a trigger FTE runs or after the unlocked tint is applied, so through
    /// this method the tint only moves from locked to unlocked. Unlocking needs both the required
    /// level and a stored MapSceneUnlock FTE record.
    /// </summary>
    public void UpdateMapButtonState()
    {
        if (AppEnv.IsTriggerFTE || is_unlock_color)
            return;
        if (App.ProxyMgr.PlayerProxy.player.level >= App.ProxyMgr.MapProxy.unlock_level
        && App.ProxyMgr.ApplicationProxy.CheckTriggerFTERecord(TriggerFTE.MapSceneUnlock.ToString()))
        {
            SetUnlockColor();
        }
        else
        {
            SetLockColor();
        }
    }

    /// <summary>
    /// Snapshots every resource, warns about full ones, and skips the server call only when all
    /// three are full. The collect callback then compares the new amounts to the snapshot to decide
    /// which collect animations to post.
    /// </summary>
    public void OnCollectAll()
    {
        // 记录采集前各类资源的数值
        var cityProxy = App.ProxyMgr.CityProxy;

        // 收集目标资源
        int woodCount = cityProxy.GetResCollectableOfType(CityProxy.ResType.WOOD);
        int silverCount = cityProxy.GetResCollectableOfType(CityProxy.ResType.SILVER);
        int foodCount = cityProxy.GetResCollectableOfType(CityProxy.ResType.FOOD);

        var types = new List<CityProxy.ResType>
        {
            CityProxy.ResType.FOOD, 
            CityProxy.ResType.SILVER,
            CityProxy.ResType.WOOD
        };

        var resDict = new Dictionary<CityProxy.ResType, ResStatus>();

        // resources capacity been full can't collect any resources
        var fullResList = new List<CityProxy.ResType>();

        // A type counts as full when its current amount is at or above its capacity; for example,
        // 5000 of 5000 wood is full, but 4999 is not.
        foreach (var type in types)
        {
            var status = new ResStatus();
            status.capacity = cityProxy.GetResourceCapacity(type);
            status.pre = cityProxy.GetResource(type);
            status.collectable = cityProxy.GetResCollectableOfType(type);
            resDict.Add(type, status);

            if (status.pre >= status.capacity)
            {
                fullResList.Add(type);
            }
        }

        // resources capacity been full tips
        if (fullResList.Count > 0)
        {
            var resourceTypeList = new List<string>();

            foreach (var type in fullResList)
            {
                resourceTypeList.Add(DI18n.T("common." + type));
            }

            // Each full type's name is localized through "common." plus the enum name, and the
            // names are joined with commas into the toaster's resourceTypeList parameter.
            var tips = new Dictionary<string, object>
            {
                {"resourceTypeList", string.Join(",", resourceTypeList.ToArray())}
            };

            App.GUIMgr.ShowTextToaster(DI18n.T("popup.resources-at-full-capacity", tips));
        }

        // all resource  been full
        if (fullResList.Count >= types.Count)
        {
            return;
        }

        // 开始收集资源
        int cityIndex = App.SceneMgr.IsInOuterCityScene ? OuterCityView.Current.outerCityIndex : 0;
        // In the outer-city scene the collect targets the open outer city's index; everywhere else
        // index 0 is used.
        App.ProxyMgr.CityProxy.CollectAll(cityIndex,
            () =>
            {
                // 在资源收集完毕后，统计各类资源的收获量
                foreach (var type in types)
                {
                    // Runs inside the callback, so cur reflects the amounts after collecting;
                    // these are the same ResStatus objects in resDict that were filled before the
                    // request.
                    var status = resDict[type];
                    status.cur = cityProxy.GetResource(type);
                }

                // 播放各类收集资源的动画
                foreach (var type in types)
                {
                    var status = resDict[type];
                    // Only types whose amount actually rose get a CollectResources event; a type
                    // whose amount did not rise gets no animation.
                    if (status.cur > status.pre)
                    {
                        App.EventMgr.Post(EventId.CollectResources, type);
                    }
                }
            });
    }

    /// <summary>
    /// The join-alliance badge shows only when the player is not under alliance sanction, has
    /// reached the alliance level limit, and has no alliance ID.
    /// </summary>
    public void UpdateEnterAllianceTip()
    {
        Utils.SetActive(goEnterAllianceNotify, 
            !App.ProxyMgr.PlayerProxy.IsInAllianceSanction() && 
            App.ProxyMgr.PlayerProxy.player.level >= App.ProxyMgr.AllianceProxy.alliancePlayerLimitedLevel && 
            string.IsNullOrEmpty(App.ProxyMgr.PlayerProxy.player.allianceId));
    }

    /// <summary>
    /// Each call instantiates a new effect and overwrites obj_map_effect. The effect is parented to
    /// the map button at local x -97, scaled 1.4 in x and y, and the unlocked tint is applied along
    /// with it.
    /// </summary>
    public void CreateMapUnlockEffect()
    {
        obj_map_effect = (GameObject)Object.Instantiate(enter_map_effect_template);
        Utils.AddChild(btnSwitchSceneMap.gameObject, obj_map_effect);
        obj_map_effect.transform.localPosition = new Vector3(-97, 0, 0);
        obj_map_effect.transform.localScale = new Vector3(1.4f, 1.4f);
        SetUnlockColor();
    }

    /// <summary>
    /// Destroys only the most recent effect that CreateMapUnlockEffect created.
    /// </summary>
    public void DestroyMapUnlockEffect()
    {
        if (obj_map_effect != null)
        {
            Destroy(obj_map_effect);
        }
    }

    /// <summary>
    /// Also sets the flag that makes UpdateMapButtonState stop re-evaluating.
    /// </summary>
    private void SetUnlockColor()
    {
        btnSwitchSceneMap.hover = color_hover;
        btnSwitchSceneMap.defaultColor = Color.white;
        btnSwitchSceneMap.pressed = color_pressed;
        is_unlock_color = true;
    }

    /// <summary>
    /// Only the three tints change; OnBtnSwitchSceneClicked does not read them, so clicks still go
    /// through.
    /// </summary>
    private void SetLockColor()
    {
        btnSwitchSceneMap.hover = btnSwitchSceneMap.disabledColor;
        btnSwitchSceneMap.defaultColor = btnSwitchSceneMap.disabledColor;
        btnSwitchSceneMap.pressed = btnSwitchSceneMap.disabledColor;
        is_unlock_color = false;
    }
}
