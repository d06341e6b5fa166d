/*
 * Fills one list row for a super resource tile from a MapSuperResource record. UpdateItem stores
 * the record, looks up the tile config by level and type, and asks the hdlGetAttackMarch callback
 * for an incoming march. It then sets the name, coordinate, textures, member count, gather speed
 * and progress. OnHeartBeat re-runs the progress and countdown refresh on each tick using the
 * stored mapData, _tileConf and attack_march_status, so UpdateItem must have run first. When the
 * stock is used up, the progress bar is swapped for a refresh countdown, and OnBtnGotoClicked
 * brings the map to the tile.
 */
using UnityEngine;
using proto_structs;
using System;

public class AllianceSuperResourceItem : MonoBehaviour {

	private const string groud_tex_prefix = "super_resource_ground_";
	private const string build_tex_prefix = "super_resource_icon_";

	public UILabel building_name;
	public LoadTexture building_tex;
	public LoadTexture groud_tex;

	public GameObject status_ctrl;
	public UILabel coord_label;

	public UILabel army_num_label;

	public GameObject warning_ctrl;
	public UILabel warning_label;
	public GameObject battle_ctrl;
	public UILabel battle_label;

	public UIProgressBar gather_progress;
	public UILabel gather_progress_label;
	public GameObject progressObj;
	public GameObject gatherSpeed;
	public UILabel lbGatherSpeed;
	public UISprite sprResourceIcon;
	public GameObject refreshObj;
	public UILabel lbRefreshPrefix;
	public UILabel lbRefreshTime;

	public UILabel lbSuperResourceLevel;
	public Color progress_green_color;
	public Color progress_yellow_color;
	public Color progress_red_color;

	public Color numMinColor;
	public Color numBigColor;
	public Color maxNumberColor;

	public GameObject battle_fill;
	public GameObject attack_bg;

	AllianceTerritoryView.AllianceBuilding building;
	/// <summary>
	/// Incoming march on this tile returned by hdlGetAttackMarch; null when there is none, which
	/// also puts the row in the None state.
	/// </summary>
	MarchInfo attackinfo;

	/// <summary>
	/// Which warning the row shows: None hides all attack widgets, Marching shows a ticking arrival
	/// countdown, Battle shows the under-attack label.
	/// </summary>
	enum AttackMarchStatus
	{
		None,
		Marching,
		Battle,
	}
	AttackMarchStatus attack_march_status;
	/// <summary>
	/// Supplied by the owner of the row; given the tile's coordinates it returns the march heading
	/// there, or null.
	/// </summary>
	public delegate MarchInfo GetAttackMarch(uint x,uint y);

	public GetAttackMarch hdlGetAttackMarch;

	/// <summary>
	/// Config row for this tile's level and type; set by UpdateItem and read on every heartbeat for
	/// capacity and the player limit.
	/// </summary>
	private  GDSKit.super_resource_tile _tileConf;
	private proto_structs.MapSuperResource mapData;

	public void UpdateItem (proto_structs.MapSuperResource mapData)
	{

		// A null record leaves the row and its stored state as they were.
		if(mapData == null)
		{
			return;
		}

		this.mapData = mapData;

		_tileConf = GDSKit.super_resource_tile.GetInstance((int)this.mapData.resourceLevel,(int)this.mapData.resourceType);

		// Without a handler the row behaves as if no march is coming.
		attackinfo = hdlGetAttackMarch==null?null:hdlGetAttackMarch(this.mapData.x,this.mapData.y);

		building_name.text = DI18n.T("super_resource_tile." + _tileConf.super_resource_tile_name + ".name");
		// Wrapped in NGUI underline markup, e.g. tile (120,45) shows as an underlined (120,45).
		coord_label.text = "[u](" + this.mapData.x + "," + this.mapData.y + ")[/u]";

		Coord c = new Coord((int)mapData.x,(int)mapData.y);

		groud_tex.spriteName = GetResourceGroundTex(c);
		building_tex.spriteName = GetResourceBuildTex(mapData);

		this.lbSuperResourceLevel.text = DI18n.T("common.level") + mapData.resourceLevel;

		SetTeamNumber(_tileConf,mapData.members.Count);

		SetResourceInfo(_tileConf,mapData);

		// A march status other than marching or battle matches neither branch, leaving the widgets
		// and attack_march_status as the previous call set them.
		if(attackinfo == null)
		{
			attack_march_status = AttackMarchStatus.None;
			Utils.SetActive(warning_ctrl,false);

			Utils.SetActive(battle_ctrl,false);

			Utils.SetActive(battle_fill,false);
			Utils.SetActive(attack_bg,false);
		}
		else
		{
			if(attackinfo.marchStatus == MarchStatus.MARCH_STATUS_MARCHING )
			{
				attack_march_status = AttackMarchStatus.Marching;
				Utils.SetActive(warning_ctrl,true);

				Utils.SetActive(battle_ctrl,false);

				Utils.SetActive(battle_fill,false);
				Utils.SetActive(attack_bg,false);

				// Fills the countdown at once so the label is not blank until the next heartbeat.
				UpdateAttackMarch();
			}
			else if(attackinfo.marchStatus == MarchStatus.MARCH_STATUS_BATTLE )
			{
				attack_march_status = AttackMarchStatus.Battle;
				Utils.SetActive(warning_ctrl,false);

				Utils.SetActive(battle_ctrl,true);

				Utils.SetActive(battle_fill,true);
				Utils.SetActive(attack_bg,true);
				battle_label.text = DI18n.T("dialog.super_resource_tile.being_attacked");
			}
		}
	}



