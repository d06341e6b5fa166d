namespace BattleV3
{
    /// <summary>
    /// A squad that fights (troops, towers): it remembers the squad its current skill is aimed at.
    /// </summary>
    public abstract class SquadAttackAble : SquadBase
    {
        protected SquadBase mAttackTarget;

        protected SquadAttackAble() : base()
        {
        }

        /// <summary>
        /// The squad attacked in the current CastSkill state; null otherwise or once it is dead.
        /// </summary>
        public SquadBase AttackTarget
        {
            get
            {
                if (mAttackTarget != null && mAttackTarget.IsDead)
                {
                    mAttackTarget = null;
                }
                return mAttackTarget;
            }
        }

        public override void OnStateEnter(Instruction ins)
        {
            base.OnStateEnter(ins);
            var cast = ins as CastSkillInstruction;
            mAttackTarget = (CurState == FighterState.CastSkill && cast != null)
                ? SquadImpManager.Instance.GetSquad(cast.TargetID) : null;
        }
    }
}
