namespace BattleV3
{
    /// <summary>
    /// Standing (also cheering before and after the battle).
    /// </summary>
    public class IdleState : BaseState
    {
        public bool IsCheering { get; private set; }

        public IdleState(Fighter fighter) : base(fighter)
        {
        }

        public override void Init(Instruction ins)
        {
            base.Init(ins);
            var idle = ins as IdleInstruction;
            IsCheering = idle != null && idle.IsCheering;
        }
    }
}
