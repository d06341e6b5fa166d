namespace BattleV3
{
    /// <summary>
    /// The city wall as one figure, shown by an ActorWall.
    /// </summary>
    public class UnitWall : UnitBase
    {
        public void Init(SquadBase squad, UnitConfigData unitData, UnitAttributesData attrData, SpaceInfo pos, int id)
        {
            ActorWall actor = SquadImpManager.Instance.ActorMgr.CreatWallActor();
            Init(squad, actor, unitData, attrData, pos, id);
            actor.SetWallUnit(this);
        }
    }
}
