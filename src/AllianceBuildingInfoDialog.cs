/*
 * Fills an info dialog for one alliance territory building and handles its removal. SetData stores
 * the building and builds the localized title and description keys from the configured building
 * name. It shows either the alliance flag banner or a building sprite. When the building has a
 * status, the remove button or a no-permission notice appears, depending on the player's purview.
 * The owner's name, level and head icon are also shown only then. Clicking remove opens a
 * double-confirm dialog, and confirming sends a delete request using the stored status id and
 * coordinates, so SetData must run before any click.
 */
using System;
using UnityEngine;

public class AllianceBuildingInfoDialog : GUIDialog {
	public UILabel title_label;
	public UILabel desc_label;
	public UIButton remove_btn;
	public UILabel remove_label;
	public UILabel no_permission_label;
	public GameObject building_icon_bg;
	public LoadTexture building_icon;
	public GameObject flag_icon_bg;
	public AllianceBanner banner;
	public UILabel beattack_label;
	public CircleSprite sprPlayIcon;
	public UILabel lbPlayerName;
	public UISprite sprCamp;
	public UILabel lbPlayerLevel;
	public GameObject playerInfo;
	public UILabel lbFixBuilder;

	/// <summary>
	/// Set by SetData and read later by the remove callback.
	/// </summary>
	private AllianceTerritoryView.AllianceBuilding building;

	public AllianceBuildingInfoDialog()
	{
	}

	public void SetData(AllianceTerritoryView.AllianceBuilding _building)
	{
		building = _building;
		title_label.text = DI18n.T("alliance_building." + building.building_cfg.alliance_building_name + ".title");
		desc_label.text = DI18n.T("alliance_building." + building.building_cfg.alliance_building_name + ".desc");
		lbFixBuilder.text = DI18n.T("dialog.alliance_building.builder");
		// Hidden first so the warning appears only when the attack check below turns it on.
		Utils.SetActive(beattack_label.gameObject, false);
		if (App.ProxyMgr.AllianceTerritoryProxy.IsAllianceFlag(building.building_cfg.alliance_building_name))
		{
			Utils.SetActive(building_icon_bg, false);
			Utils.SetActive(flag_icon_bg, true);
			banner.SetFlagStr(App.ProxyMgr.AllianceProxy.allianceInfo.flag);
		}
		else
		{
			Utils.SetActive(building_icon_bg, true);
			Utils.SetActive(flag_icon_bg, false);
			// Type 3 uses one shared stronghold sprite; other types derive the sprite from the
			// name, e.g. name "x" gives "icon_alliance_x".
			if (building.building_cfg.alliance_building_type != 3)
			{
				building_icon.spriteName = "icon_alliance_" + building.building_cfg.alliance_building_name;
			}else{
				building_icon.spriteName = "icon_alliance_stronghold";
			}
		}

		//if AllianceBuilding is undeployed
		if(building.building_status == null)
		{
			Utils.SetActive(remove_btn.gameObject, false);
			Utils.SetActive(no_permission_label.gameObject, false);
		}
		else
		{
			if (App.ProxyMgr.AllianceProxy.isPlayerHasPurView(AlliancePurview.remove_territory_build))
			{
				Utils.SetActive(remove_btn.gameObject, true);
				Utils.SetActive(no_permission_label.gameObject, false);
				remove_label.text = DI18n.T("button.remove");

				// A remove button is still shown while the building's coordinates are under
				// attack, but it is disabled and the reason is displayed.
				if (App.ProxyMgr.MarchProxy.IsCoordBeAttacked(building.building_status.x,building.building_status.y))
				{
					remove_btn.isEnabled = false;
					Utils.SetActive(beattack_label.gameObject, true);
					beattack_label.text = DI18n.T("dialog.alliance_building.remove_unable");
				}
				else
				{
					remove_btn.isEnabled = true;
				}
			}
			else
			{
				Utils.SetActive(remove_btn.gameObject, false);
				Utils.SetActive(no_permission_label.gameObject, true);
				no_permission_label.text = DI18n.T("dialog.alliance_flag.leader2_remove");
			}
		}

		//display player info
		if(building != null && building.building_status != null)
		{
			playerInfo.SetActive(true);
			lbPlayerLevel.text = building.building_status.plevel.ToString();
			lbPlayerName.text = building.building_status.pname;
			sprPlayIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head,building.building_status.picon);
		}
		else
		{
			playerInfo.SetActive(false);
		}
	}

	public void OnBtnRomeveClicked()
	{
		// The message and callback go together as a Tupple; the delete request and closing happen
		// only when the player confirms.
		App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, Action>(DI18n.T("popup.alliance_building.remove"), 
			() =>
			{
				App.ProxyMgr.AllianceTerritoryProxy.ReqDeleteBuilding(building.building_status.id, building.building_status.x, building.building_status.y, null, null);
				CloseSelf();
			}
		));
	}

}
