/*
 * Drives the general-management screen. OnOpen wires the view's callbacks to handlers here, then
 * fills the grid through RefreshGenerals, which picks a general and passes it to ShowGeneralInfo
 * so every panel shows its data. Proxy events (upgrade, skill upgrade, enhance, rebirth, city,
 * equipment) fetch the current general again from GeneralProxy where needed and refresh only the
 * panels they touch. The fields hold three pieces of state: the General object on display, the
 * selected id used for reselection and combo info, and the name of the loaded spine prefab. Many
 * handlers read _curGeneral directly, so they assume a general has already been shown.
 */
using EventKit;
using proto_structs;
using System.Collections.Generic;
using UnityEngine;

public class GeneralManageMediator : Mediator<GeneralManageView>
{
    /// <summary>
    /// The General now on display. ShowGeneralInfo sets it, and the upgrade, skill and enhance
    /// handlers replace it with the proxy's current copy found by its id.
    /// </summary>
    private General _curGeneral;
    /// <summary>
    /// Kept across refreshes so RefreshGenerals can select the same general again. It is reset to
    /// empty when the list is empty, and UpdateGeneralComboInfo then does nothing.
    /// </summary>
    private string _curSelectGeneralId = string.Empty;
    /// <summary>
    /// Set only inside the load callback after a prefab really loaded, so UnLoadPrefab releases
    /// only a prefab that exists.
    /// </summary>
    private string _loadedSpineName = string.Empty;

    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.GeneralsReceived, OnGeneralsReceived);
        AddListener(EventId.GeneralUpgraded, OnGeneralUpgraded);
        AddListener(EventId.GeneralSkillUpgraded, OnGeneralSkillUpgrade);
        AddListener(EventId.GeneralEnhanceUpdated, OnGeneralEnhance);
        AddListener(EventId.FTEInited, OnFTEInited);
        AddListener(EventId.GeneralUpgradeInfoUpdated, OnGeneralUpgradeInfoUpdated);
        AddListener(EventId.GeneralComposeAnimDone, OnGeneralComposeAnimDone);
        AddListener(EventId.GeneralReBirthSuccess, OnGeneralReBirthSuccess);
        AddListener(EventId.CityReceived, OnCityRefresh);
        AddListener(EventId.EquipmentListUpdated, OnEquipmentListUpdated);
    }
    /// <summary>
    /// When param is given it must be an object[] whose first element is the id of the general to
    /// preselect. All handlers are wired before OnGeneralsReceived(null) runs, so the first refresh
    /// already has its buttons and callbacks in place.
    /// </summary>
    public override void OnOpen(object param)
    {
        if (param != null)
        {
            var paramArray = param as object[];
            var id1 = paramArray[0] as string;
            _curSelectGeneralId = id1;
        }
        View.Init();
        // The enhancement panel loads with AddEnhanceListeners as its callback, so its buttons are
        // hooked up only after that panel exists.
        View.LoadGeneralEnhancement(AddEnhanceListeners);
        View.generalGrid.InitGridView(OnGeneralClicked, false);
        View.generalInfo.levelUpItem.lvlUpHdl = GeneralLevelUpHandler;
        View.generalInfo.levelUpItem.itemGeneralExpUseHdl = ItemGeneralExpUseHandler;
        View.generalSkills.generalSkillList.generalSkillUpHandler = GeneralSkillLevelUpHandler;
        View.generalSkills.generalSkillList.InitListView();
        View.enterSkillHandler = GeneralSkillEntered;
        View.generalGrid.displayNew = true;
        View.UpdateCombHandle = UpdateGeneralComboInfo;
        View.generalStatus.RebirthClickedHandle = GeneralRebirth;

        // Reuses the event handler to build the grid, combo panel and arena request on first open.
        OnGeneralsReceived(null);
    }

    public override void OnRemove()
    {
        App.ProxyMgr.GeneralProxy.UpdateGenerals();
        base.OnRemove();
    }

    /// <summary>
    /// The param is the name of the general, not its id. The general is shown with the default
    /// fade.
    /// </summary>
    private void OnGeneralComposeAnimDone(object param)
    {
        var name = (string)param;
        General general = App.ProxyMgr.GeneralProxy.GetGeneralByName(name);
        ShowGeneralInfo(general);
    }

    /// <summary>
    /// Uses the _curGeneral object as it is, without fetching it again. Skills refresh only when
    /// final info exists for its name, but combo info always updates.
    /// </summary>
    private void OnGeneralReBirthSuccess(object param)
    {
        View.PlayRebornEffect();
        var infos = App.ProxyMgr.GeneralProxy.GeneralFinalInfos;
        GeneralProxy.GeneralFinalInfo info = infos.ContainsKey(_curGeneral.name) ? infos[_curGeneral.name] : null;
        if (info != null)
        {
            View.generalSkills.SetData(info, _curGeneral);
        }

        UpdateGeneralComboInfo();
    }

    /// <summary>
    /// City data can arrive before any general is shown, so the null check returns early in that
    /// case.
    /// </summary>
    public void OnCityRefresh(object param)
    {
        if (_curGeneral == null)
            return;
        var infos = App.ProxyMgr.GeneralProxy.GeneralFinalInfos;
        GeneralProxy.GeneralFinalInfo info = infos.ContainsKey(_curGeneral.name) ? infos[_curGeneral.name] : null;
        if (info != null)
        {
            View.generalSkills.SetData(info, _curGeneral);
        }
    }

    private void OnGeneralUpgradeInfoUpdated(object param)
    {
        RefreshGenerals();
    }

    /// <summary>
    /// The arena team is requested on each generals refresh until ArenaProxy reports it ready.
    /// </summary>
    public void OnGeneralsReceived(object param)
    {
        RefreshGenerals();
        UpdateGeneralComboInfo();
        if (!App.ProxyMgr.ArenaProxy.IsArenaTeamReady())
        {
            App.ProxyMgr.ArenaProxy.RqArenaTeam();
        }
    }

    public void OnEquipmentListUpdated(object param)
    {
        View.generalEquipment.RefreshView();
    }

    /// <summary>
    /// Tab anchors copy their toggles' current values, so a refresh keeps the open tab. The general
    /// selected is the one stored by id if the proxy finds it, otherwise the first in the list.
    /// Both are shown without a fade, and the id is stored again.
    /// </summary>
    private void RefreshGenerals()
	{
        var generals = App.ProxyMgr.GeneralProxy.GetGeneralListForGeneralHall();
        if (generals.Count > 0)
        {
            View.generalGrid.gameObject.SetActive(true);
            View.lblNoGenerals.gameObject.SetActive(false);
            View.lblNoGeneralContent.gameObject.SetActive(false);
            View.generalGrid.needUpgradeFlag = true;
            View.generalGrid.SetData(generals);
            View.generalInfoAnchor.SetActive(View.tglInfo.value);
            View.generalSkillsAnchor.SetActive(View.tglSkill.value);
            View.generalEnhancementAnchor.SetActive(View.tglEnhance.value);
            View.generalComboAnchor.SetActive(View.tglCombo.value);
            View.generalDisplay.SetActive(true);
            View.gnrMgrSwapButtons.SetActive(true);

            var first = App.ProxyMgr.GeneralProxy.GetGeneral(_curSelectGeneralId);
            if (first != null)
            {
                ShowGeneralInfo(first,false);
                _curSelectGeneralId = first.id;
            }
            else if (generals.Count > 0)
            {
                ShowGeneralInfo(generals[0], false);
                _curSelectGeneralId = generals[0].id;
            }
        }
        else
        {
            // An empty list clears the selection, which stops combo updates, hides every panel and
            // shows the two no-generals labels.
            _curSelectGeneralId = string.Empty;
            View.generalGrid.gameObject.SetActive(false);
            View.lblNoGenerals.gameObject.SetActive(true);
            View.lblNoGeneralContent.gameObject.SetActive(true);
            View.generalInfoAnchor.SetActive(false);
            View.generalSkillsAnchor.SetActive(false);
            View.generalEnhancementAnchor.SetActive(false);
            View.generalComboAnchor.SetActive(false);
            View.generalDisplay.SetActive(false);
            View.gnrMgrSwapButtons.SetActive(false);
        }
	}

	public void OnGeneralUpgraded(object param)
	{
		// The old level is read before _curGeneral is replaced with the list entry of the same id.
		// For example, 9 then 10 plays both level-up effects and passes true to AfterUpgraded. An
		// unchanged level only refreshes the panels.
		var oldLevel = _curGeneral.level;
		_curGeneral = App.ProxyMgr.GeneralProxy.GeneralList.generalList.Find(g => g.id == _curGeneral.id);
		var newLevel = _curGeneral.level;
		//重新刷新一次
		View.generalGrid.UpdateGeneral(_curGeneral);
		
		var infos = App.ProxyMgr.GeneralProxy.GeneralFinalInfos;
		GeneralProxy.GeneralFinalInfo info = infos.ContainsKey(_curGeneral.name) ? infos[_curGeneral.name] : null;
		App.SoundMgr.Play("se_other_instant");
		View.generalInfo.AfterUpgraded(_curGeneral, info, App.ProxyMgr.GeneralProxy.MaxGeneralLevel, newLevel > oldLevel);
		View.generalSkills.SetData(info, _curGeneral);
		View.generalEnhancement.SetData(_curGeneral, info);
		if (newLevel > oldLevel)
		{
			View.PlayLevelUpEffect();
		    View.generalInfo.PlayLevelUpEffect();
		}
        // ShowGeneralInfo is not called here, so the header level label is set directly.
        View.lblGeneralLevel.text = DI18n.T("common.level") + " " + _curGeneral.level;

        // activeItems holds only the grid items now in use, so a general without one is skipped.
        if (View.generalGrid.activeItems.ContainsKey(_curGeneral.id))
		{
			View.generalGrid.activeItems[_curGeneral.id].RefreshGeneral(_curGeneral);
		}
        UpdateGeneralComboInfo();
	}

    public void OnGeneralSkillUpgrade(object param)
	{
	    // Fetched again by id. Skills refresh only when final info exists, and the grid item
	    // refreshes if it is active.
	    _curGeneral = App.ProxyMgr.GeneralProxy.GetGeneral(_curGeneral.id);
        var infos = App.ProxyMgr.GeneralProxy.GeneralFinalInfos;
		GeneralProxy.GeneralFinalInfo info = infos.ContainsKey(_curGeneral.name) ? infos[_curGeneral.name] : null;
		if (info != null)
		{
			View.generalSkills.SetData(info, _curGeneral);
		}
	    if (View.generalGrid.activeItems.ContainsKey(_curGeneral.id))
	        View.generalGrid.activeItems[_curGeneral.id].RefreshGeneral(_curGeneral);
    }

	public void OnGeneralClicked(General general)
	{
		App.ProxyMgr.GeneralProxy.AddOwnedGenerals(general.id);
	    // haveChanged is computed before _curSelectGeneralId is overwritten. Combo info is
	    // recomputed only for a new selection, and only after the panels are shown.
	    var haveChanged = false;
        if (!_curSelectGeneralId.Equals(general.id))
        {
            haveChanged = true;
        }
        _curSelectGeneralId = general.id;
		// Clicking the object already on display refreshes it without a fade.
		ShowGeneralInfo(general, !ReferenceEquals(_curGeneral, general));
		if (View.generalGrid.activeItems.ContainsKey(general.id))
		{
			View.generalGrid.activeItems[general.id].SetNew(false);
		}
        ///limit update order
	    if (haveChanged)
	    {
	        UpdateGeneralComboInfo();
	    }
    }

    /// <summary>
    /// If there is no final-info entry for the general's name, only _curGeneral changes and nothing
    /// on screen updates. Old spine children are destroyed and the previous prefab is unloaded
    /// before "Spine_"+avatar loads. On failure the static sprite "gnr_tex_"+avatar is shown
    /// instead.
    /// </summary>
    private void ShowGeneralInfo(General general, bool fade = true)
    {
        _curGeneral = general;
        var infos = App.ProxyMgr.GeneralProxy.GeneralFinalInfos;
        GeneralProxy.GeneralFinalInfo generalFinalInfo = infos.ContainsKey(general.name) ? infos[general.name] : null;
        if (generalFinalInfo != null)
        {
            Utils.DestroyAllChildren(View.spineRoot);
            View.spineAnimation = null;
            UnLoadPrefab();
            var prefabName = "Spine_" + generalFinalInfo.avatar;
            Utils.AddPrefab(this, prefabName, View.spineRoot, Vector3.zero, obj => {
                if (obj == null)
                {
                    View.texGeneral.spriteName = "gnr_tex_" + generalFinalInfo.avatar;
                    View.texGeneral.gameObject.SetActive(true);
                }
                else
                {
                    View.texGeneral.gameObject.SetActive(false);
                    _loadedSpineName = prefabName;
                    View.spineAnimation = obj.GetComponentInChildren<SkeletonAnimation>();
                    View.SetGeneralAnimationState();
                }
            }, true);
           
            View.sprGeneralQuality.spriteName = "general_quality" + generalFinalInfo.quality;
            // Quality counts from 1 while qualityColors counts from 0, so quality 1 uses entry 0.
            View.lblGeneralName.color = View.qualityColors[generalFinalInfo.quality - 1];
            View.lblGeneralName.text = DI18n.T("general." + general.name + ".name");
            // Marked dirty after the text changes so the anchor lays the label out again.
            View.lblGeneralName.GetComponent<GUIAnchor>().SetDirty();
            View.lblGeneralLevel.text = DI18n.T("common.level") + " " + general.level;
            View.lblGeneralLevel.GetComponent<GUIAnchor>().SetDirty();
            View.recTroop.spriteName = "icon_" + generalFinalInfo.recommendedTroop;
            View.ShowStars(general.evolveTimes, false);
            View.generalInfo.SetData(general, generalFinalInfo, App.ProxyMgr.GeneralProxy.MaxGeneralLevel, fade);
            View.generalSkills.SetData(generalFinalInfo, _curGeneral);
            View.generalEnhancement.SetData(general, generalFinalInfo);
            View.generalEquipment.SetData(general, generalFinalInfo);
        }
    }

    /// <summary>
    /// Reads the proxy's current copy. A request is sent only when the player level is strictly
    /// above the general's level: player 20 with general 19 upgrades by times, while general 20
    /// opens the limit dialog.
    /// </summary>
    public void GeneralLevelUpHandler(int times)
    {
		var general = App.ProxyMgr.GeneralProxy.GetGeneral(_curGeneral.id);
		if (App.ProxyMgr.PlayerProxy.player.level > (uint)general.level)
		{
			App.ProxyMgr.GeneralProxy.UpgradeGeneralUnit(_curGeneral.id, times);
        }
		else
		{
			App.GUIMgr.OpenDialog(GUIDialogId.Confirmation, DI18n.T("popup.general_level.limit"));
		}
    }

	public void ItemGeneralExpUseHandler()
	{
		// Opens the resource-use dialog filtered to general experience items, with -1 as the
		// second value.
		var tupple = new Tupple<PlayerItemType, int>();
		tupple.Item1 = PlayerItemType.ITEM_TYPE_GENERAL_EXP;
		tupple.Item2 = -1;
		App.GUIMgr.OpenDialog(GUIDialogId.ResourceUse, tupple);
	}

    public void GeneralSkillLevelUpHandler(GeneralSkillItem item)
    {
		// A one-entry map from this skill's index to 1, sent with the current general's id.
		var dic = new Dictionary<uint, uint>();
	    dic.Add((uint) item.skillIndex, 1);
        App.ProxyMgr.GeneralProxy.UpgradeGeneralSkill(_curGeneral.id, dic);
		
    }

	private void GeneralSkillEntered()
	{
		if (_curGeneral != null)
		{
			// Plays unlock effects for the ids the proxy returns. A null result plays nothing.
			var ids = App.ProxyMgr.GeneralProxy.GetUnlockedSkillsAndRemove(_curGeneral.id);
			if (ids == null) return;
			View.generalSkills.PlayUnlockEffect(ids);
		}
	}

    private void OnFTEInited(object param)
    {
        // Registers guide targets; this expects skill item 0 and equipment slot index 3 to exist.
        FTEMask.AddTrigger("UpgradeGeneralButton", View.generalInfo.levelUpItem.btnLevelUp.gameObject);
        FTEMask.AddTrigger("GeneralEnhanceButton", View.generalEnhancement.btnEnhance.gameObject);
        FTEMask.AddTrigger("UpgradeSkillButton", View.generalSkills.generalSkillList.GetItem(0).btnLevelup.gameObject);
        FTEMask.AddTrigger("EquipmentSlotButton", View.generalEquipment.slots[3].gameObject);
    }

    private void OnDestroy()
    {
        UnLoadPrefab();
    }

    /// <summary>
    /// The name is cleared even when nothing was loaded, so repeated calls never unload twice.
    /// </summary>
    private void UnLoadPrefab()
    {
        if (!string.IsNullOrEmpty(_loadedSpineName))
        {
            App.ResMgr.Unload(_loadedSpineName, typeof(GameObject));
        }
        _loadedSpineName = string.Empty;
    }

    private void AddEnhanceListeners()
    {
        // Handlers are added with +=, once per enhancement-panel load callback.
        UIEventListener.Get(View.generalEnhancement.btnEnhance.gameObject).onClick += Enhance;
        UIEventListener.Get(View.generalEnhancement.btnEvolve.gameObject).onClick += Evolve;
        UIEventListener.Get(View.generalEnhancement.btnUseItemEvolve.gameObject).onClick += ItemEnolveUse;
    }

    private void Enhance(GameObject go)
    {
        App.ProxyMgr.GeneralProxy.EnhanceGeneral(_curGeneral.id);
    }

    private void Evolve(GameObject go)
    {
        // The confirm callback reads _curGeneral when it runs, so it evolves whichever general is
        // shown at confirm time.
        App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action>(DI18n.T("popup.evolve.confirmation"), () => {
            App.ProxyMgr.GeneralProxy.EvolveGeneral(_curGeneral.id);
        }));
    }

    private void ItemEnolveUse(GameObject go)
    {
        var tupple = new Tupple<PlayerItemType, int>();
        tupple.Item1 = PlayerItemType.ITEM_TYPE_GENERAL_GROWTH_POINT;
        tupple.Item2 = -1;
        App.GUIMgr.OpenDialog(GUIDialogId.ResourceUse, tupple);
    }

    public void OnGeneralEnhance(object param)
    {
        // Evolve count read before the general is fetched again. For example, 2 then 3 plays the
        // evolve effect, its sound and animated stars. Anything else is treated as an enhance.
        var oldEvolveTimes = _curGeneral.evolveTimes;
        _curGeneral = App.ProxyMgr.GeneralProxy.GetGeneral(_curGeneral.id);
        View.generalGrid.UpdateGeneral(_curGeneral);

        var infos = App.ProxyMgr.GeneralProxy.GeneralFinalInfos;
        GeneralProxy.GeneralFinalInfo info = infos.ContainsKey(_curGeneral.name) ? infos[_curGeneral.name] : null;
        View.generalEnhancement.SetData(_curGeneral, info);
        View.generalInfo.AfterUpgraded(_curGeneral, info, App.ProxyMgr.GeneralProxy.MaxGeneralLevel, false);
        View.generalSkills.SetData(info,_curGeneral);

        if (View.generalGrid.activeItems.ContainsKey(_curGeneral.id))
        {
            View.generalGrid.activeItems[_curGeneral.id].RefreshGeneral(_curGeneral);
        }

        if (oldEvolveTimes < _curGeneral.evolveTimes)
        {
            View.PlayEvolveEffect(_curGeneral.evolveTimes);
            App.SoundMgr.Play("se_other_evolve");
            View.ShowStars(_curGeneral.evolveTimes, true);
        }
        else
        {
            View.PlayEnhanceEffect();
            App.SoundMgr.Play("se_other_instant");
        }
        UpdateGeneralComboInfo();

    }

    private void GeneralRebirth()
    {
        if (_curGeneral == null)
            return;

        // Checks use the compensation's generalName. The march-team check looks up that general,
        // while the arena check uses the shown general's own name.
        var info = App.ProxyMgr.GeneralProxy.GetRebornCompensation(_curGeneral.name);
        var targetGeneral = App.ProxyMgr.GeneralProxy.GetGeneralByName(info.generalName);
        if (App.ProxyMgr.MarchTeamProxy.IsGeneralInTeam(targetGeneral))
        {
            //提示无法重生原因
            //你的[98bf66]鬼谷子[-]在出征队伍中，无法重生。
            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.reborn.misscondition2"));
            return;
        }

        // Checks run in order: being in a march team blocks rebirth outright, arena membership of
        // a rebornable hero offers removal and then opens the rebirth dialog directly, and any
        // other hero that is not rebornable gets the toast below.
        if (App.ProxyMgr.ArenaProxy.IsGeneralInArenaTeam(_curGeneral.name) && App.ProxyMgr.GeneralProxy.Rebornable(info.generalName))
        {
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, 
                new Tupple<string, string, System.Action>(DI18n.T("popup.off_squad_and_reborn"), DI18n.T("button.off_squad_and_reborn"), () =>
                {
                    // After confirmation the general is taken out of the arena team first, then
                    // the rebirth dialog opens with the same compensation info.
                    App.ProxyMgr.ArenaProxy.RemoveAndSaveArenaTeamForRebirth(_curGeneral.name);
                    App.GUIMgr.OpenDialog(GUIDialogId.GeneralReBirth, info);
                }));
            
            return;
        }

        if (!App.ProxyMgr.GeneralProxy.Rebornable(info.generalName))
        {
            //提示无法重生原因
            App.GUIMgr.ShowTextToaster(DI18n.T("dialog.general.reborn.misscondition1"));
            return;
        }

        App.GUIMgr.OpenDialog(GUIDialogId.GeneralReBirth, info);
    }

    /// <summary>
    /// Skipped when nothing is selected. If the proxy can't find the id, the combo list stays empty
    /// and final info is looked up with an empty name. Without final info, an empty status map is
    /// passed to the view.
    /// </summary>
    private void UpdateGeneralComboInfo()
    {
        if (!string.IsNullOrEmpty(_curSelectGeneralId))
        {
            var general = App.ProxyMgr.GeneralProxy.GetGeneral(_curSelectGeneralId);
            List<GeneralProxy.GeneralCombInfo> combs = new List<GeneralProxy.GeneralCombInfo>();
            if (general != null)
            {
                combs = App.ProxyMgr.GeneralProxy.GetGeneralComboByName(general.name);
            }
            
            var info = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(general != null ? general.name : string.Empty);
            Dictionary<string, int> statusInfo = new Dictionary<string, int>();
            if (info != null)
            {
                statusInfo = info.CreatGeneralStatusInfoDic(general);
            }
            

            View.UpdateComboInfo(combs, statusInfo);

        }

    }

}
