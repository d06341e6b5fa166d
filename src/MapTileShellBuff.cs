/*
 * Map tile view for a buff tile whose title label is set to fixed text.
 */
using UnityEngine;

public class MapTileShellBuff : MapTileShellBase
{
    public TextMesh lblTitle;

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.Buff; }
    }

    public void SetData()
    {
        lblTitle.text = "buff";
    }
}
