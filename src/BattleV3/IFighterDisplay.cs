using UnityEngine;

namespace BattleV3
{
    /// <summary>
    /// What shows a fighter (a squad on the battlefield); the logic runs the same without one.
    /// </summary>
    public interface IFighterDisplay
    {
        void Init(FighterData data, FighterInfo info);
        void OnUpdate(float dt);
        void OnPosChange(Vector2 pos);
        void OnStateChange(FighterState state, Instruction ins);
        void OnAttrChange(FighterAttr attr);
        void Destroy();
    }
}
