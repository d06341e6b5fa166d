namespace BattleV3
{
    /// <summary>
    /// A fighter's behaviour in one FighterState: Init takes the instruction that entered it,
    /// Update runs once per battle tick (1/30 s).
    /// </summary>
    public abstract class BaseState
    {
        public const float TickSeconds = 0.033333335f;

        protected Fighter fighter;

        protected BaseState(Fighter fighter)
        {
            this.fighter = fighter;
        }

        public virtual void Init(Instruction ins)
        {
            // Vector2.zero means the instruction carries no position.
            if (ins.Position != UnityEngine.Vector2.zero)
            {
                fighter.Info.Position = ins.Position;
            }
        }

        public virtual void Update()
        {
        }

        public virtual void Dispose()
        {
            fighter = null;
        }
    }
}
