namespace BattleV3
{
    /// <summary>
    /// An arrow tower on the wall, shown by an ActorTower; it shoots arrows at the squad its tower
    /// squad attacks.
    /// </summary>
    public class UnitTower : UnitAttackAble
    {
        public void Init(SquadBase squad, UnitConfigData unitData, UnitAttributesData attrData, SpaceInfo pos, int id, int towerIndex, float hue)
        {
            ActorTower actor = SquadImpManager.Instance.ActorMgr.CreatTowerActor(towerIndex);
            Init(squad, actor, new UnitAIBase(this), unitData, attrData, pos, id);
            actor.SetTowerUnit(this, hue);
            actor.SynchPos(pos);
        }

        protected override void RegistSkill()
        {
            mSkillAgent.Init(this);
            foreach (SkillConfigData skill in mConfigData.skillDataList)
            {
                mSkillAgent.AddSkill(skill);
            }
        }
    }
}
