/*
 * Carries, as a SkillContext, the attribute change a damage event applies to its target.
 */
namespace BattleV3
{

  public class DamageInstruction : Instruction
  {
    public SkillContext TargetDeltaAttr;
  }
}
