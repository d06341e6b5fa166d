/// <summary>
/// Orders for the equipment list; the number is the sort option's index.
/// </summary>
public enum EquipmentSorting
{
    Quality,
    Star,
    Level,
    NewOld,
    CreatTime,
    Equiped,
}
