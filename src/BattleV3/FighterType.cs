/*
 * Four kinds of fighter; SquadCreater shows Stronghold and Wall as walls.
 */
namespace BattleV3
{
    public enum FighterType
    {
        Troop,
        Wall,
        Tower,
        Stronghold,
    }
}
