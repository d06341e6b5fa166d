namespace BattleV3
{
    /// <summary>
    /// The fighter dies and leaves the battle.
    /// </summary>
    public class DeadInstruction : Instruction
    {
    }
}
