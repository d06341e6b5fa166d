namespace BattleV3
{
    /// <summary>
    /// Drives one figure of a squad each frame: a troop figure walks to its place in the squad's
    /// formation; a figure of a squad that is attacking uses its skill on a figure of the target
    /// squad whenever the skill is ready.
    /// </summary>
    public class UnitAIBase
    {
        protected UnitAttackAble mUnit;
        protected bool mIsDead;

        public UnitAIBase(UnitAttackAble unit)
        {
            mUnit = unit;
        }

        public virtual void Update(float dt)
        {
            if (mIsDead || mUnit == null || mUnit.IsDead)
            {
                return;
            }
            var troop = mUnit as UnitTroop;
            if (troop != null)
            {
                troop.FollowFormation(dt);
            }
            var squad = mUnit.Squad as SquadAttackAble;
            SquadBase target = squad != null ? squad.AttackTarget : null;
            if (target == null || !mUnit.CanUseSkill)
            {
                return;
            }
            UnitBase targetUnit = PickTarget(target);
            if (targetUnit != null)
            {
                mUnit.AttackTarget(targetUnit, SpaceInfo.Invalid);
            }
        }

        public virtual void Die()
        {
            mIsDead = true;
        }

        public virtual void Destroy()
        {
            mUnit = null;
        }

        /// <summary>
        /// The living figure of the target squad nearest to this one.
        /// </summary>
        UnitBase PickTarget(SquadBase target)
        {
            UnitBase best = null;
            float bestDist = float.MaxValue;
            for (int i = 0; i < target.UnitCount; i++)
            {
                UnitBase u = target.GetUnitByIndex(i);
                if (u == null || u.IsDead)
                {
                    continue;
                }
                float d = SpaceInfo.Distance(mUnit.Position, u.Position);
                if (d < bestDist)
                {
                    bestDist = d;
                    best = u;
                }
            }
            return best;
        }
    }
}
