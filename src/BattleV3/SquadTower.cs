/*
 * Builds a tower fighter's display: one UnitTower with a single arrow skill whose range and timing
 * come from the fighter's attributes.
 */
using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// An arrow tower as a squad of one figure that shoots arrows (BattleInput numbers the 24
    /// towers PosInMarchTeam 20001 to 20024, tower index 23 down to 0).
    /// </summary>
    public class SquadTower : SquadAttackAble
    {
        public SquadTower() : base()
        {
        }

        public override void Init(FighterData data, FighterInfo info)
        {
            base.Init(data, info);

            UnitAttributesData attr = new UnitAttributesData();
            attr.atk_radius = info.Attr.Get(FighterAttrType.Range);
            attr.atk_speed = info.Attr.Get(FighterAttrType.AttackSpeed);

            UnitConfigData config = new UnitConfigData();
            config.troopType = data.TroopType;
            config.isHuman = true;
            // The skill's effect spawns an arrow, and the arrow's own effect is instant damage on
            // the unit it hits.
            EffectData damage = new EffectData();
            damage.type = EffectData.EffectType.INSTANT_DAMAGE;
            MissileConfigData missile = new MissileConfigData();
            missile.missileActorType = MissileConfigData.MissileActorType.Arrow;
            missile.heightFactor = 0.08f;
            missile.speed = SquadImplementSwitcher.arrowSpeed;
            missile.scale = new Vector3(0.3f, 0.3f, 0.3f);
            missile.initZ = 30f;
            missile.effectData = damage;
            EffectData shoot = new EffectData();
            shoot.type = EffectData.EffectType.CREATE_MISSLE;
            shoot.data = missile;
            SkillConfigData skill = new SkillConfigData();
            // performTime is fixed at 60/105, about 0.571, whatever the attack speed.
            skill.performTime = 60f / 105f;
            skill.recoverTime = SkillConfigData.ArcherRecoverTime;
            skill.targetType = SkillConfigData.TargetType.SINGLE_UNIT;
            // The AttackSpeed attribute is used as the time between shots, so a larger value
            // shoots less often.
            skill.cooldownTime = attr.atk_speed;
            skill.isNeedFace = true;
            skill.effectDataList.Add(shoot);
            config.skillDataList.Add(skill);

            // Example: PosInMarchTeam 20001 gives index 23, 20024 gives 0; numbers outside that
            // range clamp to 0 or 23.
            int towerIndex = Mathf.Clamp(23 - (data.PosInMarchTeam - 20001), 0, 23);
            UnitTower unit = new UnitTower();
            // The unit takes the id of figure index 0 and a hue chosen by whether FactionID is 1.
            unit.Init(this, config, attr, Position, GetUnitIdByIndex(0), towerIndex, BattleUtil.SquadHUE(1 == data.FactionID));
            unit.OnInitFinish();
            mUnits.Add(unit);
        }
    }
}
