namespace BattleV3
{
    /// <summary>
    /// Stand still; IsCheering marks the cheers before and after the battle.
    /// </summary>
    public class IdleInstruction : Instruction
    {
        public bool IsCheering;
    }
}
