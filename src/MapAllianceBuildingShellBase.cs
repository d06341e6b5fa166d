using UnityEngine;

/// <summary>
/// The map shell of an alliance building (territory hall, flag, stronghold): the building's table
/// row, its current durability, and a durability bar under mBloodRoot whose mBloodBar is scaled
/// along x to the share of durability left.
/// </summary>
public abstract class MapAllianceBuildingShellBase : MapTileShellBase
{
    public GameObject mBloodRoot;
    public Transform mBloodBar;

    protected GDSKit.alliance_building buildingData;
    protected int currEndsure;

    /// <summary>
    /// Recomputes the durability; subclasses work it out from their building data.
    /// </summary>
    protected virtual void UpdateEndsure()
    {
    }

    protected void SetBloodValue(float value)
    {
        if (mBloodBar == null)
        {
            return;
        }
        Vector3 scale = mBloodBar.localScale;
        scale.x = Mathf.Clamp01(value);
        mBloodBar.localScale = scale;
    }
}
