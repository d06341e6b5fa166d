/*
 * Moves a fighter's logic position in a straight line, one step per tick, towards the destination
 * its MoveInstruction gave at Init.
 */
using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// Walking (or retreating): each tick the fighter's position moves Speed / 30 towards the
    /// destination and stops on it.
    /// </summary>
    public class MoveState : BaseState
    {
        public Vector2 Destination { get; private set; }
        public int TargetID { get; private set; }
        public float Speed { get; private set; }

        public MoveState(Fighter fighter) : base(fighter)
        {
        }

        public override void Init(Instruction ins)
        {
            base.Init(ins);
            var move = ins as MoveInstruction;
            if (move != null)
            {
                Destination = move.Destination;
                TargetID = move.TargetID;
                Speed = move.Speed;
            }
            else
            {
                // Any other instruction keeps the fighter where it stands with speed 0.
                Destination = fighter.Info.Position;
                TargetID = 0;
                Speed = 0;
            }
        }

        public override void Update()
        {
            Vector2 pos = fighter.Info.Position;
            Vector2 delta = Destination - pos;
            float step = Speed * TickSeconds;
            float dist = delta.magnitude;
            // Snaps onto the destination when this tick's step reaches or passes it; the zero
            // check also avoids dividing by zero. Example: from (0,0) to (3,4) with step 2, dist
            // is 5 and the fighter goes to (1.2,1.6).
            if (dist <= step || dist <= 0f)
            {
                fighter.Info.Position = Destination;
            }
            else
            {
                fighter.Info.Position = pos + delta * (step / dist);
            }
        }
    }
}
