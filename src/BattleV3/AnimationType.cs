namespace BattleV3
{
    /// <summary>
    /// A unit's animations, in the order of ActorDynamic's animation table; count marks "none".
    /// </summary>
    public enum AnimationType
    {
        idle,
        dead,
        running,
        attack,
        cheer,
        count,
    }
}
