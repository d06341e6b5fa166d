using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene view of one outer city: its camera, its building slots and their building manager,
/// and the route the city's patrol walks between the buildings.
/// </summary>
public class OuterCityView : MonoBehaviour
{
    public static OuterCityView Current = null;

    public Camera CityCamera;
    public Transform BuildingsRoot;
    public ResourceCollectionGroup resColloctAnim;
    public BuildingManager buildingManager;
    public int outerCityIndex;

    private CityViewInteractive cityviewInteractive;
    private List<Vector3> patrolPath = new List<Vector3>();

    public List<Vector3> PatrolPath
    {
        get { return patrolPath; }
    }

    public CityViewInteractive GetInteractive()
    {
        return cityviewInteractive;
    }

    void Awake()
    {
        Current = this;
    }

    void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
    }

    void LateUpdate()
    {
        if (cityviewInteractive != null)
        {
            cityviewInteractive.LateUpdate();
        }
        if (buildingManager != null)
        {
            buildingManager.Update();
        }
    }

    public void InitBuildingManager()
    {
        if (buildingManager == null)
        {
            buildingManager = new BuildingManager(BuildingsRoot, resColloctAnim, CityCamera);
        }
    }

    public void InitInteractive()
    {
        if (cityviewInteractive == null)
        {
            cityviewInteractive = new CityViewInteractive(CityCamera, buildingManager);
        }
    }

    /// <summary>
    /// The slot object of one of this city's slots (outer-city slot ids are mapped to the slot's
    /// index inside the city by the building manager).
    /// </summary>
    public CityBuildingSlot GetSlot(uint slotId)
    {
        return buildingManager.GetSlot((int)slotId);
    }

    /// <summary>
    /// The patrol walks past the city's buildings in slot order.
    /// </summary>
    public void UpdatePatrolPath()
    {
        patrolPath.Clear();
        var slots = new List<uint>(App.ProxyMgr.OuterCityProxy.GetBuildingsByOuterCityIndex(outerCityIndex).Keys);
        slots.Sort();
        foreach (uint slot in slots)
        {
            CityBuildingSlot s = GetSlot(slot);
            if (s != null)
            {
                patrolPath.Add(s.transform.position);
            }
        }
    }
}
