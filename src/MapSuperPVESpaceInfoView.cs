/*
 * Fills an info panel for a super PVE map tile with its coordinate, name, power, resource bonuses,
 * drop items and remaining attack counts. Init binds the drop item pool to its template and to the
 * drops grid, and SetSuperPveData then fills that pool. SetSuperPveData reads player state from
 * App.ProxyMgr proxies and the tile configuration, and calls SetAttackTimes for the attack
 * counters. The menu template and menu root are handed to callers, and menu item data is passed on
 * to the main chrome's city info menu. The button handlers only invoke Action delegates that
 * callers assign.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GDSKit;

public class MapSuperPVESpaceInfoView : GUIView, ICityInfoView
{
    public GameObject menuGo;

    public UILabel spaceName;

    public UILabel coord;

    public CityInfoMenuItem menuItemTemplate;

    public UILabel gainDesc;

    public UISprite spaceIcon;
    public UIGrid drops;
    public GameObject dropItemTemplate;
    public TooltipBtn tooltip;

    public UILabel gainSilver;
    public UILabel gainFood;
    public UILabel gainWood;

    public GameObject superPvePowerRoot;
    public GameObject btnBuyAttack;
    public UILabel superPvePower;
    public UILabel superPvePowerNumber;

    public UILabel leftAttackTip;
    public UILabel leftAttackNum;
    public UILabel leftTotalAttackTip;
    public UILabel leftTotalAttackNum;

    private UIItemPool dropItemPool = new UIItemPool();

    private Color _oriColor;

    private void Start()
    {
        // Keeps the template label's starting color before anything changes it.
        _oriColor = menuItemTemplate.lblMenu.color;
    }

    public Object GetMenuItemTemplate()
    {
        return menuItemTemplate;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    public IEnumerator LoadSubBuildingInfoViewCor()
    {
        yield break;
    }

    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
    }

    public void Init()
    {

        // Gives the pool its template and the drops grid's transform as parent for spawned items.
        dropItemPool.Init(dropItemTemplate, drops.transform, true);
    }

    public void SetMenuItemInfos(List<CityInfoMenu.CityInfoMenuItemInfo> menuItems)
    {
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItems);
    }

    public void SetSuperPveData(string c, string name, ulong p,
        GDSKit.super_pve_configuration config, List<DropItemVO> dropItems)
    {
        // The buy button shows once raid progress plus one reaches the tile level: with progress 2
        // it shows for level 3 (3 >= 3) and stays hidden for level 4.
        if (App.ProxyMgr.RaidRecordProxy.SuperPveRaidProcess + 1 >= config.pve_tile_level)
        {
            Utils.SetActive(btnBuyAttack, true);
        }
        else
        {
            Utils.SetActive(btnBuyAttack, false);
        }

        coord.text = c;
        gainDesc.text = DI18n.T("dialog.pvetile.drop");
        spaceName.text = DI18n.T("pvetile.super_pve.name");
        superPvePower.text = DI18n.T("common.power") + ": ";
        superPvePowerNumber.text = UILabel.FormateNumberText(p.ToString(), UILabel.NumShowType.Full);

        SetAttackTimes(config);

        var tipsParams = new Dictionary<string, object>();
        tipsParams.Add("number",
            parameter.GetInstance("attack_super_pve_base_times").parameter_value);
        tooltip.msg = DI18n.T("hints.super_pve_tile", tipsParams);
        tipsParams.Clear();

        gainSilver.text = config.silver_bonus.ToString();
        gainFood.text = config.food_bonus.ToString();
        gainWood.text = config.wood_bonus.ToString();

        // Returns the previous drop entries to the pool so only this call's items stay listed.
        dropItemPool.Clear();

        foreach (var dropItemVo in dropItems)
        {
            var dropItem = dropItemPool.Spawn<DropItem>();
            dropItem.SetData(dropItemVo);
        }

        // Asks the grid to lay out the entries spawned above.
        drops.repositionNow = true;

        // Marks the anchors dirty because the label texts just changed and their layout must be
        // recomputed.
        coord.GetComponent<GUIAnchor>().SetDirty();
        spaceName.GetComponent<GUIAnchor>().SetDirty();
    }

    public void SetAttackTimes(super_pve_configuration config)
    {
        var tu = App.ProxyMgr.PveProxy.GetSuperPveLeftAttackTimesByLv(config.pve_tile_level);
        if (tu > 0)
        {
            // NGUI color tag: one color when attacks remain at this level, another when none
            // remain.
            leftAttackNum.text = "[f0c067]" + tu;
        }
        else
        {
            leftAttackNum.text = "[fa7800]" + tu;
        }

        var tips = new Dictionary<string, object>();
        tips.Add("level", config.pve_tile_level);
        leftAttackTip.text = DI18n.T("dialog.super_pve_atk_num", tips);

        // Total attacks left for the day, shown with the VIP level in its tip text.
        var left = App.ProxyMgr.PveProxy.SuperPveLeftAttackTimes.dayLeft;

        // The color for the daily total is also chosen by the per-level count tu.
        if (tu > 0)
        {
            leftTotalAttackNum.text = "[f0c067]" + left;
        }
        else
        {
            leftTotalAttackNum.text = "[fa7800]" + left;
        }

        tips = new Dictionary<string, object>();

        tips.Add("level", App.ProxyMgr.VIPProxy.VIPLevel());

        leftTotalAttackTip.text = DI18n.T("dialog.super_pve_atk_num_all", tips);
    }

    #region Button Click
    /// <summary>
    /// Optional callback; the click is ignored when nothing is assigned.
    /// </summary>
    public System.Action hdlOnShareCoordClicked;
    public void OnBtnShareCoordClicked()
    {
        if (hdlOnShareCoordClicked != null)
            hdlOnShareCoordClicked();
    }

    public System.Action hdlBookMarkClick;
    public void OnBtnBookMarkClicked()
    {
        if (hdlBookMarkClick != null)
            hdlBookMarkClick();
    }

    public System.Action hdlBuySuperPveAttackTimes;
    public void OnBtnBuySuperPveAttackTimesClicked()
    {
        if (hdlBuySuperPveAttackTimes != null)
            hdlBuySuperPveAttackTimes();
    }
    #endregion
}
