using UnityEngine;
using proto_structs;

/// <summary>
/// The mark of one outer city beside a city on the map: the economy or military sprite, or hidden.
/// </summary>
public class MapTileOutCityIcon : MonoBehaviour
{
    public SpriteRenderer sprIcon;
    public Sprite economySprite;
    public Sprite militarySprite;

    public void SetShow(bool show)
    {
        gameObject.SetActive(show);
    }

    public void SetData(SatelliteCityType type)
    {
        SetShow(true);
        sprIcon.sprite = type == SatelliteCityType.CITY_TYPE_MILITARY ? militarySprite : economySprite;
    }
}
