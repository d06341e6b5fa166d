using System.Collections.Generic;

namespace BattleV3
{
    /// <summary>
    /// The archer on an arrow tower of the city wall. It stands on its tower (slot index of
    /// CityBuildingWall.ARROW_POS_LIST) and, while its squad casts, shoots arrows at the nearest
    /// figure of the target squad.
    /// </summary>
    public class UnitTower : UnitAttackAble
    {
        private class TowerAI : UnitAIBase
        {
            public TowerAI(UnitTower unit) : base(unit)
            {
            }

            public override void Update(float dt)
            {
                UnitTower unit = mUnit as UnitTower;
                if (unit != null)
                {
                    unit.Think();
                }
            }
        }

        private UnitBase mTargetUnit;

        public void Init(SquadAttackAble squad, int towerIndex, UnitAttributesData attrData, SpaceInfo pos, int id, float hue)
        {
            ActorTower actor = SquadImpManager.Instance.ActorMgr.CreatTowerActor(towerIndex);
            Init(squad, actor, new TowerAI(this), CreateConfigData(attrData), attrData, pos, id);
            actor.SetTowerUnit(this, hue);
        }

        /// <summary>
        /// The tower shoots like an archer squad: one arrow per attack interval.
        /// </summary>
        private static UnitConfigData CreateConfigData(UnitAttributesData attrData)
        {
            EffectData hit = new EffectData();
            hit.type = EffectData.EffectType.INSTANT_DAMAGE;

            MissileConfigData missile = new MissileConfigData();
            missile.missileActorType = MissileConfigData.MissileActorType.Arrow;
            missile.heightFactor = 0.08f;
            missile.speed = SquadImplementSwitcher.arrowSpeed;
            missile.scale = new UnityEngine.Vector3(0.3f, 0.3f, 0.3f);
            missile.initZ = 30f;
            missile.effectData = hit;

            EffectData shoot = new EffectData();
            shoot.type = EffectData.EffectType.CREATE_MISSLE;
            shoot.data = missile;

            SkillConfigData skill = new SkillConfigData();
            skill.targetType = SkillConfigData.TargetType.SINGLE_UNIT;
            skill.performTime = 60f / 105f;
            skill.recoverTime = SkillConfigData.ArcherRecoverTime;
            skill.cooldownTime = attrData.atk_speed;
            skill.isNeedFace = true;
            skill.effectDataList.Add(shoot);

            UnitConfigData config = new UnitConfigData();
            config.troopType = "arrowtower";
            config.isHuman = true;
            config.skillDataList = new List<SkillConfigData> { skill };
            return config;
        }

        protected override void RegistSkill()
        {
            for (int i = 0; i < mConfigData.skillDataList.Count; i++)
            {
                mSkillAgent.RegistSkill(this, mConfigData.skillDataList[i]);
            }
        }

        private void Think()
        {
            SquadAttackAble squad = mSquad as SquadAttackAble;
            if (IsDead || squad == null || squad.CurState != FighterState.CastSkill)
            {
                mTargetUnit = null;
                return;
            }
            if (mTargetUnit == null || mTargetUnit.IsDead)
            {
                mTargetUnit = squad.FindTargetUnit(mPosition);
            }
            if (mTargetUnit != null && CanUseSkill)
            {
                AttackTarget(mTargetUnit, SpaceInfo.Invalid);
            }
        }
    }
}
