/*
 * Shows an alliance super resource tile: its level label, a level background tinted by resource
 * type, a pooled collecting effect and a camp-specific tree. SetData with map data sets the
 * coordinate, looks up the map tile, tints the background, stores the data and writes the level.
 * ShowCollectEffect spawns one effect from the pool for food, silver or wood, and
 * HideCollectEffect gives it back. LoadTree picks the east, north or normal tree for the camp and
 * swaps it only when the pool name changes. Pool names are built from a fixed prefix, a resource
 * word and a camp suffix.
 */
using UnityEngine;
using proto_structs;

public class MapTileSuperResourceShell: MapTileShellBase
{
	/// <summary>
	/// Start of every tree pool name built in GetTreePrefabName.
	/// </summary>
	private const string name_prefix = "Alliance_super_";

	public GameObject treeNormal;
	public GameObject treeEast;
	public GameObject treeNorth;

	public GameObject pfbCollectingFoodEffect;
	public GameObject pfbCollectingWoodEffect;
	public GameObject pfbCollectingSilverEffect;

	public Color lvBgSilverCol;
	public Color lvBgFoodCol;
	public Color lvBgWoodCol;

	/// <summary>
	/// Tree currently spawned under this tile; its name is compared against the wanted pool name to
	/// skip a reload.
	/// </summary>
	GameObject buildingTree;
	/// <summary>
	/// Set while a collecting effect is spawned, which blocks a second spawn until
	/// HideCollectEffect clears it.
	/// </summary>
	GameObject mCollectEffect;

	proto_structs.MapSuperResource mapData;

	MapTileVO tileVo;

	public override MapViewTileType ViewTileType
	{
		get { return MapViewTileType.SuperResource; }
	}

	public void SetData(Coord c, proto_structs.MapSuperResource mapData)
	{
		coord = c;
		var tileVo = App.ProxyMgr.MapProxy.GetTile(coord);
		this.tileVo = tileVo;
		// this.mapData still holds the value from an earlier call at this point, since it is
		// assigned only below. The parameter's type is used when a tile exists and earlier data is
		// stored; otherwise the tile's camp1 field is read as a resource type.
		if(tileVo != null && this.mapData != null)
		{
			sprLevelBg.color = getLevelBgColor(mapData.resourceType);
		}
		else
		{
			sprLevelBg.color = getLevelBgColor((ResourceType)this.tileVo.camp1);
		}

		this.mapData = mapData;
		// The level label always comes from the data passed in, whichever branch chose the colour.
		lblLevel.text = mapData.resourceLevel.ToString();
	}

	public void SetData(Coord c)
	{
		coord = c;
		tileVo = App.ProxyMgr.MapProxy.GetTile (coord);
	}

	public void ShowCollectEffect()
	{
		// Returns when an effect is already spawned or no map data is stored, so only the map data
		// branch below can pick the type.
		if (mCollectEffect != null || mapData == null) {
			return;
		}

		ResourceType type;
		if (mapData != null) {
			type = mapData.resourceType;
		} else {
			if (tileVo == null) {
				return;
			}
			type = (ResourceType)tileVo.camp1;
		}
		
		var prefab = GetCollectingEffect (type);
		if (prefab != null) {
			// Spawned under the prefab's name as pool key and attached to this tile, with its
			// transform reset.
			mCollectEffect = App.GameObjectPool.SpawnGo(prefab,prefab.name);
			Utils.AddChildAndReset (this.gameObject, mCollectEffect, true, true);
			Utils.ShowEffect (mCollectEffect, true);
		}
	}

	public void HideCollectEffect()
	{
		if (mCollectEffect == null) {
			return;
		}
		// Returned to the pool under the effect object's own name, and the field is cleared so the
		// next Show can spawn again.
		App.GameObjectPool.RecycleGo(mCollectEffect.name, mCollectEffect);
		mCollectEffect = null;
	}

	void LoadTree(CampType camp,ResourceType res_type)
	{
		var name = GetTreePrefabName (camp, res_type);
		// Same pool name means the right tree is already loaded, so nothing is spawned.
		if (buildingTree != null && buildingTree.name.Equals (name)) {
			return;
		}

		if (buildingTree != null) {
			// The previous tree goes back to the pool before its replacement is spawned.
			App.GameObjectPool.RecycleGo (buildingTree.name, buildingTree);
		}
		
		GameObject tree = null;
		switch (camp) {
		case CampType.CAMP_TYPE_E:
			tree = treeEast;
			break;
		case CampType.CAMP_TYPE_N:
			tree = treeNorth;
			break;
		case CampType.CAMP_TYPE_NEUTRAL:
		case CampType.CAMP_TYPE_S:
		case CampType.CAMP_TYPE_W:
			tree = treeNormal;
			break;
		}

		if (tree == null) {
			return;
		}

		// Example: camp E with food gives the pool name "Alliance_super_food_tile_tree_east".
		buildingTree = App.GameObjectPool.SpawnGo(tree,name);

		Utils.AddChildAndReset (this.gameObject, buildingTree, true, true);
	}

	string GetTreePrefabName(CampType camp,ResourceType res_type)
	{
		switch (camp) {
		case CampType.CAMP_TYPE_E:
			return name_prefix + GetResourceTypeString (res_type) + "_tile_tree_east";
		case CampType.CAMP_TYPE_N:
			return name_prefix + GetResourceTypeString (res_type) + "_tile_tree_north";
		case CampType.CAMP_TYPE_NEUTRAL:
		case CampType.CAMP_TYPE_S:
		case CampType.CAMP_TYPE_W:
			return name_prefix + GetResourceTypeString (res_type) + "_tile_tree";
		default :
			// Camps outside the listed cases get an empty name.
			return string.Empty;
		}
	}

	string GetResourceTypeString(ResourceType res_type)
	{
		switch (res_type) {
		case ResourceType.RES_FOOD:
			return "food";
		case ResourceType.RES_SILVER:
			return "silver";
		case ResourceType.RES_WOOD:
			return "wood";
		case ResourceType.RES_GOLD:
			return "gold";
		default:
			// An unknown type yields an empty word, giving a name such as
			// "Alliance_super__tile_tree".
			return string.Empty;
		}
	}

	/// <summary>
	/// Gold and any other type map to no prefab, so ShowCollectEffect spawns nothing for them.
	/// </summary>
	GameObject GetCollectingEffect(ResourceType resourceType) {
		GameObject effectPfb = null;
		switch(resourceType) {
		case ResourceType.RES_FOOD:
			effectPfb = pfbCollectingFoodEffect;
			break;
		case ResourceType.RES_SILVER:
			effectPfb = pfbCollectingSilverEffect;
			break;
		case ResourceType.RES_WOOD:
			effectPfb = pfbCollectingWoodEffect;
			break;
		default:break;
		}
		return effectPfb;
	}

	Color getLevelBgColor(ResourceType resourceType) {
		// Types without their own colour leave the background fully transparent.
		Color result = Color.clear;
		switch (resourceType) {
		case ResourceType.RES_FOOD:
			result = lvBgFoodCol;
			break;
		case ResourceType.RES_SILVER:
			result = lvBgSilverCol;
			break;
		case ResourceType.RES_WOOD:
			result = lvBgWoodCol;
			break;
		default:
			break;
		}
		return result;
	}
}
