namespace BattleV3
{
    /// <summary>
    /// Use skill SkillID on the fighter TargetID; the hit lands DamageDelay seconds later.
    /// </summary>
    public class CastSkillInstruction : Instruction
    {
        public int TargetID;
        public int SkillID;
        public float DamageDelay;
    }
}