	/// <summary>
	/// Below the limit the count and limit use two colours, e.g. 3 of 5 shows 3 in numMinColor and
	/// /5 in numBigColor; at or over the limit the whole 5/5 uses maxNumberColor.
	/// </summary>
	private void SetTeamNumber(GDSKit.super_resource_tile conf,int currTeamNum)
	{

		if(currTeamNum < conf.collect_player_limit)
		{
			this.army_num_label.text = Utils.Color2NGUIPrefix(numMinColor) + currTeamNum + "[-]" +Utils.Color2NGUIPrefix(numBigColor) + "/" + conf.collect_player_limit + "[-]";
		}
		else
		{
			this.army_num_label.text = Utils.Color2NGUIPrefix(maxNumberColor) + currTeamNum + "/" + conf.collect_player_limit + "[-]";
		}

	}


	/// <summary>
	/// Sums each member's gatherSpeedEffect as a per-second rate and shows it per minute, rounded
	/// up: members at 0.25 and 0.3 give 0.55 * 60 = 33. A total of zero or less, including no
	/// members, shows 0.
	/// </summary>
	private void SetResourceInfo(GDSKit.super_resource_tile conf,proto_structs.MapSuperResource mapData)
	{
		lbRefreshPrefix.text = DI18n.T("dialog.super_resource_tile.refresh_time");
		lbRefreshTime.gameObject.GetComponent<GUIAnchor>().SetDirty();
		
		sprResourceIcon.spriteName = GetResourceIcon(mapData.resourceType);
		int gatherSpd = 0;

		double spd = 0;

		for (int i = 0; i < mapData.members.Count; i++)
		{

			SuperResourceTileOwner owner = mapData.members[i];

			spd += owner.gatherSpeedEffect;
			
		}
		
		gatherSpd = (int)Math.Ceiling(spd * 60); 

		if(spd <= 0)
		{
			lbGatherSpeed.text = "0" + "/" + DI18n.T("common.minute");
		}
		else
		{
			lbGatherSpeed.text = gatherSpd + "/" + DI18n.T("common.minute");
		}

		UpdateGatherProgerss();
	}

	/// <summary>
	/// Resource types without a case give an empty sprite name.
	/// </summary>
	private string GetResourceIcon(ResourceType ty)
	{
		string icon = string.Empty;
		
		switch(ty)
		{
			case ResourceType.RES_FOOD:
				icon = "icon_food";
				break;
				
			case ResourceType.RES_GOLD:
				icon = "icon_gold";
				break;
				
			case ResourceType.RES_SILVER:
				icon = "icon_silver";
				break;
				
			case ResourceType.RES_WOOD:
				icon = "icon_wood";
				break;
		}
		
		return icon;
	}

	public void OnHeartBeat ()
	{
		UpdateGatherProgerss();
		UpdateAttackMarch();
	}

	/// <summary>
	/// Gathered amount is each member's share from CountPlayerGatherNum_d plus stock already gone
	/// (capacity minus resourceRemain, floored at 0). E.g. capacity 1000, remain 800, members 150
	/// gives total 350, so 650 is left and the bar shows 350/1000 at 0.65. With nothing left, the
	/// countdown to refreshAt, clamped at 0, replaces the bar.
	/// </summary>
	private void UpdateGatherProgerss ()
	{
		// Reached from OnHeartBeat, so the row can tick before any data has been set.
		if(mapData == null)
		{
			gather_progress.gameObject.SetActive(false);
			return;
		}

		int total_time = 0;
		double total = 0;
		
		for (int i = 0; i < mapData.members.Count; i++)
		{
			
			SuperResourceTileOwner owner = mapData.members[i];

			total += App.ProxyMgr.SuperResourceProxy.CountPlayerGatherNum_d(owner,_tileConf);
			
		}
		//存量
		int num1 = _tileConf.super_resource_capacity - (int)mapData.resourceRemain;
		
		total += (num1 < 0)?0:num1;

		total_time = _tileConf.super_resource_capacity - (int)Math.Ceiling(total);
		
		if(total_time <= 0)
		{
			Utils.SetActive(refreshObj,true);
			Utils.SetActive(progressObj,false);

			long remainSec = mapData.refreshAt - (long)App.ProxyMgr.ApplicationProxy.CurrentServerTime;

			if(remainSec < 0)
				remainSec = 0;

			this.lbRefreshTime.text = TimeFormatter.FormatH2M2S2Trim((int)remainSec,-1);
		}
		else
		{
			Utils.SetActive(refreshObj,false);
			Utils.SetActive(progressObj,true);

			gather_progress_label.text = ((int)total) + "/" + _tileConf.super_resource_capacity;
			gather_progress.value = 1 - (float)total / _tileConf.super_resource_capacity;
		}
	}


