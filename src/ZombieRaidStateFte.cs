/// <summary>
/// The tutorial's zombie raid (ZombieManagerFTE): not started, the tutorial zombie being made,
/// waiting, raiding, and the zombie dead.
/// </summary>
public enum ZombieRaidStateFte
{
    None,
    CreatZombie,
    Wait,
    Raid,
    ZombieDie,
}
