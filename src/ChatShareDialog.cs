/*
 * Fills in a share-to-chat dialog and tracks which chat channel is chosen. SetDate stores the
 * share type and info, then builds a suggested message for the input box from the share type: a
 * map coordinate, a battle or arena report, or a piece of equipment. The channel buttons set
 * mCurChannel and call OnChannelChange, which shows the marker for that channel. Input and send
 * events are passed on to delegates that the mediator assigns. The mediator reads mCurChannel,
 * msharetype and mshareInfo when it sends.
 */
using UnityEngine;

public class ChatShareDialog : GUIDialog
{
	public delegate void InputChange();
	
	public delegate void SendChatMessage();
	
	public UILabel desc_label;
	public UIInput input;
	public UILabel word_limit;
	
	//world
	public GameObject world_select;
	
	//kingdom
	public GameObject kingdom_select;
	
	//alliance
	public GameObject alliance_select;

	public UILabel world_label;
	public UILabel kingdom_label;
	public UILabel alliance_label;
	public UILabel send_label;

	public GameObject channelAllianceRoot;
	public UIGrid channelGrid;
	public GameObject coordRoot;
	public UILabel coord_label;
	public GameObject commonRoot;
	public UILabel commonDesc;

	/// <summary>
	/// Called by OnInputChange only when set. ChatShareMediator assigns both delegates when it
	/// registers, and while they are null the input and send events do nothing.
	/// </summary>
	public InputChange hdlOnInputChange;
	public SendChatMessage hdlSendChatMessage;

	/// <summary>
	/// SetDate never resets this, so a reopened dialog keeps the last selected channel.
	/// </summary>
	public proto_structs.ChatChannelType mCurChannel = proto_structs.ChatChannelType.CH_REALM;
	public proto_structs.ChatMsgType msharetype;
	/// <summary>
	/// SetDate stores this reference and may append an owner tag and name to its shareDesc during
	/// coordinate sharing. Whatever it holds afterwards is what the mediator sends.
	/// </summary>
	public proto_structs.ChatShareInfo mshareInfo;

