/*
 * Fills the satellite city icons of a city tile part from a list of cities and sets every color
 * component to the given camp; OnRecycle resets those color components.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class MapTilePartCity : MonoBehaviour
{
    public MapTileOutCityIcon[] outCityIcons;
    public MapTileModifyColor[] modifyColor;

    public void SetData(List<SatelliteCity> satellityCities, CampType logCamp)
    {
        int index = 0;
        for (int i = 0; i < outCityIcons.Length; i++)
        {
            MapTileOutCityIcon cityIcon = outCityIcons[i];
            if (index >= satellityCities.Count)
            {
                cityIcon.SetShow(false);
            }
            else if (satellityCities[index].satelliteCityType == proto_structs.SatelliteCityType.CITY_TYPE_NONE)
            {
                // A CITY_TYPE_NONE entry is skipped by retrying the same icon with the next city:
                // for [A, NONE, B] and three icons, icon 0 gets A, icon 1 gets B and icon 2 is
                // hidden.
                i--;
            }
            else
            {
                cityIcon.SetData(satellityCities[index].satelliteCityType);
            }
            index++;
        }

        for (int i = 0; i < modifyColor.Length; i++)
        {
            modifyColor[i].SetData(logCamp);
        }
    }

    public void OnRecycle()
    {
        for (int i = 0; i < modifyColor.Length; i++)
        {
            modifyColor[i].OnRecycle();
        }
    }
}
