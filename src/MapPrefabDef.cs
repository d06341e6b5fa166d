/*
 * Supplies the string names of map tile prefabs, march lines, views, atlases and icons, and builds
 * prefab names for resource tiles, city tiles and PVE boss parts. Each builder first checks its
 * own static dictionary, keyed by a packed uint, and on a miss builds the name and stores it, so
 * later calls for the same key skip the concatenation. The level-based resource lookup forwards to
 * the index-based one, and city names are built for one fixed camp whatever camp is passed.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class MapPrefabDef
{
	/// <summary>
	/// Level suffix per level index; its length bounds the valid sourceLevelIndex values, so with
	/// one entry only index 0 is valid.
	/// </summary>
	private static string[] MapTileResourceLv = new string[]{
		"_lv1",
	};
	
	public const string MAP_VIEW = "MapView";

	//城市PositionXML
	public const string MAP_TILE_SHELL_CITY = "MapTileCityShell";
	//PVE定位XML
	public const string MAP_TILE_PVE_1To10 = "MapTilePveShellMotor";
	public const string MAP_TILE_PVE_11To20 = "MapTilePveShellSword";
	public const string MAP_TILE_PVE_21To30 = "MapTilePveShellDefender";

	//buff定位XML
	public const string MAP_TILE_SHELL_BUFF = "MapTileBuffShell";
	//资源定位XML
	public const string MAP_TILE_SHELL_RESOURCE = "MapTileResourceShell";

	//SuperPVE定位XML
	public const string MAP_TILE_SUPERPVE = "MapTileSuperPveShellGun";

	//PVEBoss定位XML
	public const string MAP_TILE_PVE_BOSS = "MapTileShellPveBoss";
	//PVEBoss模型XML
	public const string MAP_TILE_PVE_BOSS_PART = "MapTilePartPveBoss";

	//派兵要塞定位XML
	public const string MAP_TILE_SHELL_STRONGHOLD = "MapTileStrongholdShell";
	//宝箱定位XML
	public const string MAP_TILE_SHELL_TREASURE = "MapTreasureShell";
	public const string MAP_TILE_NORMAL_TREASURE = "maptile_treasure_0";
	/// <summary>
	/// The normal treasure name is this prefix followed by "0".
	/// </summary>
	public const string MAP_TILE_SHELL_TREASURE_PREFIX = "maptile_treasure_";

	//联盟BOSS定位XML
	public const string MAP_TILE_SHELL_ALLIANCEBOSS = "MapTileAllianceBossShell";
	public const string MAP_TILE_SHELL_ALLIANCEBOSS_PREFIX = "MapTilePveShell_boss_";

	//资源模型XML
	public static ResourceType[] MapTileResourceTy = new ResourceType[]{
		ResourceType.RES_FOOD,
		ResourceType.RES_WOOD,
		ResourceType.RES_SILVER,	
	};
	/// <summary>
	/// Base names only: GetMapTileResourcePfbNameByIndex appends "_south" and a level suffix to
	/// these.
	/// </summary>
	private const string MAP_TILE_SILVER = "maptile_part_silver" ;
	private const string MAP_TILE_WOOD = "maptile_part_wood";
	private const string MAP_TILE_FOOD = "maptile_part_food";

	//己方大世界行军线预制
	public const string BATTLE_WIN_MARCH_LINE = "MapTroopWinnerMarchLine";
	//他方大世界行军线预制
	public const string BATTLE_LOSE_MARCH_LINE = "MapTroopLoserMarchLine";
	//资源行军线预制（有资源）
	public const string RESOURCE_FULL_MARCH_LINE = "MapTroopResourceFullMarchLine";
	//资源行军线预制（无资源）
	public const string RESOURCE_EMPTY_MARCH_LINE = "MapTroopResourceEmptyMarchLine";
	//大规模战斗行军线
	public const string MASS_MARCH_LINE = "MapMassMarchLine";
	//空运兵行军线
	public const string TRANSPORT_TROOP_MARCH_LINE = "MapTroopreinforceEmptyMarchLine";

	//侧边地图
	public const string MAP_SUB_VIEW = "SubMapView";
	//地图TMP
	public const string MAP_BLOCK_TMP = "BlockTmp";

	//图集
	public const string MAP_TILE_ATLAS = "map_tile_atlas";
	//大世界高亮
	public const string MAP_HIGHLIGHT = "MapHighlight";

	//联盟领地表现
	public const string MAP_TERRITORY_BORDER = "TerritoryBorderRenderData";
	//联盟领地地砖
	public const string MAP_TILE_TERRITORY = "AllianceTerritory";
	//旗帜定位XML
	public const string MAP_TILE_ALLIANCE_FLAG = "MapTileAllianceFlag";
	//联盟要塞定位XML
	public const string MAP_TILE_ALLIANCE_STRONGHOLD = "MapTileAllianceStrongHold";
	//超级资源定位XML
	public const string MAP_TILE_SUPER_RESOURCE_FOOD = "Alliance_super_food_tile";
	public const string MAP_TILE_SUPER_RESOURCE_WOOD = "Alliance_super_wood_tile";
	public const string MAP_TILE_SUPER_RESOURCE_SILVER = "Alliance_super_silver_tile";

	/// <summary>
	/// Any resource type other than these three yields an empty string.
	/// </summary>
	public static string GetResourceTypeIcon(ResourceType eType)
	{
		string icon = string.Empty ;

		switch (eType)
		{
			case ResourceType.RES_FOOD:
				icon = "icon_food" ;
				break;
			case ResourceType.RES_SILVER:
				icon = "icon_silver" ;
				break;
			case ResourceType.RES_WOOD:
				icon = "icon_wood" ;
				break;
		}

		return icon ;
	}

	/// <summary>
	/// As with the plain icon, an unlisted resource type yields an empty string.
	/// </summary>
	public static string GetResourceTileIcon(ResourceType eType)
	{
		string strIcon = string.Empty ; 
		switch (eType)
		{
		case ResourceType.RES_FOOD:
			strIcon = "food_resource_tile_icon" ;
			break;
		case ResourceType.RES_SILVER:
			strIcon = "silver_resource_tile_icon" ;
			break;
		case ResourceType.RES_WOOD:
			strIcon = "wood_resource_tile_icon" ;
			break;
		}
		
		return strIcon ;
	}

	/// <summary>
	/// Valid indices for GetMapTileResourcePfbNameByIndex run from 0 to this count minus one.
	/// </summary>
	public static int MapTileResourceLvCount
	{
		get
		{
			return MapTileResourceLv.Length;
		}
	}
	
	/// <summary>
	/// Each cache packs its key differently, so keys are only meaningful within one dictionary.
	/// </summary>
	private static Dictionary<uint,string> cachedResPfbNameDic = new Dictionary<uint,string>();
	private static Dictionary<uint,string> cachedCityPfbNameDic = new Dictionary<uint,string>();
	private static Dictionary<uint,string> cachePveBossPfbNameDic = new Dictionary<uint, string>();
	//索引0为LV1
	public static string GetMapTileResourcePfbNameByIndex(CampType camp, ResourceType eType, uint sourceLevelIndex)
	{
		string _name = string.Empty;
		//不分势力长资源模型
		uint _key = (((uint)camp << 24) + (((uint)eType) << 16) + sourceLevelIndex) << 2;
		if (cachedResPfbNameDic.TryGetValue(_key, out _name))
		{
			return _name;
		}
		switch(eType)
		{
		case ResourceType.RES_FOOD:
			_name = MAP_TILE_FOOD;
			break;
		case ResourceType.RES_SILVER:
			_name = MAP_TILE_SILVER;
			break;
		case ResourceType.RES_WOOD:
			_name = MAP_TILE_WOOD;
			break;
		}
		
		string _ending = "_south";
		
		// An index past the suffix array throws before the cache is touched; an unlisted type
		// gives a name starting with "_south".
		_name = _name + _ending + MapTileResourceLv[sourceLevelIndex];
		
		cachedResPfbNameDic.Add(_key, _name);
		return _name;
	}

	//资源等级从1开始
	public static string GetMapTileResourcePfbNameByLevel(CampType camp, ResourceType eType,uint sourceLevel)
	{
		// The level is not used: every level maps to index 0, so all levels share the "_lv1"
		// prefab name.
		uint sourceLevelIndex = 0;
		return GetMapTileResourcePfbNameByIndex(camp, eType, sourceLevelIndex);
	}

	public static string GetMapTileBuffPfbName()
	{
		return "maptile_part_buff";
	}

	//从1开始计数 1 - 20
	public static string GetMapTileCityPfbName(CampType camp, uint cityLevel)
	{
		string _name = string.Empty;
		//统一长一个模型
		CampType _tempCamp = CampType.CAMP_TYPE_W;
		uint _key = GetMapTileCityPfbKey(_tempCamp, cityLevel);
		if (cachedCityPfbNameDic.TryGetValue(_key, out _name))
		{
			return _name;
		} 

		//一级城堡显示二级城堡
		uint lv = (uint)BuildingUtils.BuildingLevel2DispLevel("fortress", cityLevel);
		if(lv <= 2)
		{
			_name = "maptile_part_city_lv" + lv.ToString();
		}
		else
		{
			_name = "maptile_part_city_" + MapTileVO.Camp2String((int)_tempCamp)+ "_lv" + lv.ToString();
		}

		
		cachedCityPfbNameDic.Add(_key, _name);
		
		return _name;
	}

	//固定长一个模型
	public static uint GetMapTileCityPfbKey(CampType camp, uint cityLevel)
	{
		// Camp 1 and level 3 give 16777216 + 3 + 1 = 16777220.
		return ((uint)camp << 24) + cityLevel + 1;
	}

	//从1开始计数 1 - 9
	public static string GetPveBossPartName(uint level)
	{
		string _name = string.Empty;

		// Keyed by the raw level, so level 3 is cached under 3.
		if(cachePveBossPfbNameDic.TryGetValue(level, out _name))
		{
			return _name;
		}

		// Level 3 gives "MapTilePartPveBoss3".
		_name = MAP_TILE_PVE_BOSS_PART + level;

		cachePveBossPfbNameDic.Add(level, _name);
		
		return _name;
	}

	/// <summary>
	/// Level 0 gives key 1, level 3 gives 4.
	/// </summary>
	public static uint GetPveBossPartKey(uint level)
	{
		return level + 1;
	}

}
