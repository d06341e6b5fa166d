using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// What changes during a battle: where the fighter stands and its whole squad's attributes.
    /// </summary>
    public class FighterInfo
    {
        public Vector2 Position;
        public FighterAttr Attr;
    }
}
