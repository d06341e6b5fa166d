/// <summary>
/// Values are explicit and run from 0 to 9, so a new save point takes an unused number and the
/// existing ones keep theirs.
/// </summary>
public enum FTEStepSavePoint
{
    /// <summary>
    /// 基础
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 选择阵营并进入主场景
    /// </summary>
    CHOOSECAMP = 1,
    /// <summary>
    /// 出现DIY界面
    /// </summary>
    FIRSTSIEGE = 2,
    /// <summary>
    /// 出现上下动画
    /// </summary>
    SHOWZOMBIEINCITY = 3,
    /// <summary>
    /// 打一级野怪
    /// </summary>
    PUSHFIRSTLEVEL = 4,
    /// <summary>
    /// 武将拿到
    /// </summary> 
    GETGENERALQUEST = 5,
    /// <summary>
    /// 武将配置,武将换下阵
    /// </summary>
    FORMATIONGENERAL = 6,
    /// <summary>
    /// 建造东西
    /// </summary>
    BUILDFRAM = 7,
    /// <summary>
    /// 编辑部队
    /// </summary>
    TRAINSOLDIER = 8,
    /// <summary>
    /// 打二级野怪并拿到武将
    /// </summary>
    PUSHSECONDLEVEL = 9,
}
