namespace BattleV3
{
    /// <summary>
    /// Dead: the fighter does nothing more (FighterManager removes it).
    /// </summary>
    public class DeadState : BaseState
    {
        public DeadState(Fighter fighter) : base(fighter)
        {
        }
    }
}
