/// <summary>
/// 游戏状态定义
/// </summary>
public enum GStatusId
{
    /// <summary>
    /// None is zero so a default-initialized field reads as no state.
    /// </summary>
    None = 0,
    StartUp,
    DownLoad,
    Load,
    Login,
    Fte,
    Playing,
    Restart
}