	/// <summary>
	/// The suggested text starts empty, and each share-type branch sets or extends it. Any other
	/// type leaves the input empty and both content roots hidden.
	/// </summary>
	public void SetDate(proto_structs.ChatMsgType type, proto_structs.ChatShareInfo shareInfo)
	{
		msharetype = type;
		mshareInfo = shareInfo;
		world_label.text		= DI18n.T("dialog.chat.channel.ch_realm");
		kingdom_label.text		= DI18n.T("dialog.chat.channel.ch_camp");
		alliance_label.text	= DI18n.T("dialog.chat.channel.ch_alliance");
		send_label.text			= DI18n.T("button.send");
		string defaultText = string.Empty;
		// The alliance channel button is hidden for players without an alliance. repositionNow
		// makes the grid lay out the remaining buttons again.
		if (!App.ProxyMgr.AllianceProxy.HasAlliance())
		{
			Utils.SetActive(channelAllianceRoot, false);
		}
		channelGrid.repositionNow = true;
		// Both content roots are hidden first, and the matching share branch turns one of them
		// back on.
		Utils.SetActive(coordRoot, false);
		Utils.SetActive(commonRoot, false);
		if (type == proto_structs.ChatMsgType.SHARE_COORD)
		{
			// shareId packs the coordinate as x*10000+y. For example, 1230456 gives x = 123 and y
			// = 456.
			int id = System.Convert.ToInt32(shareInfo.shareId);
			Coord c = new Coord(Mathf.FloorToInt(id / 10000f), Mathf.FloorToInt(id % 10000));
			MapTileVO vo = App.ProxyMgr.MapProxy.GetTile(c);
			TileData data = App.ProxyMgr.MapProxy.GetTileData(c);
			Utils.SetActive(coordRoot, true);
			desc_label.text = DI18n.T("dialog.share.desc");
			coord_label.text = "(" + c.x.ToString() + "," + c.y.ToString() + ")";
			// With tile data present, only the first non-null kind is used, in the order city,
			// capital, buff, resource, boss, treasure, territory, super resource, PVE boss. City
			// and resource tiles also add the owner's alliance tag and name to shareDesc.
			if (data != null)
			{
				if (data.cityData != null)
				{
					if (!string.IsNullOrEmpty(data.cityData.allianceTag))
					{
						mshareInfo.shareDesc += " [" + data.cityData.allianceTag +"] ";
					}
					mshareInfo.shareDesc += data.cityData.playerName;
					// The city branch appends with += to the still-empty text, so the result reads
					// like "city Lv12 ".
					defaultText += DI18n.T("common.city");
					defaultText += " Lv" + data.cityData.playerLevel.ToString() + " ";
				}
				else if (data.captialData != null)
				{
					// A capital tile with no alliance is named by what its tileId contains
					// (castle, stronghold, campsite). If none matches, the text stays empty. An
					// occupied capital uses a template filled with the alliance text.
					if (string.IsNullOrEmpty(data.captialData.allianceId))
					{
						if (data.captialData.tileId.Contains("castle"))
						{
							defaultText = DI18n.T("citywartile.castle.name") + " ";
						}
						else if (data.captialData.tileId.Contains("stronghold"))
						{
							defaultText = DI18n.T("citywartile.stronghold.name") + " ";
						}
						else if (data.captialData.tileId.Contains("campsite"))
						{
							defaultText = DI18n.T("citywartile.campsite.name") + " ";
						}
					}
					else
					{
						System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
						dic.Add("alliance_name", App.ProxyMgr.RankListProxy.GetAllianceText(data.captialData.allianceTag, data.captialData.allianceName));
						defaultText = DI18n.T("citywartile.occuping.name", dic) + " ";
					}
				}
				else if (data.mapBuffData != null)
				{
					defaultText = DI18n.T("citywarbufftile." + data.mapBuffData.buffId + ".name") + " ";
				}
				else if (data.resourceData != null)
				{
					if (data.resourceData.owner != null)
					{
						if (!string.IsNullOrEmpty(data.resourceData.owner.allianceTag))
						{
							mshareInfo.shareDesc += " [" + data.resourceData.owner.allianceTag +"] ";
						}
						mshareInfo.shareDesc += data.resourceData.owner.playerName;
					}
					defaultText += DI18n.T(MapProxy.GetMapResourceNameKey(data.resourceData.resourceType, (int)data.resourceData.resourceLevel)) + " Lv" + data.resourceData.resourceLevel.ToString() + " ";
				}
				else if (data.allianceBossData != null)
				{
					defaultText = "[" + data.allianceBossData.allianceTag + "] ";
					defaultText += DI18n.T("Boss." + data.allianceBossData.bossId + ".name") + " ";
				}
				else if (data.treasureData != null)
				{
					defaultText = DI18n.T("treasure." + data.treasureData.tid + ".name") + " ";
				}
				else if (data.allianceTerritoryData != null)
				{
					defaultText = "[" + data.allianceTerritoryData.allianceTag + "] " + DI18n.T("alliance_building." + data.allianceTerritoryData.terr.type + ".title") + " ";
				}
				else if (data.superResourceData != null)
				{
					// The bracketed tag is added only when allianceFlag is non-empty. The tile
					// name comes from the super_resource_tile config, looked up by resource level
					// and the tile's camp1.
					if (!string.IsNullOrEmpty(data.superResourceData.allianceFlag))
					{
						defaultText = "[" + data.superResourceData.allianceTag + "] ";
					}
					MapTileVO tile = App.ProxyMgr.MapProxy.GetTile(new Coord( (int)data.superResourceData.x, (int)data.superResourceData.y));
					GDSKit.super_resource_tile gdsTile = GDSKit.super_resource_tile.GetInstance((int) data.superResourceData.resourceLevel, tile.camp1);
					defaultText += DI18n.T("super_resource_tile." + gdsTile.super_resource_tile_name + ".name") + " Lv" + data.superResourceData.resourceLevel.ToString() + " ";
				}
				else if (data.bossPveData != null)
				{
					var gds = GDSKit.world_boss_configuration.GetInstance(data.bossPveData.bossId);
					defaultText =DI18n.T("pvetile." + gds.world_boss_name + ".name");
				}
				// The owner details gathered above appear after the coordinate, e.g. "(123,456)
				// [TAG] name".
				coord_label.text += mshareInfo.shareDesc;
			}
			else
			{
				// Without tile data the name comes from the tile's own type. A Capital tile, or a
				// camp type outside the four listed below, leaves the text empty.
				Utils.Assert(vo.type != MapTileType.Attachment);
				if (vo.type == MapTileType.PVE)
				{
					defaultText = DI18n.T("pvetile.pvetile" + vo.pveLevel + ".name") + " Lv" + vo.pveLevel;
				}
				else if (vo.type == MapTileType.SuperPVE)
				{
					defaultText = DI18n.T("pvetile.super_pve.name") + " Lv" + vo.pveLevel;
				}
				else if (vo.type == MapTileType.Capital)
				{
					
				}
				else if (vo.type == MapTileType.Stronghold)
				{
					string tileId = vo.GetStrongholdGDS().tile_id;
					defaultText = DI18n.T("border_fortress." + tileId + ".name") + " ";
				}
				else if (vo.IsNeutral())
				{
					defaultText = DI18n.T("common.center_tile_name") + " ";
				}
				else
				{
					switch (vo.campType)
					{
						case proto_structs.CampType.CAMP_TYPE_N:
							defaultText = DI18n.T("common.north_tile_name") + " ";
							break;
						case proto_structs.CampType.CAMP_TYPE_W:
							defaultText = DI18n.T("common.west_tile_name") + " ";
							break;
						case proto_structs.CampType.CAMP_TYPE_S:
							defaultText = DI18n.T("common.south_tile_name") + " ";
							break;
						case proto_structs.CampType.CAMP_TYPE_E:
							defaultText = DI18n.T("common.east_tile_name") + " ";
							break;
					}
				}
			}
		}
		else if (type == proto_structs.ChatMsgType.SHARE_BATTLEREPORT)
		{
			Utils.SetActive(commonRoot, true);
			desc_label.text = DI18n.T("dialog.battle_share.desc");
			commonDesc.text = shareInfo.shareDesc;
			defaultText = DI18n.T("dialog.battle_share_default.desc");
		}
		else if (type == proto_structs.ChatMsgType.SHARE_ARENAREPORT)
		{
			Utils.SetActive(commonRoot, true);
			desc_label.text = DI18n.T("dialog.battle_share.desc");
			commonDesc.text = shareInfo.shareDesc;
			defaultText = DI18n.T("dialog.battle_share_arena_default.desc");
		}
		else if(type == proto_structs.ChatMsgType.SHARE_EQUIPMENT)
		{
			Utils.SetActive(commonRoot, true);
			// The equipment name starts with a color string for its quality. A prefix name, when
			// present, goes in front of it, separated by a space. Star and level fill the
			// suggested-text template.
			EquipmentCacheData data = App.ProxyMgr.EquipmentProxy.GetEquipmentCacheData(shareInfo.equipmentInfo);
			desc_label.text = DI18n.T("dialog.share_equipment.desc");
			if (string.IsNullOrEmpty(data.prefixKey))
			{
				commonDesc.text = Utils.GetQualityColorString(shareInfo.equipmentInfo.quality) + DI18n.T(data.nameKey);
			}
			else
			{
				commonDesc.text = Utils.GetQualityColorString(shareInfo.equipmentInfo.quality) + DI18n.T(data.prefixKey) + " " + DI18n.T(data.nameKey);
			}
			System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
			dic.Add("star", data.star);
			dic.Add("level", data.level);
			defaultText = DI18n.T("dialog.share_equipment_default.desc", dic);
		}
		// The input is filled before the channel markers are refreshed for the kept mCurChannel.
		input.value = defaultText;
		OnChannelChange();
	}
	
