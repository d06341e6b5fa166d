/*
 * Positions one HUD over a single building slot. Init stores the Arg, SyncPosition reads it on
 * each call, and Cleanup drops it, so SyncPosition asserts that Arg is set. SyncPosition picks an
 * anchor transform on the building according to preferedMount, maps that anchor's position through
 * the provider, and moves the HUD there.
 */
using UnityEngine;

/// <summary>
/// 单个建筑物所对应的HUD
/// </summary>
public class BuildingSingleHUD : HUD
{

    public class Arg
    {
        public CityBuildingSlot cbs;
        public Vector2 screenOffset;
        public PositionProvider provider;
        public PreferedMount preferedMount;
    }

    /// <summary>
    /// Selects the part of the building that SyncPosition anchors to. UNKNOWN, or a choice whose
    /// anchor is null, falls through to the building's root transform.
    /// </summary>
    public enum PreferedMount
    {
        UNKNOWN = -1,
        LEVEL_BOARD,
        COLLIDER_CENTER,
        ROOT_POSITION,
        SPECIFIED_MOUNT_POINT,
        SPECIFIED_MOUNT_POINT2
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
        CityBuilding building = arg.cbs.building;
        if (null == building)
        {
            // An empty slot leaves the HUD wherever it was last placed.
            return;
        }

        Vector3 pt = Vector3.zero;

        // Only the level board and collider anchors pass screenOffset to the provider. The mount
        // points and the root pass a zero offset.
        if (arg.preferedMount == PreferedMount.LEVEL_BOARD &&
            null != building.lblLevel)
        {
            pt = arg.provider(building.lblLevel.transform.position, arg.screenOffset);
        }
        else if (arg.preferedMount == PreferedMount.COLLIDER_CENTER &&
            null != building.collider)
        {
            pt = arg.provider(building.collider.transform.position, arg.screenOffset);
        }
        else if (arg.preferedMount == PreferedMount.SPECIFIED_MOUNT_POINT &&
            null != building.HUDMountPoint)
        {
            pt = arg.provider(building.HUDMountPoint.transform.position, Vector2.zero);
        }
        else if (arg.preferedMount == PreferedMount.SPECIFIED_MOUNT_POINT2 &&
           null != building.HUDMountPoint2)
        {
            pt = arg.provider(building.HUDMountPoint2.transform.position, Vector2.zero);
        }
        else if (arg.preferedMount == PreferedMount.ROOT_POSITION)
        {
            pt = arg.provider(building.transform.position, Vector2.zero);
        }
        else // fallback
        {
            pt = arg.provider(building.transform.position, Vector2.zero);
        }

        gameObject.transform.position = pt;
        gameObject.transform.SetLocalZ(0f);
    }

}
