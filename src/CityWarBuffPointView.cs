/*
 * Popup view for a city war buff point. It supplies the city info menu hooks and a single attack
 * menu item. It also fills the name, defender power, first-kill score and one buff detail row from
 * the tile's buff data. The mediator sets attackhandl before calling UpdateMenuItem and then calls
 * SetData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CityWarBuffPointView : GUIView, ICityInfoView
{
	public CityInfoMenuItem menuItemTemp;
	public GameObject menuGo;
	public TooltipBtn toolBtn;

	public UILabel spaceNameLb;
	public UISprite spaceIcon;

	public UILabel powerNameLb;
	public UILabel powerLb;
	public UILabel scoreNameLb;
	public UILabel scoreLb;
	public UILabel descLb;
	
	public GameObject scrollpanel;
	public GameObject buffItemTemp;

	/// <summary>
	/// Assigned by CityWarBuffPointMediator; the attack menu item uses whatever value this holds
	/// when UpdateMenuItem runs.
	/// </summary>
	public System.Action attackhandl;

	public UnityEngine.Object GetMenuItemTemplate()
	{
		return menuItemTemp;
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

	/// <summary>
	/// Replaces every city info menu item with one attack button wired to attackhandl.
	/// </summary>
	public void UpdateMenuItem()
	{
		List<CityInfoMenu.CityInfoMenuItemInfo> cityMenuItemInfos = new List<CityInfoMenu.CityInfoMenuItemInfo>();

		cityMenuItemInfos.Add
		(
			new CityInfoMenu.CityInfoMenuItemInfo("button.attack", "icon_btn_attack", null, 
			attackhandl, "MapPVESpaceInfoViewAttackButton", true)
		);

		App.GUIMgr.MainChrome.cityInfoMenu.SetAllMenuItemInfos(cityMenuItemInfos);
	}

	public void SetData( proto_structs.MapBuff buf, Coord c, proto_structs.MarchTeam playerteam, proto_structs.MarchTeam pveTeam )
	{
		if( buf != null)
		{
			// The name key is "citywarbufftile." plus the buff id plus ".name". A null buff blanks
			// the label.
			spaceNameLb.text = DI18n.T ("citywarbufftile." + buf.buffId + ".name");
		}
		else
		{
			spaceNameLb.text = string.Empty;
		}

		powerNameLb.text = DI18n.T("common.power") + ":";

		if( pveTeam != null )
		{
			// Shows the PVE team's power in full number format, or blanks it when there is no PVE
			// team.
			powerLb.text = UILabel.FormateNumberText ( pveTeam.power.ToString(), UILabel.NumShowType.Full);
		}
		else
		{
			powerLb.text = string.Empty;
		}

		descLb.text = DI18n.T("citywarbufftile.detail.buff");
		
		// Each call instantiates one more detail item from buffItemTemp and parents it under
		// scrollpanel.
		GameObject ins = GameObject.Instantiate(buffItemTemp) as GameObject;
		ins.SetActive(true);
		
		Utils.AddChildAndReset(scrollpanel, ins, true, true);
		
		CityWarBuffDetail detail = ins.GetComponent<CityWarBuffDetail>();
		// With a null buff or an unknown tile id, the detail row keeps its template text and the
		// score label is blanked.
		GDSKit.citywar_buff_tile cityWartile = buf != null ? GDSKit.citywar_buff_tile.GetInstance(buf.buffId) : null;
		if( cityWartile != null)
		{
			detail.SetData( cityWartile );
		}

		scoreLb.text = cityWartile == null ? string.Empty : cityWartile.score_first_kill.ToString();
	}
}
