/*
 * Passes the collapse state and effect flag to the wall, and does nothing when no wall is set.
 */
using UnityEngine;

public class PVPView : MonoBehaviour {
    
    public CityBuildingWall wall;
    public void SetWallCollapsed(bool collapsed, bool playEffect)
    {
        if (wall != null)
        {
            wall.SetDamaged(collapsed, playEffect);
        }
    }
}
