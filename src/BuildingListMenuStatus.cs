/// <summary>
/// Which tab the building list opens on.
/// </summary>
public enum BuildingListMenuStatus
{
    MainCity,
    OuterCity,
}
