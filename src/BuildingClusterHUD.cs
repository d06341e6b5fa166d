/*
 * Positions one HUD over a group of building slots. Init stores the Arg, SyncPosition places the
 * HUD at the mean of the provider-mapped positions of the slots' buildings, and Cleanup drops the
 * Arg.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一组建筑物所对应的HUD
/// </summary>
public class BuildingClusterHUD :HUD
{

    public class Arg
    {
        public List<CityBuildingSlot> cbsList;
        public Vector2 screenOffset;
        public PositionProvider provider;
    }

    protected Arg arg;


    public override void Init(object obj)
    {
        arg = obj as Arg;
        Utils.AssertNotNull(arg);
    }

    public override void Cleanup()
    {
        arg = null;
    }

    public override void SetData(object data)
    {
    }

    public override void SyncPosition()
    {
        Utils.AssertNotNull(arg);
        Utils.Assert(arg.cbsList.Count > 0, string.Empty);
        Vector3 pt = new Vector3();
        // Only slots with a building are summed and counted. For example, buildings mapped to
        // (0,0,0) and (4,2,0) plus one empty slot give (2,1,0). If no slot has a building, pt
        // stays at the zero vector.
        int count = 0;
        foreach (CityBuildingSlot cbs in arg.cbsList)
        {
            CityBuilding building = cbs.building;
            if (null == building)
            {
                continue;
            }

            pt += arg.provider(building.transform.position, Vector2.zero);
            count++;
        }
        // Divides by the number of slots that have a building.
        if (count > 0)
        {
            pt /= count;
        }

        gameObject.transform.position = pt;
        gameObject.transform.SetLocalZ(0f);
    }

}
