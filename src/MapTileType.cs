/// <summary>
/// Type of map object.
/// </summary>
public enum MapTileType
{
    /// <summary>
    /// 障碍物
    /// </summary>
    Block = 2,//cCBlock

    /// <summary>
    /// 阵营
    /// </summary>
    Camp = 3,//cCamp
    /// <summary>
    /// PVE关卡
    /// </summary>
    PVE = 4,//cPveStageShell
    /// <summary>
    /// 除了城市外都是 stronghold,如大本营，要塞
    /// </summary>
    Capital = 5,//cCapital
    /// <summary>
    /// 堡垒，大本营，要塞
    /// </summary>
    Stronghold = 6,//cStrongholdShell
    /// <summary>
    /// 附属建筑
    /// </summary>
    Attachment = 7,
    /// <summary>
    /// 超级资源本体
    /// </summary>
    SuperResource = 8,
    /// <summary>
    /// 超级资源附属建筑
    /// </summary>
    SuperResource_attachment = 9,
    /// <summary>
	/// 世界叛军
    /// </summary>
    SuperPVE = 10,
}
