using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// Walk to Destination at Speed (logic units a second), towards the fighter TargetID.
    /// </summary>
    public class MoveInstruction : Instruction
    {
        public Vector2 Destination;
        public int TargetID;
        public float Speed;
    }
}
