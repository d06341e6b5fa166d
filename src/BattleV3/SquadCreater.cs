namespace BattleV3
{
    /// <summary>
    /// Makes the display of a fighter by its type (BattleViewNew attaches one to every fighter).
    /// </summary>
    public static class SquadCreater
    {
        public static IFighterDisplay CreateFighterDisplay(FighterType type)
        {
            switch (type)
            {
                case FighterType.Troop:
                    return new SquadTroop();
                case FighterType.Wall:
                case FighterType.Stronghold:
                    // The stronghold stands where the wall stands and is shown as the wall.
                    return new SquadWall();
                case FighterType.Tower:
                    return new SquadTower();
                default:
                    throw new System.NotSupportedException(type.ToString());
            }
        }
    }
}