	/// <summary>
	/// Each channel button sets the channel and then refreshes the markers straight away.
	/// </summary>
	public void OnBtnWorldSelected()
	{
		mCurChannel = proto_structs.ChatChannelType.CH_REALM;
		OnChannelChange();
	}
	
	public void OnBtnKingdomSelected()
	{
		mCurChannel = proto_structs.ChatChannelType.CH_CAMP;
		OnChannelChange();
	}
	
	public void OnBtnAllianceSelected()
	{
		mCurChannel = proto_structs.ChatChannelType.CH_ALLIANCE;
		OnChannelChange();
	}
	
	public void OnInputChange()
	{
		if (hdlOnInputChange != null)
		{
			hdlOnInputChange();
		}
	}
	
	public void OnBtnSendClicked()
	{
		if (hdlSendChatMessage != null)
		{
			hdlSendChatMessage();
		}
	}
	
	/// <summary>
	/// Exactly one of the three markers is active, the one for mCurChannel. A channel value outside
	/// these three would hide all of them.
	/// </summary>
	public void OnChannelChange()
	{
		Utils.SetActive(world_select, mCurChannel == proto_structs.ChatChannelType.CH_REALM);
		Utils.SetActive(kingdom_select, mCurChannel == proto_structs.ChatChannelType.CH_CAMP);
		Utils.SetActive(alliance_select, mCurChannel == proto_structs.ChatChannelType.CH_ALLIANCE);
	}
}
