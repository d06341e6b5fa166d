/*
 * Holds one battle unit's data and live info and runs a small state machine over it, optionally
 * mirrored by a display. Init builds one state object per FighterState and starts in Idle;
 * HandleInstruction switches to and initializes the state an instruction names, and Update ticks
 * the current state and then the display. Attribute changes are applied to Info.Attr and pushed to
 * the display. Each display call is guarded by a null check, so logic runs the same with or
 * without a display.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleV3
{
    public class Fighter : IFighterRef
    {
        public IFighterDisplay Display { get; set; }
        public FighterData    Data { get; set; }
        public FighterInfo    Info { get; set; }
        public FighterState StateId { get; private set; }

        public BaseState currentState;
        private Dictionary<int, BaseState> stateDic = new Dictionary<int, BaseState>();

        /// <summary>
        /// Call once per fighter: states are registered with Dictionary.Add, which throws on a
        /// second Init because the keys already exist.
        /// </summary>
        public void Init(FighterData data, FighterInfo info)
        {
            Data = data;
            Info = info;

            // Initialize State Machines
            stateDic.Add((int)FighterState.Idle,    new IdleState(this));
            // Prepare and Injured reuse the IdleState class and MoveToTarget reuses MoveState,
            // each with its own instance, so per-state Init data is not shared between keys.
            stateDic.Add((int)FighterState.Prepare, new IdleState(this));
            stateDic.Add((int)FighterState.Injured, new IdleState(this));
            stateDic.Add((int)FighterState.Move,    new MoveState(this));
            stateDic.Add((int)FighterState.MoveToTarget, new MoveState(this));
            stateDic.Add((int)FighterState.Skill, new CastSkillState(this));
            stateDic.Add((int)FighterState.Dead,    new DeadState(this));
            currentState = stateDic[(int)FighterState.Idle];
            StateId = FighterState.Idle;
        }

        public void Dispose()
        {
            // The display is detached before the states are disposed; Info stays set after Data is
            // cleared.
            DetachDisplay();
            var e = stateDic.GetEnumerator();
            while (e.MoveNext())
            {
                e.Current.Value.Dispose();
            }
            stateDic.Clear();

            Data = null;
        }

        public void Update(float deltaTime)
        {
            // Requires Init first: currentState is null before it.
            currentState.Update();
            if (Display != null)
            {
                Display.OnUpdate(deltaTime);
            }
        }

        public void HandleInstruction(Instruction instruction)
        {
            // FighterState.None means no state change; only the position update below can still
            // apply.
            if (instruction.SelfState != FighterState.None)
            {
                int key = (int)instruction.SelfState;
                if (!stateDic.ContainsKey(key))
                {
                    DebugLogger.LogError("No such state: " + instruction.SelfState.ToString(),DebuggerType.BattleV3);
                    // An unknown state aborts the whole instruction, including the display updates
                    // below.
                    return;
                }
                currentState = stateDic[key];
                currentState.Init(instruction);
                StateId = instruction.SelfState;
            }
            if (Display != null)
            {
                // A position of exactly (0, 0) is treated as absent and not forwarded.
                if (instruction.Position != Vector2.zero)
                {
                    Display.OnPosChange(instruction.Position);
                }
                if (instruction.SelfState != FighterState.None)
                {
                    Display.OnStateChange(instruction.SelfState, instruction);
                }
            }
        }

        /// <summary>
        /// Alive exactly while the Life attribute is positive; zero or negative counts as dead.
        /// </summary>
        public bool IsAlive { get { return Info.Attr.Get(FighterAttrType.Life) > 0; } }

        public void ChangeAttr(SkillContext context)
        {
            Info.Attr.Modify(context.Attr);

            if (Display != null)
            {
                Display.OnAttrChange(Info.Attr);
            }
        }

        #region Display related, Display的添加和移除不应该影响逻辑过程
        public void AttachDisplay(IFighterDisplay display)
        {
            // A second attach is rejected and logged, keeping the existing display; a new one is
            // initialized with this fighter's Data and Info before it is stored.
            if (Display != null)
            {
                DebugLogger.LogError(string.Format("Attempt to replace display of fighter id: {0}", Data.ID),DebuggerType.BattleV3);
                return;
            }
            display.Init(Data, Info);
            Display = display;
        }

        public void DetachDisplay()
        {
            // Detaching twice logs an error and does nothing.
            if (Display == null)
            {
                DebugLogger.LogError(string.Format("Already detach the display of fighter id: {0}", Data.ID),DebuggerType.BattleV3);
                return;
            }
            Display.Destroy();
            Display = null;
        }
        #endregion

        public string Format()
        {
            string log = string.Format("fighter_{0}, {1}, {2}", Data.ID, Info.Position, Info.Attr.Format());
            return log;
        }
    }
}
