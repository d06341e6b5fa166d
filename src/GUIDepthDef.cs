using UnityEngine;

public static class GUIDepthDef
{
    public const int DialogOrderStep = 100;
    /// <summary>
    /// 90 + 5 gives 95, and the mask offset below is 95 - 5 = 90, so within each 100-wide dialog
    /// step the mask sorts five orders under the template.
    /// </summary>
    public const int DialogTemplateOrderOffset = 90 + 5 ;
    public const int DialogMaskOrderOffset = DialogTemplateOrderOffset - 5;

    public const int HUDOrder = -50;

    public const int ChromeOrder = 0;

    public const int DialogStartOrder = 1000;

    //ChromeMenu always render on Dialog,for example, ChatFullMenu
    /// <summary>
    /// 主ui界面菜单depth
    /// </summary>
    public const int ChromeMenuOrder = 1500;

    /// <summary>
    /// 特殊的弹框相关的:引导,邮件,,,,,
    /// </summary>
    public const int TopDialogOrder = 5500;

    /// <summary>
    /// 通告Notify用
    /// </summary>
    public const int ToasterOrder = 6000;
    /// <summary>
    /// 引导用
    /// </summary>
    public const int UpperOfToasterOrder = ToasterOrder + DialogOrderStep;

    /// <summary>
    /// 过场画面&掉线loading使用
    /// </summary>
    public const int ScreenLoadingOrder = 8000;

    /// <summary>
    /// 场景切换
    /// </summary>
    public const int SceneSwitcherOrder = 5000;
}
