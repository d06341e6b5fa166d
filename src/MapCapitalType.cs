/// <summary>
/// Type of capital.
/// </summary>
public enum MapCapitalType
{
    /// <summary>
    /// 空白地图
    /// </summary>
    Empty = 0,//CEmpty

    /// <summary>
    /// 城市
    /// </summary>
    City = 1,//CCity
}
