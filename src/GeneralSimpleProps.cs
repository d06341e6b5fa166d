/*
 * Displays one attribute's value, localized name and icon, and reports each press and release to
 * pressHandler with the entry's local position and attribute key. A drag after a press reports a
 * single release, so a tip opened on press closes when the pointer moves.
 */
using System;
using UnityEngine;

public class GeneralSimpleProps : MonoBehaviour
{
    bool isShowingTip = false;

    /// <summary>
    /// 值的label
    /// </summary>
    public UILabel lbPropValue;

    /// <summary>
    /// 属性的名字
    /// </summary>
    public UILabel lbPropName;

    /// <summary>
    /// 属性的icon
    /// </summary>
    public UISprite sprPropIcon;

    public Action<Vector3, string, bool> pressHandler;

    private string propName;

    public void SetData(string propName, int propValue)
    {
        this.propName = propName;
        lbPropValue.text = propValue.ToString();
        lbPropName.text = DI18n.T("common." + propName);
        sprPropIcon.spriteName = "general_" + propName;

        // Because the handlers are assigned rather than added, repeated SetData calls replace them
        // instead of stacking them.
        UIEventListener.Get(gameObject).onPress = Press;
        UIEventListener.Get(gameObject).onDrag = Drag;
    }

    private void Press(GameObject go, bool isPressed)
    {
        //触发pressHandler
        //传递竖直中心位置 与是否按下
        if (pressHandler != null)
        {
            pressHandler(this.transform.localPosition, propName, isPressed);
        }
        isShowingTip = isPressed;
    }

    private void Drag(GameObject go, Vector2 delta)
    {
        if (isShowingTip)
        {
            if (pressHandler != null)
            {
                pressHandler(this.transform.localPosition, propName, false);
            }
            isShowingTip = false;
        }
    } 
}
