namespace BattleV3
{
    /// <summary>
    /// Using a skill on a target; DamageLeft counts down the seconds until the hit lands (the
    /// hit itself comes as a DamageInstruction).
    /// </summary>
    public class CastSkillState : BaseState
    {
        public int TargetID { get; private set; }
        public int SkillID { get; private set; }
        public float DamageLeft { get; private set; }

        public CastSkillState(Fighter fighter) : base(fighter)
        {
        }

        public override void Init(Instruction ins)
        {
            base.Init(ins);
            var cast = ins as CastSkillInstruction;
            TargetID = cast != null ? cast.TargetID : 0;
            SkillID = cast != null ? cast.SkillID : 0;
            DamageLeft = cast != null ? cast.DamageDelay : 0;
        }

        public override void Update()
        {
            if (DamageLeft > 0)
            {
                DamageLeft = System.Math.Max(0, DamageLeft - TickSeconds);
            }
        }
    }
}
