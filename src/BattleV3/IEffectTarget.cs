namespace BattleV3
{
    /// <summary>
    /// Something effects and missiles can hit: it has a position, can be dead, and reacts to a hit.
    /// </summary>
    public interface IEffectTarget
    {
        SpaceInfo Position { get; }
        bool IsDead { get; }
        void OnHit(EffectData.EffectType hitType, SpaceInfo hitPos, float posZ);
    }
}
