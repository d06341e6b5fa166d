/*
 * Pairs a fighter's fixed data with its changing battle state.
 */
namespace BattleV3
{
    public class FighterInput
    {
        public FighterData Data;
        public FighterInfo Info;
    }
}
