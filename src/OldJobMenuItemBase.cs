/*
 * Base row that shows a job-type icon named job_ plus the lowercased type, using the building icon
 * for satellite city building.
 */
using UnityEngine;

public class OldJobMenuItemBase : MonoBehaviour
{
    public UISprite sprItem;

    public void Init()
    {   
    }

    public void SetData(JobVO.JobType type)
    {
        if(JobVO.JobType.SatelliteCityBuilding == type)
        {
            type = JobVO.JobType.Building;
        }
        sprItem.spriteName = "job_" + type.ToString().ToLower();
        sprItem.MakePixelPerfect();
    }
}
