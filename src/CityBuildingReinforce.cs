/*
 * Holds child building objects; SetChildActive has an empty body and ignores its arguments.
 */
using UnityEngine;

public class CityBuildingReinforce : MonoBehaviour
{
    public GameObject[] childrenBuildings = null;

    public void SetChildActive(int index, bool isActive)
    {
    }
}
