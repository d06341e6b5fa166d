/// <summary>
/// The city's zombie raid loop (ZombieManager): waiting for the next raid, or raiding.
/// </summary>
public enum ZombieRaidState
{
    Wait,
    Raid,
}
