namespace BattleV3
{
    /// <summary>
    /// Makes the squad that shows a fighter of the given type.
    /// </summary>
    public static class SquadCreater
    {
        public static IFighterDisplay CreateFighterDisplay(FighterType type)
        {
            switch (type)
            {
                case FighterType.Troop:
                    return new SquadTroop();
                case FighterType.Tower:
                    return new SquadTower();
                default:
                    return new SquadWall();
            }
        }
    }
}
