/*
 * Fills the info panel for a PVE map tile. SetPveData sets the localized labels, the power value,
 * the configured resource and experience bonuses and the tile level, and creates one drop entry
 * for each item under a grid. Menu items are passed on to the main chrome's city menu. The share
 * and bookmark buttons call optional callbacks that the caller assigns. Several ICityInfoView
 * members do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPVESpaceInfoView : GUIView, ICityInfoView
{
    public GameObject menuGo;
    public UILabel spaceName;
    public UILabel coord;
    public CityInfoMenuItem menuItemTemplate;

    public UILabel gainDesc;
    public UILabel dropDesc;

    public UISprite spaceIcon;
    public UIGrid drops;

    public GameObject dropItemTemplate;
    public UILabel cityLv;

    public Color canNotAttLblColor;
    public TooltipBtn tooltip;

    public UILabel gainSilver;
    public UILabel gainFood;
    public UILabel gainWood;
    public UILabel gainExp;

    public GameObject pvePowerRoot;
    public UILabel power;
    public UILabel powerNumber;

    private Color _oriColor;

    void Start()
    {
        _oriColor = menuItemTemplate.lblMenu.color;
    }

    #region ICityInfoView implementation

    public Object GetMenuItemTemplate()
    {
        return menuItemTemplate;
    }

    public GameObject GetMenuGo()
    {
        return menuGo;
    }

    public System.Collections.IEnumerator LoadSubBuildingInfoViewCor()
    {
        // The coroutine ends at once without yielding any frame, so this view has no sub-building
        // views to load.
        yield break;
    }

    public void AfterOpening(GUIAnchor cityMenuAnchor, int menuCount)
    {
    }

    public void Init()
    {
    }

    #endregion

    public void SetMenuItemInfos(List<CityInfoMenu.CityInfoMenuItemInfo> menuItems)
    {
        App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(menuItems);
    }

    public void SetPveData(string c, string name, ulong p, GDSKit.pve_configuration config, List<DropItemVO> dropItems)
    {
        coord.text = c;
        this.gainDesc.text = DI18n.T("dialog.pvetile.drop");
        this.dropDesc.text = DI18n.T("dialog.pvetile.chance_to_drop");

        // The tile name is only part of a localization key: a name of "x" looks up
        // "pvetile.x.name".
        this.spaceName.text = DI18n.T("pvetile." + name + ".name");
        this.power.text = DI18n.T("common.power") + ": ";
        this.powerNumber.text = UILabel.FormateNumberText(p.ToString(), UILabel.NumShowType.Full);

        tooltip.msg = DI18n.T("hints.pve_tile");

        gainSilver.text = config.silver_bonus.ToString();
        gainFood.text = config.food_bonus.ToString();
        gainWood.text = config.wood_bonus.ToString();
        gainExp.text = config.exp_bonus.ToString();
        cityLv.text = config.pve_tile_level.ToString();

        // Each call adds new children to the grid and leaves the existing ones in place.
        foreach(DropItemVO vo in dropItems)
        {
            GameObject go = NGUITools.AddChild(drops.gameObject, dropItemTemplate);
            DropItem dropItem = go.GetComponent<DropItem>();
            dropItem.SetData(vo);
        }

        // This flag only asks the grid to lay out the new children on its next update.
        drops.repositionNow = true;
        // These anchors are flagged dirty because their labels' text has just changed.
        coord.GetComponent<GUIAnchor>().SetDirty();
        spaceName.GetComponent<GUIAnchor>().SetDirty();
    }

    #region UI event handlers
    public System.Action hdlOnShareCoordClicked;
    public void OnBtnShareCoordClicked()
    {
        // When no callback is assigned, a click does nothing.
        if (hdlOnShareCoordClicked != null)
	    {
		    hdlOnShareCoordClicked();
	    }
    }
    public System.Action hdlBookMarkClick;
    public void OnBtnBookMarkClicked()
    {
        if (hdlBookMarkClick != null)
        {
            hdlBookMarkClick();
        }
    }
    #endregion
}
