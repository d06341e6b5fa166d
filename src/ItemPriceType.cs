/// <summary>
/// None = 0 is the default, so an unset price type reads as None rather than Gold.
/// </summary>
public enum ItemPriceType
{
    /// <summary>
    /// 购买类型为NONE
    /// </summary>
    None = 0,

    /// <summary>
    /// 购买类型为金币
    /// </summary>
    Gold = 1,

    /// <summary>
    /// 购买类型联盟贡献
    /// </summary>
    Contribution = 2,
    /// <summary>
    /// 购买类型万国功绩
    /// </summary>
    GrowthPoint = 3,
    /// <summary>
    /// 竞技积分
    /// </summary>
    ArenaIntegral = 4,
}
