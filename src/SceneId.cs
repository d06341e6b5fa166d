/*
 * Scene identifiers numbered from zero in declared order, scn_loading first.
 */
using UnityEngine;

public enum SceneId
{
    scn_loading,
    scn_city,
    scn_pvp_city, //野外城池
    scn_pve_wild,
    scn_map,
    scn_mapeditor,
    scn_pvp_wild,        //联盟领地
    scn_outer_city,      //玩家外城
    scn_pvp_arena,       //竞技场
}
