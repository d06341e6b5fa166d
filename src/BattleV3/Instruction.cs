/*
 * Holds the timed instruction types and a manager that plays them out in order. Init stable-sorts
 * the list by tick, then by fighter ID, and logs each entry. GetAvailableInstruction then hands
 * entries out one at a time once their tick time is reached, and sets NoMoreInstruction when the
 * list is used up. The manager also builds the cheer and flee instructions BattlePlayer applies
 * directly to fighters.
 */
namespace BattleV3
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// One step of the battle script's result: at Tick (1/30 s) the fighter SelfID enters
  /// SelfState (None keeps its state) at Position (zero for no position).
  /// </summary>
  public class Instruction
  {
    public int Uid;
    public long Tick;
    public int SelfID;
    public FighterState SelfState;
    public UnityEngine.Vector2 Position;
  }

  public static class InstructionFormatter
  {
    /// <summary>
    /// Builds a one-line description for logging. Subtypes are tested in order, and anything
    /// unrecognized gets a placeholder text.
    /// </summary>
    public static string Format(Instruction ins)
    {
      string desc;
      if(ins is IdleInstruction)
      {
        IdleInstruction idleIns = ins as IdleInstruction;
        desc = string.Format("Idle, tick:{0}, selfID:{1}", idleIns.Tick, idleIns.SelfID);
      }
      else if(ins is MoveInstruction)
      {
        MoveInstruction moveIns = ins as MoveInstruction;
        desc = string.Format("Move, tick: {0}, selfID: {1}, pos: {2} dest: {3}, targetID: {4}, speed: {5}"
            , moveIns.Tick, moveIns.SelfID, moveIns.Position, moveIns.Destination, moveIns.TargetID, moveIns.Speed);
      }
      else if(ins is CastSkillInstruction)
      {
        CastSkillInstruction skillIns = ins as CastSkillInstruction;
        desc = string.Format("CastSkill, tick: {0}, selfID: {1}, position:{2}, targetID: {3}, skillID: {4}"
            , skillIns.Tick, skillIns.SelfID, skillIns.Position, skillIns.TargetID, skillIns.SkillID);
      }
      else if(ins is DamageInstruction)
      {
        DamageInstruction damageIns = ins as DamageInstruction;
        desc = string.Format("Damage, tick: {0}, selfID: {1}, position:{2}, deltaAttr: {3}"
            , damageIns.Tick, damageIns.SelfID, damageIns.Position, damageIns.TargetDeltaAttr.Format());
      }
      else if(ins is DeadInstruction)
      {
        desc = string.Format("Dead, tick:{0}, selfID:{1}", ins.Tick, ins.SelfID);
      }
      else
      {
        desc = "Maybe you need a new formatter for this instruction...";
      }
      return desc;
    }
  }

  public class InstructionManager
  {
    private List<Instruction> instructionList;

    /// <summary>
    /// Index of the next instruction to hand out. It only moves forward, so each instruction is
    /// returned at most once.
    /// </summary>
    private int insIndex;

    public InstructionManager()
    {
    }

    public bool NoMoreInstruction
    {
      get;
      private set;
    }

    public void Init(List<Instruction> insList)
    {
      insIndex = 0;
      NoMoreInstruction = false;
      instructionList = insList;

      // Stable sort, so instructions with the same tick and fighter keep their original relative
      // order.
      Utils.StableSort(instructionList, (insA, insB) =>
              {
              // The tick difference is cast from long to int before its sign is used.
              int diff = (int)(insA.Tick - insB.Tick);
              if(diff == 0)
              {
              diff = insA.SelfID - insB.SelfID;
              }
              return diff;
              });

      BattleLog.I("All the instructions:");
      for(int i=0; i<instructionList.Count; ++i)
      {
        Instruction ins = insList[i];
        BattleLog.I(InstructionFormatter.Format(ins));
      }
    }

    public void Dispose()
    {
      instructionList.Clear();
    }

    /// <summary>
    /// Returns the next instruction if its tick time (tick × 1/30 s) is at or before timeStamp, and
    /// null otherwise. For example, tick 30 becomes available once timeStamp reaches 1.0.
    /// </summary>
    public Instruction GetAvailableInstruction(float timeStamp)
    {
      NoMoreInstruction = (insIndex == instructionList.Count);
      if(!NoMoreInstruction)
      {
        Instruction ins = instructionList[insIndex];
        float insTimestamp = ins.Tick * 0.033333335f;
        if(insTimestamp <= timeStamp)
        {
          insIndex++;
          return ins;
        }
      }
      return null;
    }

    /// <summary>
    /// Builds a tick-0 cheering idle instruction. It uses the Attack1 state for the opening cheer
    /// and Celebrate1 for the ending.
    /// </summary>
    public IdleInstruction CreateCheerInstructions(Fighter fighter, bool isStart)
    {
      IdleInstruction idleIns = new IdleInstruction();
      idleIns.SelfID = fighter.Data.ID;
      idleIns.SelfState = isStart ? FighterState.Attack1 : FighterState.Celebrate1;
      idleIns.Position = UnityEngine.Vector2.zero;
      idleIns.Tick = 0;
      idleIns.IsCheering = true;
      return idleIns;
    }

    /// <summary>
    /// Sends the fighter to x = −12000, keeping its current y, at its per-unit move speed.
    /// </summary>
    public MoveInstruction CreateFleeInstruction(Fighter fighter)
    {
      MoveInstruction idleIns = new MoveInstruction();
      idleIns.SelfID = fighter.Data.ID;
      idleIns.SelfState = FighterState.Retreating;
      idleIns.Position = UnityEngine.Vector2.zero;
      idleIns.Tick = 0;
      idleIns.Destination = new UnityEngine.Vector2(-12000, fighter.Info.Position.y);
      idleIns.Speed = fighter.Data.UnitAttr.Get(FighterAttrType.MoveSpeed);

      return idleIns;
    }
  }
}
