/*
 * Turns a basic battle unit into one that has an AI and can cast skills. Each frame, Update runs
 * the AI, then the skill agent, then the base actor update. AttackTarget turns the unit, enters
 * Casting and casts skill slot 0, and OnSkillFinish puts it back to Idle. Any exit from Casting
 * interrupts the skill agent. This Init must be used because it creates the skill agent that
 * OnInitFinish and CanUseSkill rely on.
 */
using System.Xml.Serialization;

namespace BattleV3
{
    public abstract class UnitAttackAble : UnitBase
    {
        protected UnitAIBase mAI;
        protected ActorDynamic mDynamicActor;

        protected SkillAgent mSkillAgent;

        public float AttackInterval { get { return mAttr.atk_speed; } }

        /// <summary>
        /// True only when no skill is running and at least one skill is off cooldown.
        /// </summary>
        public bool CanUseSkill { get { return !mSkillAgent.IsBusy && mSkillAgent.HasNoCoolingDownSkill; } }

        public void Init(SquadBase squad, ActorDynamic actor, UnitAIBase ai, UnitConfigData unitData, UnitAttributesData attrData, SpaceInfo pos, int id)
        {
            mAI = ai;
            mDynamicActor = actor;
            mSkillAgent = new SkillAgent();
            // The same actor is passed on, so the base class also keeps it as btx.
            Init(squad, actor, unitData, attrData, pos, id);
        }

		public override void OnInitFinish()
		{
			SetRotate(true);
			// Skills are registered before base.OnInitFinish moves the unit from Null to Idle.
			RegistSkill();
			base.OnInitFinish();
		}

		protected abstract void RegistSkill();

        static private float meleeRadiusThreshold = 200f;
        /// <summary>
        /// An attack radius at or below 200 counts as melee: 200 is melee and 250 is ranged.
        /// </summary>
        public bool IsMelee { get { return (Attr.atk_radius <= meleeRadiusThreshold); } }

        public override void PlayAnimation(AnimationType aniType, float speedPercent = 1f)
        {
            mDynamicActor.PlayAnimation(aniType, speedPercent);
        }

        public override void Update(float dt)
        {
            mAI.Update(dt);
            mSkillAgent.Update(dt);
            base.Update(dt);
        }

        protected override void OnEnterState(UnitState state)
        {
            base.OnEnterState(state);

            if (UnitState.Cheering == state)
            {
                PlayAnimation(AnimationType.cheer, 1.0f);
            }
        }

        protected override void OnExitState(UnitState state)
        {
            base.OnExitState(state);

            // This also runs when OnSkillFinish switches to Idle, so Interrupt is called on a
            // normal finish as well.
            if (UnitState.Casting == state)
            {
                mSkillAgent.Interrupt();
            }
        }

        public override void Die()
        {
            base.Die();

            mAI.Die();
        }

        public override void Destroy()
        {
            base.Destroy();

            mAI.Destroy();
        }

        public void AttackTarget(UnitBase target, SpaceInfo pos, float targetZ = 0)
        {
            // With an invalid position, the unit faces the target's own position instead.
            SetRotate(pos.IsInvalid ? target.Position : pos);
            // If the unit is already Casting, SetState does nothing, so the running skill is not
            // interrupted before the next cast.
            SetState(UnitState.Casting);


            mSkillAgent.CastSkill(0, target, pos, targetZ);
        }

        public void OnSkillFinish()
        {
            SetState(UnitState.Idle);
        }

        protected void SetRotate(SpaceInfo pos)
        {
            mDynamicActor.SynchRotate(mPosition, pos);
        }

        protected void SetRotate(bool isAbsolute)
        {
            // Turns the unit to its own stored angle instead of toward a point.
            mDynamicActor.SynchRotate(Position, Position.angle, isAbsolute);
        }
    }
}
