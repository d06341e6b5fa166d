namespace BattleV3
{
    /// <summary>
    /// The battle detail setting (GameSettingMgr.BattleDetailLevel): low, middle, high.
    /// </summary>
    public enum BattleEffectLevel
    {
        VeryLow = 1,
        Low = 2,
        High = 3,
    }
}
