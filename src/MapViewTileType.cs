/// <summary>
/// Type of all tiles on the World Map.
/// </summary>
public enum MapViewTileType
{
    /// <summary>
    /// 主城[城市建造]
    /// </summary>
    City = 0,
    /// <summary>
    /// 联盟Boos加载壳
    /// </summary>
    AllianceBoossShell = 1,
    /// <summary>
    /// 染色BUFF
    /// </summary>
    Buff = 2,
    /// <summary>
    /// Pve关卡地图
    /// </summary>
    Pve = 3,
    /// <summary>
    /// Pveboss地图
    /// </summary>
    PveBoss = 4,
    /// <summary>
    /// 矿点
    /// </summary>
    Resource = 5,
    /// <summary>
    /// 要塞
    /// </summary>
    Stronghold = 6,
    /// <summary>
    /// 超级矿点[联盟要塞]
    /// </summary>
    SuperResource = 7,
    /// <summary>
    /// 宝藏
    /// </summary>
    Treasure = 8,
    /// <summary>
    /// 联盟大本营[联盟成员]
    /// </summary>
    AllianceFlag = 9,
    /// <summary>
    /// Territory and AllianceStrongHold continue the explicit run at 10 and 11. MapTileType numbers
    /// separately: 6 is Stronghold there too, but 10 is SuperPVE.
    /// </summary>
    Territory = 10,
    AllianceStrongHold = 11,
}