	/// <summary>
	/// Only the Marching state has a countdown; seconds to the march's endAt are clamped at 0 once
	/// it has arrived.
	/// </summary>
	private void UpdateAttackMarch()
	{
		if(attack_march_status == AttackMarchStatus.Marching)
		{
			int sec =(int) (attackinfo.jobParams.endAt - App.ProxyMgr.ApplicationProxy.CurrentServerTime);
			
			if(sec< 0)
			{
				sec = 0;
			}
			
			warning_label.text = "[fa7800]" + DI18n.T("dialog.super_resource_tile.enemy_march_time") + "[-]"+ TimeFormatter.FormatH2M2S2Trim(sec,-1);
		}
	}
	
	
	
	
	/// <summary>
	/// Maps the resource type to a building sprite name; types without a case return an empty name.
	/// </summary>
	private string GetResourceBuildTex(proto_structs.MapSuperResource mapData)
	{
		string tex_name = string.Empty;
		
		switch(mapData.resourceType)
		{
			case ResourceType.RES_FOOD:
				tex_name = build_tex_prefix + "food";
				break;
				
			case ResourceType.RES_SILVER:
				tex_name = build_tex_prefix + "silver";
				break;
				
			case ResourceType.RES_WOOD:
				tex_name = build_tex_prefix + "wood";
				break;
				
			default:
				break;
		}
		
		return tex_name;
	}



	
	
	
	/// <summary>
	/// Picks the ground sprite by the camp of the map tile at c; neutral uses the M suffix, and an
	/// unknown tile or camp gives an empty name.
	/// </summary>
	private string GetResourceGroundTex(Coord c)
	{
		MapTileVO mapdata =  App.ProxyMgr.MapProxy.GetTile(c);
		
		string tex_name = string.Empty;
		
		if (mapdata != null)
		{
			switch ((CampType)mapdata.camp)
			{
				case CampType.CAMP_TYPE_E:
					tex_name = groud_tex_prefix + "E";
					break;
					
				case CampType.CAMP_TYPE_N:
					tex_name = groud_tex_prefix + "N";
					break;
					
				case CampType.CAMP_TYPE_NEUTRAL:
					tex_name = groud_tex_prefix + "M";
					break;
					
				case CampType.CAMP_TYPE_S:
					tex_name = groud_tex_prefix + "S";
					break;
					
				case CampType.CAMP_TYPE_W:
					tex_name = groud_tex_prefix + "W";
					break;
					
				default:
					break;
			}
		}
		
		return tex_name;
	}


	/// <summary>
	/// Each of the three routes ends by closing the event menu and highlighting the tile. At Lod1
	/// zoom it first switches to Lod0 and finishes in the callback. When already zoomed in, it
	/// moves the camera at once. Outside the map scene, it loads the map focused on the tile and
	/// finishes in the scene callback.
	/// </summary>
	public void OnBtnGotoClicked()
	{
		if(mapData == null)
		{
			return;
		}
		
		Coord coord = new Coord((int)mapData.x,(int)mapData.y);
		
		if (App.SceneMgr.IsInMapScene)
		{
			if (MapView.Current.State == MapView.LodState.Lod1)
			{
				MapView.Current.SwithToLod0ByCoord(coord,	
				    delegate
				    {
					
						App.GUIMgr.MainChrome.CloseEventMenu();
						MapView.Current.ShowHighLight(coord);
				});
			}
			else
			{
				MapView.Current.MoveTo(coord);
				App.GUIMgr.MainChrome.CloseEventMenu();
				MapView.Current.ShowHighLight(coord);
			}
		}
		else
		{
			GameUtils.SwitchToMapScene(new SceneMap.EnterArg() { action = SceneMap.EnterArg.Action.FocusOnTile, coord = coord },
			    null,
				delegate
				{
					App.GUIMgr.MainChrome.CloseEventMenu();
					MapView.Current.ShowHighLight(coord);
				}
			);
		}

	}

}
