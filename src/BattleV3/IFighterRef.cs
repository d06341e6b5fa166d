namespace BattleV3
{
    /// <summary>
    /// A fighter as the display side sees it.
    /// </summary>
    public interface IFighterRef
    {
        FighterData Data { get; }
        FighterInfo Info { get; }
        FighterState StateId { get; }
    }
}
