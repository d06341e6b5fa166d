/// <summary>
/// 玩家头像部件类型。
/// </summary>
public enum PlayerIconPartType
{
    /// <summary>
    /// Member name is spelled Defalut; references must use that exact spelling.
    /// </summary>
    Defalut = 0,   // 头像
    General,       // 将军
};

/// <summary>
/// 玩家图标类型。
/// </summary>
public enum PlayerIconType
{
    Head=0,    //玩家头像
    Middle,   //自己的联盟图标 
};
